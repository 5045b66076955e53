/*
 * Runs the order, accounting and service order models against the server that the
 * "Melrefen-server" collection shares. Each test first saves the objects it needs through the
 * fixture's Lagre. The tests then read the results back through clients from the same pool. Data
 * saved by one test stays on the server for the others.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObmeRia;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    [Collection("Melrefen-server")]
    public class ModellTests
    {
        readonly MedMelrefenServer melrefen;

        /// <summary>
        /// xUnit passes in the collection's single fixture instance, so every test here talks to
        /// the same server.
        /// </summary>
        public ModellTests(MedMelrefenServer melrefen)
        {
            this.melrefen = melrefen;
        }

        [Fact]
        public void Bestilling_eksporteres_som_VVS_XML_til_fil_og_sendes_med_FTP()
        {
            // The FTP root and the exported file live in separate folders, so the final comparison
            // reads the uploaded copy and not the exported one.
            string rot = Tjener.NyMappe(), fil = Path.Combine(Tjener.NyMappe(), "bestilling.xml");
            Directory.CreateDirectory(Path.Combine(rot, "ordre"));
            // pyftpdlib serves the root on loopback to one user, and -w gives that user write
            // access.
            using (var ftpd = new Tjener("/usr/bin/python3", port => $"-m pyftpdlib -i 127.0.0.1 -p {port} -u bruker -P hemmelig -w -d {rot}"))
            {
                var leverandør = new Leverandør { LeverandørNummer = 77, VårtKundenummer = "K-12" };
                leverandør.FtpBestilling = new BestillFtpParams { Host = "127.0.0.1:" + ftpd.Port, UserId = "bruker", Password = "hemmelig", HostFolder = "ordre", FilFormat = BestillingFilFormat.VARMEOGBAD_FORMAT };
                // FagområdeId 5 matches the saved Fagomr with KatId 5, and the 5 passed to
                // LeggTilVare below.
                var vare = new Vare { FagområdeId = 5, Varenr = "2001", Beskrivelse = "Bøy 15 mm", Enhet = "M" };
                vare.Pris.Add(new VarePris { PrisId = 1, Selvkost = 80m });
                melrefen.Lagre(new SystemInfo { organisasjonsnr = "974760673" }, leverandør, new Fagomr { KatId = 5 }, vare);

                var modell = new BestillingModel(melrefen.Pool.GetClient());
                modell.bestilling.LeverandørNummer = 77;
                modell.bestilling.OrdreNummer = 5;
                // The quantity 12 and the cost price 80 come back in the XML as "12.00" and
                // "80.00".
                modell.LeggTilVare("2001", 5, 12m);
                Assert.True(modell.Lagre());
                Assert.True(modell.EksporterBestilling(fil));

                var ordre = XDocument.Load(fil).Root.Element("Order");
                Assert.Equal("974760673", (string)ordre.Element("OrderHead").Attribute("CustomerOrganisationNumber"));
                // The order number joins both numbers, e.g. "B3/O5" for order 5 on bestilling 3.
                Assert.Equal($"B{modell.bestilling.BestilllingsNummer}/O5", (string)ordre.Element("OrderHead").Attribute("CustomerOrderNumber"));
                var linje = ordre.Element("OrderLine");
                Assert.Equal(new[] { "2001", "Bøy 15 mm", "80.00", "12.00" }, new[] { "ArticleNumber", "Description", "UnitPrice", "Quantity" }.Select(a => (string)linje.Attribute(a)));

                Assert.True(modell.SendBestilling());
                // The sent file lands under the host folder, named after the bestilling, e.g.
                // ordre/B3.xml.
                Assert.Equal(File.ReadAllText(fil), File.ReadAllText(Path.Combine(rot, "ordre", $"B{modell.bestilling.BestilllingsNummer}.xml")));
                // Loading the bestilling again by its number shows that sending set SendtDato to
                // today.
                Assert.Equal(DateTime.Today, new BestillingModel(melrefen.Pool.GetClient(), modell.bestilling.BestilllingsNummer).bestilling.SendtDato);
            }
        }

        [Fact]
        public void Regnskapsoppsettet_velges_etter_dato()
        {
            // The two setups meet on 2024-01-01.
            melrefen.Lagre(new RegnskapsOppsett(null) { År = 2023, StartDato = new DateTime(2023, 1, 1), SluttDato = new DateTime(2024, 1, 1) },
                new RegnskapsOppsett(null) { År = 2024, StartDato = new DateTime(2024, 1, 1), SluttDato = new DateTime(2025, 1, 1) });
            var klient = melrefen.Pool.GetClient();
            // The boundary day picks 2024, so StartDato counts as inside and SluttDato as outside.
            // A date past every range gives null.
            Assert.Equal(2024, RegnskapHelper.OppsettFraDato(klient, new DateTime(2024, 1, 1)).År);
            Assert.Equal(2023, RegnskapHelper.OppsettFraDato(klient, new DateTime(2023, 12, 31)).År);
            Assert.Null(RegnskapHelper.OppsettFraDato(klient, new DateTime(2025, 1, 1)));
        }

        [Fact]
        public void Serviceordre_opprettes_med_ordremetode_og_kunde()
        {
            var kunde = new Kunde { KundeNummer = 500, BetalingsBetingelser = new BetalingsBetingelser() };
            melrefen.Lagre(kunde, new StdOrdreMetode("SERV", "SERV") { OrdreType = OrdreType.Service });
            var klient = melrefen.Pool.GetClient();

            var modell = new OrdreModel(klient, OrdreType.Service);
            // Saving before an order method is set throws.
            Assert.Throws<InvalidOperationException>(() => modell.Lagre());
            var metode = modell.HentOrdreMetoder().Single(m => m.Id == "SERV");
            modell.SettOrdreMetode(metode);
            modell.ordre.KundeNummer = 500;
            Assert.True(modell.Lagre());

            var lagret = klient.Read(TypeId.Ordre, null).OfType<Ordre>().Single(o => o.KundeNummer == 500);
            Assert.Equal(OrdreType.Service, lagret.ordreType);
            // Only some order types can build a model; OrdreType.Orders throws here.
            Assert.Throws<NotImplementedException>(() => new OrdreModel(klient, OrdreType.Orders));
        }
    }
}
