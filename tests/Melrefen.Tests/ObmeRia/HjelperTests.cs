/*
 * Checks the crypto and XML helpers on their own, without a server. The tests cover a symmetric
 * encryption round trip, BCrypt checks, SSH key export and import through files, and XML builder
 * nesting.
 */
using System.IO;
using System.Xml;
using ObmeRia.Helpers.Crypto;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    public class HjelperTests
    {
        [Fact]
        public void Symmetrisk_kryptering_gir_teksten_tilbake()
        {
            string kryptert = SymetricEncryption.Encrypt("passord æøå");
            // Encrypting the same text twice gives different ciphertexts, yet each one decrypts
            // back to the text.
            Assert.NotEqual(kryptert, SymetricEncryption.Encrypt("passord æøå"));
            Assert.Equal("passord æøå", SymetricEncryption.Decrypt(kryptert));
        }

        [Fact]
        public void BCrypt_hash_kontrolleres_mot_passordet()
        {
            // A work factor of 6 keeps hashing fast in the test.
            string hash = BCryptHelper.HashPassword("hemmelig", BCryptHelper.GenerateSalt(6));
            Assert.True(BCryptHelper.Check("hemmelig", hash));
            // The check is case-sensitive.
            Assert.False(BCryptHelper.Check("Hemmelig", hash));
        }

        [Fact]
        public void SSH_nøkler_eksporteres_og_importeres()
        {
            string mappe = Tjener.NyMappe();
            var ssh = new SSH();
            // Exporting before any keys exist returns an error text. Null means success.
            Assert.Equal("No keys given", ssh.ExportKeys(mappe + "/a.pub", mappe + "/a"));
            ssh.GenerateKeys();
            Assert.Null(ssh.ExportKeys(mappe + "/a.pub", mappe + "/a"));

            var lest = new SSH();
            Assert.Null(lest.ImportKeys(mappe + "/a.pub", mappe + "/a"));
            Assert.Equal(ssh.PrivateKey, lest.PrivateKey);
            Assert.Contains("<Modulus>", lest.PublicKey);
            // The public key in RSA XML form carries the modulus but not the private exponent D.
            Assert.DoesNotContain("<D>", lest.PublicKey);
        }

        [Fact]
        public void XmlBuilder_legger_noder_under_gjeldende_forelder()
        {
            var doc = new XmlDocument();
            var bygger = ObmeRia.Helpers.Xml.Factory.CreateXmlBuilder(doc, doc.AppendChild(doc.CreateElement("Orders")));
            // AddNode returns the new node, and making it the current parent puts Ref inside
            // Order.
            bygger.SetCurrentParent(bygger.AddNode("Order"));
            bygger.AddNode("Ref", "B1");
            // A builder made without a parent adds nothing and returns null, as the final XML
            // shows.
            Assert.Null(ObmeRia.Helpers.Xml.Factory.CreateXmlBuilder(doc).AddNode("X"));
            Assert.Equal("<Orders><Order><Ref>B1</Ref></Order></Orders>", doc.OuterXml);
        }
    }
}
