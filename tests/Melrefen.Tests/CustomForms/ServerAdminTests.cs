/*
 * Tests MelrefenServerClient's copy database calls against a server process: create a copy,
 * download it as a zip, install it again under a new name, kill its user, remove it, and read the
 * company name. The client calls run on an STA window thread through Vindu.Kjør. Their results are
 * collected in locals and checked afterwards on the test thread.
 */
using System.IO;
using System.IO.Compression;
using Melrefen.CustomForms;
using Melrefen.Tests.ObmeRiaTests;
using Melrefen.Tests.SelviVioTests;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.CustomFormsTests
{
    public class ServerAdminTests
    {
        [Fact]
        public void Kopidatabase_opprettes_hentes_installeres_og_fjernes()
        {
            using (var server = new MelrefenServerProsess())
            {
                using (var klient = new MelrefenTcpClient("127.0.0.1", server.Port))
                {
                    // Stores a company name so GetFirmaNavn has something to return at the end.
                    var transaksjon = new Transaction();
                    transaksjon.Save(new SystemInfo { firmanavn = "Rør og Varme AS" });
                    Assert.True(klient.Commit(transaksjon).Committed);
                }
                string fil = Path.Combine(Tjener.NyMappe(), "kopi.xpback");
                string kopi = null, installert = null, firma = null;
                // dreptEtterFjerning starts true, so a false result proves the call after removal
                // actually ran.
                bool hentet = false, drept = false, dreptEtterFjerning = true;

                Vindu.Kjør(() =>
                {
                    kopi = MelrefenServerClient.CreateKopiDb("127.0.0.1", server.Port);
                    hentet = MelrefenServerClient.GetKopiDb("127.0.0.1", server.Port, kopi, fil);
                    installert = MelrefenServerClient.InstallKopiDb("127.0.0.1", server.Port, fil);
                    drept = MelrefenServerClient.KillUser("127.0.0.1", server.Port, installert.Split('@')[0]);
                    MelrefenServerClient.RemoveDbSilent("127.0.0.1", server.Port, installert);
                    dreptEtterFjerning = MelrefenServerClient.KillUser("127.0.0.1", server.Port, installert.Split('@')[0]);
                    firma = MelrefenServerClient.GetFirmaNavn("127.0.0.1", server.Port);
                });

                // Copies are numbered in creation order: the created copy is kopi1 and the
                // installed one kopi2.
                Assert.Equal("kopi1@127.0.0.1", kopi);
                Assert.True(hentet);
                Assert.Equal("kopi2@127.0.0.1", installert);
                // The downloaded file must be a zip whose objekter.bin matches, byte for byte, the
                // file in the server's kopi1 folder.
                using (var arkiv = ZipFile.OpenRead(fil))
                using (var innhold = new MemoryStream())
                {
                    arkiv.GetEntry("objekter.bin").Open().CopyTo(innhold);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(server.DataMappe, "kopidb", "kopi1", "objekter.bin")), innhold.ToArray());
                }
                Assert.True(drept);
                // Once the copy is removed, killing its user returns false.
                Assert.False(dreptEtterFjerning);
                Assert.False(Directory.Exists(Path.Combine(server.DataMappe, "kopidb", "kopi2")));
                Assert.Equal("Rør og Varme AS", firma);
            }
        }

        [Fact]
        public void Kopidatabase_som_ikke_kan_pakkes_ut_gir_tomt_navn()
        {
            using (var server = new MelrefenServerProsess())
            {
                string fil = Path.Combine(Tjener.NyMappe(), "feil.xpback");
                // The text content is not a valid copy database; the test expects InstallKopiDb to
                // return an empty name instead of throwing.
                File.WriteAllText(fil, "ikke en kopidatabase");
                string installert = null;

                Vindu.Kjør(() => installert = MelrefenServerClient.InstallKopiDb("127.0.0.1", server.Port, fil));

                Assert.Equal("", installert);
            }
        }
    }
}
