using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObmeRia.Data.Factories;
using ObmeRia.Data.Interfaces;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    [Collection("Melrefen-server")]
    public class RepositoryTests
    {
        static readonly DateTime Igår = DateTime.Today.AddDays(-1);
        readonly MedMelrefenServer melrefen;

        public RepositoryTests(MedMelrefenServer melrefen)
        {
            this.melrefen = melrefen;
        }

        [Fact]
        public void Klientpoolen_gir_og_tar_imot_klienter_og_pinger_de_ledige()
        {
            var klient = melrefen.Pool.GetClient();
            Assert.NotSame(klient, melrefen.Pool.GetClient());
            melrefen.Pool.FreeClient(klient);
            Thread.Sleep(11000);
            Assert.Same(klient, RepositoryFactory.GetClient());
            RepositoryFactory.FreeClient(klient);

            RepositoryFactory.RegisterPool(null);
            try { Assert.Throws<RepositoryFactoryException>(() => RepositoryFactory.GetKundeRepository()); }
            finally { RepositoryFactory.RegisterPool(melrefen.Pool); }
        }

        static void Lagres<T>(IRepository<T> repo, Func<T> hent, Action<T> sett, Func<T, string> les) where T : MelrefenObject
        {
            T config = hent();
            sett(config);
            repo.Save(config);
            Assert.Equal("lagret", les(hent()));
        }

        [Fact]
        public void Konfigurasjoner_lagres_og_leses()
        {
            var altinn = RepositoryFactory.GetAltinnConfigRepository();
            Lagres(altinn, altinn.GetConfig, c => c.Username = "lagret", c => c.Username);
            var boligmappa = RepositoryFactory.GetBoligmappaConfigRepository();
            Lagres(boligmappa, () => boligmappa.GetConfigAsync().Result, c => c.Username = "lagret", c => c.Username);
            var in4mo = RepositoryFactory.GetIn4moConfigRepository();
            Lagres(in4mo, in4mo.GetConfig, c => c.Username = "lagret", c => c.Username);
            var inkasso = RepositoryFactory.GetInkassoConfigRepository();
            Lagres(inkasso, inkasso.GetConfig, c => c.FTPHost = "lagret", c => c.FTPHost);
            var sms = RepositoryFactory.GetSMSConfigRepository();
            Lagres(sms, sms.GetConfig, c => c.Username = "lagret", c => c.Username);
            var skjemabank = RepositoryFactory.GetSjekklistebankConfigRepository();
            Lagres(skjemabank, skjemabank.GetConfig, c => c.FTPHost = "lagret", c => c.FTPHost);
            var smtp = RepositoryFactory.GetSmtpConfigRepository();
            Lagres(smtp, () => smtp.GetConfig() ?? new SmtpConfig(), c => c.Host = "lagret", c => c.Host);
            var azure = RepositoryFactory.GetAzureDevopsConfigRepository();
            Lagres(azure, () => azure.GetConfigAsync().Result ?? new AzureDevopsConfig(), c => c.OrganizationURI = "lagret", c => c.OrganizationURI);
            var transport = RepositoryFactory.GetTransportConfigRepository();
            Lagres((IRepository<KjørebokConfig>)transport, () => transport.GetTransportConfigAsync().Result ?? new KjørebokConfig(), c => c.Brukernavn = "lagret", c => c.Brukernavn);
            var pos = RepositoryFactory.GetPosHardwareConfigRepository();
            Lagres(pos, () => pos.GetById("K1") ?? new PosHardwareConfig { KassepunktId = "K1" }, c => c.Url = "lagret", c => c.Url);
            var credicare = RepositoryFactory.GetCredicareConfigRepository();
            Lagres(credicare, credicare.GetConfig, c => c.Username = "lagret", c => c.Username);
            var efaktura = RepositoryFactory.GeteFakturaConfigRepository();
            Lagres(efaktura, efaktura.GetConfig, c => c.FTPHost = "lagret", c => c.FTPHost);
            var fylkesskattesjefen = RepositoryFactory.GetFylkesskattesjefenConfigRepository();
            Lagres(fylkesskattesjefen, fylkesskattesjefen.GetConfig, c => c.Navn = "lagret", c => c.Navn);
            var hokas = RepositoryFactory.GetHokasConfigRepository();
            Lagres(hokas, hokas.GetConfig, c => c.AccountKey = "lagret", c => c.AccountKey);
            var multiscan = RepositoryFactory.GetMultiscanConfigRepository();
            Lagres(multiscan, multiscan.GetConfig, c => c.DefaultPath = "lagret", c => c.DefaultPath);
            var nelfo = RepositoryFactory.GetNelfoDigitalpennConfigRepository();
            Lagres(nelfo, nelfo.GetConfig, c => c.Username = "lagret", c => c.Username);
            var ordrebekreftelse = RepositoryFactory.GetOrdrebekreftelseConfigRepository();
            Lagres(ordrebekreftelse, () => ordrebekreftelse.GetConfigAsync().Result, c => c.FTPHost = "lagret", c => c.FTPHost);
        }

        [Fact]
        public async Task Kunder_leses_på_nummer_orgnr_og_GLN()
        {
            var repo = RepositoryFactory.GetKundeRepository();
            var kunde = new Kunde { RegnrMva = "NO 974 760 673 MVA", GLN = "7080000000008", TimeStamp = DateTime.Now };
            kunde.Navn.Etternavn = "Rør AS";
            int nr = (await repo.UpdateCustomer(kunde)).KundeNummer;

            Assert.Equal("Rør AS", repo.GetCustomer(nr).Navn.Etternavn);
            Assert.Equal(nr, (await repo.GetCustomerAsync(SelviVio.OrgNr.Factory.Create("974760673"))).KundeNummer);
            Assert.Equal(nr, repo.GetCustomer(SelviVio.GLN.Factory.Create("7080000000008")).KundeNummer);
            Assert.Contains(nr, (await repo.GetCustomersAsync(lastUpdated: Igår)).Select(k => k.KundeNummer));
            Assert.Equal(nr, repo.GetById(nr).KundeNummer);
        }

        [Fact]
        public async Task Medarbeidere_leses_og_logger_inn()
        {
            var repo = RepositoryFactory.GetMedarbeiderRepository();
            var lagret = await repo.UpdateMedarbeider(new Medarbeider { Navn = "Kari", CUBrukernavn = "kari", CUPassord = "hemmelig", TimeStamp = DateTime.Now });

            Assert.Equal("Kari", (await repo.GetMedarbeiderAsync("kari", "hemmelig", true)).Navn);
            Assert.Null(await repo.GetMedarbeiderAsync("kari", "feil", true));
            Assert.Equal("Kari", (await repo.GetMedarbeiderAsync(lagret.MedarbeiderNummer, false)).Navn);
            Assert.Contains(lagret.MedarbeiderNummer, (await repo.GetMedarbeidereAsync(false, lastUpdated: Igår)).Select(m => m.MedarbeiderNummer));
        }

        [Fact]
        public async Task Ordrer_opprettes_bemannes_og_leses_med_filtre()
        {
            var metoder = RepositoryFactory.GetOrdreMetodeRepository();
            var metode = new StdOrdreMetode("SERVICE", "SERVICE") { OrdreType = OrdreType.Orders };
            melrefen.Lagre(metode, new StdOrdreMetode("INTERN", "INTERN") { OrdreType = OrdreType.Service });
            Assert.Equal(new[] { "SERVICE" }, (await metoder.GetOrdreMetoderAsync()).Select(m => m.Id));

            var repo = RepositoryFactory.GetOrdreRepository();
            var ny = new Ordre { Aktiv = true, ordreDato = DateTime.Today, TimeStamp = DateTime.Now, Stikkord = "Bad" };
            var ordre = await repo.SaveNewOrderAsync(ny, metode);
            ordre.Bemanning.Add(new Medarbeider { MedarbeiderNummer = 7 }, true);
            await repo.SaveOrdreBemanning(ordre);
            await repo.SaveJobb(new Jobb { OrdreNummer = ordre.OrdreNummer, JobbNummer = "1", Beskrivelse = "Rør" });

            Assert.Equal("Bad", repo.GetOrder(ordre.OrdreNummer).Stikkord);
            Assert.NotNull((await repo.GetOrderAsync(ordre.OrdreNummer, includeParticipants: true)).Bemanning.FinnMedarbeider(7));
            Assert.Contains(ordre.OrdreNummer, (await repo.GetOrdersAsync(true, Igår, DateTime.Today.AddDays(1), lastUpdated: Igår)).Select(o => o.OrdreNummer));
            Assert.Empty(repo.GetOrders(false, DateTime.Today.AddDays(1)));
            Assert.Equal("Rør", ((Jobb)melrefen.Pool.GetClient().ReadOneObject(JobbId.Create(ordre.OrdreNummer, "1"), null)).Beskrivelse);
        }

        [Fact]
        public async Task Notater_og_henvendelser_lagres_og_leses()
        {
            var notater = RepositoryFactory.GetNotatRepository();
            var notat = new Notat(OrdreId.Create(3), NotatType.notat) { UformatertTekst = "Ring kunden" };
            notater.Save(new List<Notat> { notat });
            Assert.Contains("Ring kunden", (await notater.GetAllAsync()).Select(n => n.UformatertTekst));

            var repo = RepositoryFactory.GetHenvendelseRepository();
            var lagret = await repo.SaveAsync(new Henvendelse { Beskrivelse = "Lekker", TimeStamp = DateTime.Now });
            Assert.Equal("Lekker", (await repo.GetInquiryAsync(lagret.HenvendelseNummer)).Beskrivelse);
            Assert.Contains(lagret.HenvendelseNummer, repo.GetInquiries(lastUpdated: Igår).Select(h => h.HenvendelseNummer));
            Assert.True(await repo.DeleteInquiryAsync(lagret.HenvendelseNummer));
            Assert.Null(repo.GetInquiry(lagret.HenvendelseNummer));
        }

        [Fact]
        public async Task Sjekklister_maler_og_bilder_lagres_og_leses()
        {
            var maler = RepositoryFactory.GetSjekklisteMalRepository();
            var mal = new SjekklisteMal(null) { Guid = Guid.NewGuid().ToString(), Navn = "Våtrom" };
            melrefen.Lagre(mal);
            Assert.Equal("Våtrom", (await maler.GetSjekklisteMalAsync(mal.Guid)).Navn);

            var repo = RepositoryFactory.GetSjekklisteRepository();
            var liste = new Sjekkliste(mal) { TimeStamp = DateTime.Now };
            liste.SettEierOrdre(12, "2");
            var lagret = await repo.SaveChecklistAsync(liste);
            var påHenvendelse = new Sjekkliste(mal) { TimeStamp = DateTime.Now };
            påHenvendelse.SettEierHenvendelse(4);
            repo.SaveChecklist(påHenvendelse);

            Assert.Equal(lagret.Guid, (await repo.GetChecklist(Guid.Parse(lagret.Guid))).Guid);
            Assert.Equal(new[] { lagret.Guid }, repo.GetOrderChecklists(12, "2").Select(l => l.Guid));
            Assert.Single(await repo.GetInquiryChecklistsAsync(4));
            Assert.Equal(2, (await repo.GetChecklistsAsync(Igår)).Count());

            var bilde = await repo.SaveCheckpointImageAsync(new SjekkpunktBilde { SjekklisteId = lagret.Guid, BildeData = new byte[] { 1, 2, 3 } });
            Assert.Equal(new byte[] { 1, 2, 3 }, repo.GetCheckpointImage(bilde.BildeId).BildeData);
            Assert.True(await repo.DeleteChecklistAsync(SjekklisteId.Create(lagret.Guid)));
            Assert.Empty(repo.GetOrderChecklists(12));
        }

        [Fact]
        public async Task Eksterne_referanser_finnes_på_nummer_og_tag()
        {
            var repo = RepositoryFactory.GetEksternReferanseRepository();
            await repo.SaveEksternReferanseAsync(new EksternReferanse { ReferanseType = EksternReferanseType.WebApiId, ReferanseNummer = "W-9", ReferanseDatabaseTag = "T9" });

            Assert.Equal("T9", (await repo.GetEksternReferanse("W-9", EksternReferanseType.WebApiId)).ReferanseDatabaseTag);
            Assert.Null(await repo.GetEksternReferanse("W-9", EksternReferanseType.KjorebokId));
            Assert.Equal("W-9", (await repo.GetEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId)).ReferanseNummer);
            Assert.True(await repo.DeleteEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId));
            Assert.Null(await repo.GetEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId));
        }
    }
}
