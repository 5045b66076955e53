/*
 * Produces an RSA key pair as .NET XML key strings and moves the pair between memory and two text
 * files. GenerateKeys fills both fields from a machine-level key container, ExportKeys writes them
 * out and ImportKeys reads them back. Export and import return null on success or an error message
 * otherwise. The two getters expose whatever the constructor or the last of these calls left in
 * the fields.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ObmeRia.Helpers.Crypto
{
    public class SSH
    {
        private const int PROVIDER_RSA_FULL = 1;
        private const string CONTAINER_NAME = "KeyContainer";
        private const string PROVIDER_NAME = "Microsoft Strong Cryptographic Provider";

        /// <summary>
        /// Both fields hold XML from RSACryptoServiceProvider.ToXmlString; only the private one
        /// carries the private parameters.
        /// </summary>
        private string privatekey;
        private string publickey;

        public string PrivateKey { get { return privatekey; } }
        public string PublicKey { get { return publickey; } }

        public SSH()
        {
            privatekey = null;
            publickey = null;
        }

        public SSH(string publickey, string privatekey)
        {
            this.privatekey = privatekey;
            this.publickey = publickey;
        }

        public void GenerateKeys()
        {
            // The container is named and kept in the machine key store, so a later call opens the
            // same container and gets the same key back instead of a new one.
            CspParameters cspParams = new CspParameters(PROVIDER_RSA_FULL)
            {
                KeyContainerName = CONTAINER_NAME,
                Flags = CspProviderFlags.UseMachineKeyStore,
                ProviderName = PROVIDER_NAME
            };

            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(cspParams);

            // true includes the private parameters; false gives only the modulus and exponent.
            privatekey = rsaProvider.ToXmlString(true);
            publickey = rsaProvider.ToXmlString(false);
        }

        public string ExportKeys(string publicKeyFilename, string privateKeyFilename)
        {
            string result = null;
            // Export needs both keys present, as after GenerateKeys or the two-argument
            // constructor.
            if (!string.IsNullOrEmpty(privatekey) && !string.IsNullOrEmpty(publickey))
            {
                try
                {
                    // StreamWriter creates each file or overwrites an existing one.
                    StreamWriter sw1 = new StreamWriter(publicKeyFilename);
                    sw1.Write(publickey);
                    sw1.Dispose();

                    StreamWriter sw2 = new StreamWriter(privateKeyFilename);
                    sw2.Write(privatekey);
                    sw2.Dispose();
                }
                catch (Exception e)
                {
                    result = e.Message;
                }
            }
            else
            {
                result = "No keys given";
            }
            return result;
        }

        public string ImportKeys(string publicKeyFilename, string privateKeyFilename)
        {
            string result = null;
            // Both files must exist before either is read.
            if (File.Exists(publicKeyFilename) && File.Exists(privateKeyFilename))
            {
                try
                {
                    StreamReader sr1 = new StreamReader(publicKeyFilename);
                    // The public key is assigned before the private file is read, so if that read
                    // throws, the object holds the new public key with the old private key.
                    publickey = sr1.ReadToEnd();
                    sr1.Dispose();

                    StreamReader sr2 = new StreamReader(privateKeyFilename);
                    privatekey = sr2.ReadToEnd();
                    sr2.Dispose();
                }
                catch (Exception e)
                {
                    result = e.Message;
                }
            }
            else
            {
                result = "Files do not exist";
            }
            return result;
        }
    }
}
