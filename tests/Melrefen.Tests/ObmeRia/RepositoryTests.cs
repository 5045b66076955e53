/*
 * Drives each ObmeRia repository through RepositoryFactory against the one Melrefen server that
 * the collection fixture starts and registers. Most tests save through a repository, or through
 * the fixture's Lagre for objects that only get read, then read them back through each query
 * overload. The server's contents persist across the tests in the collection, so counts such as
 * Single and Empty depend on what the other tests store. Filters on lastUpdated or dates use Igår
 * as the lower bound, so objects stamped now or dated today fall inside the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melrefen.Tests.SelviVioTests;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Factories;
using ObmeRia.Data.Interfaces;
using ObmeRia.Data.Repositories;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    /// <summary>
    /// The collection shares one MedMelrefenServer instance, and xUnit runs the tests of a
    /// collection one after another, not in parallel. Changes to the factory's registered pool are
    /// therefore seen by every later test.
    /// </summary>
    [Collection("Melrefen-server")]
    public class RepositoryTests
    {
        /// <summary>
        /// Computed once when the type loads. Objects get TimeStamp DateTime.Now or today's date,
        /// so a range from yesterday to today includes them.
        /// </summary>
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
            // A client that has been taken and not freed is not handed out again, so a second
            // GetClient gives a different instance.
            Assert.NotSame(klient, melrefen.Pool.GetClient());
            melrefen.Pool.FreeClient(klient);
            // The freed client sits idle for over ten seconds. It is then expected back through
            // RepositoryFactory, which shows that the factory draws from the registered pool and
            // that the idle client is kept and reused, not replaced.
            Thread.Sleep(11000);
            Assert.Same(klient, RepositoryFactory.GetClient());
            RepositoryFactory.FreeClient(klient);

            // With no pool registered, asking for a repository throws. The finally block registers
            // the fixture's pool again, because every later test in the collection depends on it.
            RepositoryFactory.RegisterPool(null);
            try { Assert.Throws<RepositoryFactoryException>(() => RepositoryFactory.GetKundeRepository()); }
            finally { RepositoryFactory.RegisterPool(melrefen.Pool); }
        }

        [Fact]
        public void Klienten_går_tilbake_til_poolen_når_kallet_feiler()
        {
            // Uses its own server and pool, so that restarting the server does not break the
            // shared fixture.
            using (var server = new MelrefenServerProsess())
            using (var pool = new TCPClientPool("127.0.0.1", server.Port))
            {
                var klient = pool.GetClient();
                // The freed client still holds its connection to the server process from before
                // the restart.
                pool.FreeClient(klient);
                server.Omstart();
                // The connection is gone: the first call reads nothing, or throws, and the next throws.
                IRepository<Kunde> repo = new KundeRepository(new DataAccess<Kunde>(pool));
                Assert.ThrowsAny<Exception>(() => { repo.GetAll(); repo.GetAll(); });
                // The same instance is back in the pool, so a failing call still hands its client
                // back.
                Assert.Same(klient, pool.GetClient());
            }
        }

        /// <summary>
        /// Fetches an object, sets one string field to "lagret", saves it, then fetches it again
        /// and reads that field. The final check passes only when the second hent returns the saved
        /// value.
        /// </summary>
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
            // This getter may give null when nothing is stored. A fresh object is then saved, and
            // the second hent finds the stored one.
            Lagres(smtp, () => smtp.GetConfig() ?? new SmtpConfig(), c => c.Host = "lagret", c => c.Host);
            var azure = RepositoryFactory.GetAzureDevopsConfigRepository();
            Lagres(azure, () => azure.GetConfigAsync().Result ?? new AzureDevopsConfig(), c => c.OrganizationURI = "lagret", c => c.OrganizationURI);
            var transport = RepositoryFactory.GetTransportConfigRepository();
            // The cast gives Lagres an IRepository<KjørebokConfig>, so T is inferred as the config
            // type.
            Lagres((IRepository<KjørebokConfig>)transport, () => transport.GetTransportConfigAsync().Result ?? new KjørebokConfig(), c => c.Brukernavn = "lagret", c => c.Brukernavn);
            var pos = RepositoryFactory.GetPosHardwareConfigRepository();
            // The new object carries KassepunktId "K1", the key GetById uses, so after saving, the
            // second hent finds it.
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
            // The stored VAT number has spaces, a prefix and a suffix. Below, the lookup by OrgNr
            // gets only the nine digits and must still find this customer.
            var kunde = new Kunde { RegnrMva = "NO 974 760 673 MVA", GLN = "7080000000008", TimeStamp = DateTime.Now };
            kunde.Navn.Etternavn = "Rør AS";
            // UpdateCustomer returns the saved customer with its assigned number, and every lookup
            // below compares against that number.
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
            // A wrong password gives null rather than an exception.
            Assert.Null(await repo.GetMedarbeiderAsync("kari", "feil", true));
            Assert.Equal("Kari", (await repo.GetMedarbeiderAsync(lagret.MedarbeiderNummer, false)).Navn);
            Assert.Contains(lagret.MedarbeiderNummer, (await repo.GetMedarbeidereAsync(false, lastUpdated: Igår)).Select(m => m.MedarbeiderNummer));
        }

        [Fact]
        public async Task Ordrer_opprettes_bemannes_og_leses_med_filtre()
        {
            var metoder = RepositoryFactory.GetOrdreMetodeRepository();
            var metode = new StdOrdreMetode("SERVICE", "SERVICE") { OrdreType = OrdreType.Orders };
            // Two methods are saved, but only "SERVICE" has OrdreType.Orders. GetOrdreMetoderAsync
            // is expected to return that one alone and leave out "INTERN", whose type is Service.
            melrefen.Lagre(metode, new StdOrdreMetode("INTERN", "INTERN") { OrdreType = OrdreType.Service });
            Assert.Equal(new[] { "SERVICE" }, (await metoder.GetOrdreMetoderAsync()).Select(m => m.Id));

            var repo = RepositoryFactory.GetOrdreRepository();
            var ny = new Ordre { Aktiv = true, ordreDato = DateTime.Today, TimeStamp = DateTime.Now, Stikkord = "Bad" };
            var ordre = await repo.SaveNewOrderAsync(ny, metode);
            // Staffing is saved by its own call, and reading it back needs includeParticipants:
            // true.
            ordre.Bemanning.Add(new Medarbeider { MedarbeiderNummer = 7 }, true);
            await repo.SaveOrdreBemanning(ordre);
            await repo.SaveJobb(new Jobb { OrdreNummer = ordre.OrdreNummer, JobbNummer = "1", Beskrivelse = "Rør" });

            Assert.Equal("Bad", repo.GetOrder(ordre.OrdreNummer).Stikkord);
            Assert.NotNull((await repo.GetOrderAsync(ordre.OrdreNummer, includeParticipants: true)).Bemanning.FinnMedarbeider(7));
            // The order is dated today, which falls between yesterday and tomorrow.
            Assert.Contains(ordre.OrdreNummer, (await repo.GetOrdersAsync(true, Igår, DateTime.Today.AddDays(1), lastUpdated: Igår)).Select(o => o.OrdreNummer));
            Assert.Empty(repo.GetOrders(false, DateTime.Today.AddDays(1)));
            // Reads the job straight from a pool client by its id of order number and job number,
            // bypassing the repositories.
            Assert.Equal("Rør", ((Jobb)melrefen.Pool.GetClient().ReadOneObject(JobbId.Create(ordre.OrdreNummer, "1"), null)).Beskrivelse);
        }

        [Fact]
        public async Task Notater_og_henvendelser_lagres_og_leses()
        {
            var notater = RepositoryFactory.GetNotatRepository();
            // The note is owned by order 3. Save takes a list, here holding one note.
            var notat = new Notat(OrdreId.Create(3), NotatType.notat) { UformatertTekst = "Ring kunden" };
            notater.Save(new List<Notat> { notat });
            Assert.Contains("Ring kunden", (await notater.GetAllAsync()).Select(n => n.UformatertTekst));

            var repo = RepositoryFactory.GetHenvendelseRepository();
            var lagret = await repo.SaveAsync(new Henvendelse { Beskrivelse = "Lekker", TimeStamp = DateTime.Now });
            Assert.Equal("Lekker", (await repo.GetInquiryAsync(lagret.HenvendelseNummer)).Beskrivelse);
            Assert.Contains(lagret.HenvendelseNummer, repo.GetInquiries(lastUpdated: Igår).Select(h => h.HenvendelseNummer));
            // Delete reports true, and afterwards the synchronous lookup gives null.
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
            // One list is tied to order 12 with "2", the other to inquiry 4. Each owner query
            // below must return its own list only, while the query by date returns both, hence the
            // count of 2.
            liste.SettEierOrdre(12, "2");
            var lagret = await repo.SaveChecklistAsync(liste);
            var påHenvendelse = new Sjekkliste(mal) { TimeStamp = DateTime.Now };
            påHenvendelse.SettEierHenvendelse(4);
            repo.SaveChecklist(påHenvendelse);

            Assert.Equal(lagret.Guid, (await repo.GetChecklist(Guid.Parse(lagret.Guid))).Guid);
            // The order query returns the Guid of the stored list, compared with the one
            // SaveChecklistAsync returned.
            Assert.Equal(new[] { lagret.Guid }, repo.GetOrderChecklists(12, "2").Select(l => l.Guid));
            Assert.Single(await repo.GetInquiryChecklistsAsync(4));
            Assert.Equal(2, (await repo.GetChecklistsAsync(Igår)).Count());

            var bilde = await repo.SaveCheckpointImageAsync(new SjekkpunktBilde { SjekklisteId = lagret.Guid, BildeData = new byte[] { 1, 2, 3 } });
            Assert.Equal(new byte[] { 1, 2, 3 }, repo.GetCheckpointImage(bilde.BildeId).BildeData);
            Assert.True(await repo.DeleteChecklistAsync(SjekklisteId.Create(lagret.Guid)));
            // The overload that takes only the order number also finds nothing after the delete,
            // so no list remains on order 12.
            Assert.Empty(repo.GetOrderChecklists(12));
        }

        [Fact]
        public async Task Eksterne_referanser_finnes_på_nummer_og_tag()
        {
            var repo = RepositoryFactory.GetEksternReferanseRepository();
            await repo.SaveEksternReferanseAsync(new EksternReferanse { ReferanseType = EksternReferanseType.WebApiId, ReferanseNummer = "W-9", ReferanseDatabaseTag = "T9" });

            Assert.Equal("T9", (await repo.GetEksternReferanse("W-9", EksternReferanseType.WebApiId)).ReferanseDatabaseTag);
            // The same reference number under another reference type is not a match.
            Assert.Null(await repo.GetEksternReferanse("W-9", EksternReferanseType.KjorebokId));
            Assert.Equal("W-9", (await repo.GetEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId)).ReferanseNummer);
            Assert.True(await repo.DeleteEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId));
            Assert.Null(await repo.GetEksternReferanseByDbTag(new DbTag("T9"), EksternReferanseType.WebApiId));
        }

        [Fact]
        public async Task Dokumenter_lagres_i_mapper_og_lastes_opp_og_ned()
        {
            var repo = RepositoryFactory.GetDokumentRepository();
            // RelativePath carries its folders with backslashes.
            var dokument = new DokumentData { RelativePath = "Bilder\\Bad\\før.jpg", Beskrivelse = "Før" };
            var lagret = (DokumentData)await repo.SaveOrdreDokumentAsync(dokument, 21, null);
            await repo.SaveOrdreDokumentAsync(new DokumentData { RelativePath = "Bilder\\Bad\\etter.jpg" }, 21, null);
            await repo.SaveKundeDokumentAsync(new DokumentData { RelativePath = "avtale.pdf" }, 21);

            var dokumenter = await repo.GetDokumentByOrdreNummerAsync(21);
            // Sequence equality, so the documents come back in the order they were saved: the
            // first with its description, the second with none. The customer document saved with
            // 21 is not part of the order list.
            Assert.Equal(new[] { "Før", null }, dokumenter.Select(d => ((DokumentData)d).Beskrivelse));
            Assert.Single(await repo.GetDokumentByKundeNummerAsync(21));
            // The document Id is a string whose last '_'-separated part is the number that the
            // binary and delete calls take. An Id ending in "_5" gives 5.
            int id = int.Parse(lagret.Id.Split('_').Last());
            Assert.True(await repo.SaveBinaryDokumentData(id, new byte[] { 4, 5 }));
            Assert.Equal(new byte[] { 4, 5 }, await repo.GetBinaryDokumentData(id));
            Assert.True(await repo.DeleteDokumentAsync(id));
            // One of the two order documents remains.
            Assert.Single(await repo.GetDokumentByOrdreNummerAsync(21));
        }

        [Fact]
        public async Task Timeregistreringer_fra_web_ordre_og_timebank()
        {
            var web = RepositoryFactory.GetWebTimeregRepository();
            var reg = await web.SaveWebTimeregAsync(new WebTimereg { OrdreNr = 30, MedarbeiderNr = 8, Dato = DateTime.Today, Antall = 7.5m });
            Assert.Equal(7.5m, (await web.GetWebTimeregAsync(orderNumber: 30)).Single().Antall);
            Assert.Single(await web.GetWebTimeregAsync(employeeNumber: 8, fromDate: Igår, toDate: DateTime.Today));
            // GetId is cast to the typed id that these web methods take. Comparing Dba shows that
            // the object found is the one saved.
            Assert.Equal(reg.Dba, (await web.GetWebTimeregByObjectId((MelrefenObjectId<TimeRegistreringId>)reg.GetId())).Dba);
            Assert.True(await web.DeleteWebTimeregAsync((MelrefenObjectId<TimeRegistreringId>)reg.GetId()));
            Assert.Null(await web.GetWebTimeregByObjectId((MelrefenObjectId<TimeRegistreringId>)reg.GetId()));

            // These three kinds are put on the server directly, because the program only reads
            // them.
            melrefen.Lagre(new OrdreTimereg { OrdreNr = 31, MedarbeiderNr = 9, Dato = DateTime.Today },
                new TimebankTimereg { MedarbeiderNr = 10, Dato = Igår, Antall = 2 },
                new TimeKategori { TimekatNr = "N", Navn = "Normal", TimeStamp = DateTime.Now });
            Assert.Single(await RepositoryFactory.GetOrdreTimeregRepository().GetOrdreTimeregAsync(orderNumber: 31));
            Assert.Single(await RepositoryFactory.GetOrdreTimeregRepository().GetOrdreTimeregAsync(employeeNumber: 9, fromDate: Igår, toDate: DateTime.Today));
            // The hour-bank entry is dated yesterday, which lies inside the range from yesterday
            // to today.
            Assert.Single(await RepositoryFactory.GetTimebankTimeregRepository().GetEmployeeHourbankRegistrations(10, Igår, DateTime.Today));
            var kategorier = RepositoryFactory.GetTimekategoriRepository();
            Assert.Equal("Normal", (await kategorier.GetTimekategoriAsync("N")).Navn);
            Assert.Single(await kategorier.GetTimekategorierAsync(lastUpdated: Igår));
        }

        [Fact]
        public async Task Materialregistreringer_fra_web_og_ordre()
        {
            var web = RepositoryFactory.GetWebMaterialregRepository();
            var reg = await web.SaveWebMaterialregAsync(new WebMaterialReg { OrdreNummer = 40, MedarbeiderNr = 8, Dato = DateTime.Today, VareNummer = "1001" });
            Assert.Equal("1001", (await web.GetWebMaterialregAsync(orderNumber: 40, fromDate: Igår, toDate: DateTime.Today)).Single().VareNummer);
            Assert.Single(await web.GetWebMaterialregAsync(employeeNumber: 8));
            Assert.True(await web.DeleteWebMaterialregAsync((MelrefenObjectId<MaterialRegistreringId>)reg.GetId()));
            Assert.Empty(await web.GetWebMaterialregAsync(orderNumber: 40));

            // Saved through the fixture, then read through the order repository by order, by
            // employee and by id.
            var ordreReg = new OrdreMaterialReg(null, 5) { OrdreNummer = 41, MedarbeiderNr = 9, Dato = DateTime.Today };
            melrefen.Lagre(ordreReg);
            var ordre = RepositoryFactory.GetOrdreMaterialregRepository();
            Assert.Single(await ordre.GetOrdreMaterialRegAsync(41, Igår, DateTime.Today.AddDays(1)));
            // Null dates leave the range open, so today's entry is found.
            Assert.Single(await ordre.GetOrdreMaterialRegByEmployeeAsync(9, null, null));
            Assert.Equal(41, (await ordre.GetOrdreMatrialRegById((MelrefenObjectId<MaterialRegistreringId>)ordreReg.GetId())).OrdreNummer);
        }

        [Fact]
        public async Task Avtaler_og_avtaletyper()
        {
            var repo = RepositoryFactory.GetAvtaleRepository();
            var avtale = await repo.SaveAvtaleAsync(new Avtale { MedarbeiderNummer = 6, Start = DateTime.Today.AddHours(9), Slutt = DateTime.Today.AddHours(10), Beskrivelse = "Befaring" });
            Assert.Equal("Befaring", (await repo.GetAvtaler(6, Igår, DateTime.Today.AddDays(1))).Single().Beskrivelse);
            // Another employee's calendar has nothing in the same range.
            Assert.Empty(await repo.GetAvtaler(5, Igår, DateTime.Today.AddDays(1)));
            // A null start or end leaves that side of the range open, and the appointment is still
            // found.
            Assert.Single(await repo.GetAvtaler(6, null, null));
            Assert.Single(await repo.GetAvtaler(6, Igår, null));
            Assert.Equal(avtale.Id, (await repo.GetAvtale(avtale.Id)).Id);

            melrefen.Lagre(new AvtaleTypeKonfig(3) { Beskrivelse = "Service" });
            var typer = RepositoryFactory.GetAvtaleTypeKonfigRepository();
            Assert.Equal("Service", (await typer.GetAvtaleTyperAsync()).Single().Beskrivelse);
            // The cast reaches GetByIdAsync, which takes the id 3 given to the constructor.
            Assert.Equal("Service", (await ((IRepository<AvtaleTypeKonfig>)typer).GetByIdAsync(3)).Beskrivelse);
        }

        [Fact]
        public async Task Varer_finnes_på_nummer_EAN_og_tekst()
        {
            melrefen.Lagre(new Vare { FagområdeId = 3, Varenr = "1001", Ean = "7020000000011", Beskrivelse = "Rør 15 mm", TimeStamp = DateTime.Now },
                new Vare { FagområdeId = 4, Varenr = "1002", Beskrivelse = "Kabel", MestBrukt = true });
            var repo = RepositoryFactory.GetVareRepository();
            Assert.Equal("Rør 15 mm", (await repo.GetVareAsync("1001", 3)).Beskrivelse);
            Assert.Single(await repo.GetVarerAsync("1001"));
            Assert.Equal("1001", (await repo.GetVarerByEanAsync("7020000000011")).Single().Varenr);
            // Lowercase "rør" must match "Rør 15 mm", and "Kabel" must not.
            Assert.Equal("1001", (await repo.GetProductsByTextSearch("rør")).Single().Varenr);
            // Empty text together with mostUsed returns the one item flagged MestBrukt.
            Assert.Equal("1002", (await repo.GetProductsByTextSearch("", mostUsed: true)).Single().Varenr);
            // "100" is a prefix of both item numbers. With FagområdeId 4 in the next call, only
            // 1002 remains.
            Assert.Equal(2, (await repo.GetProductsByProductNumberSearch("100")).Count());
            Assert.Equal("1002", (await repo.GetProductsByProductNumberSearch(4, "100")).Single().Varenr);
            Assert.Equal("1001", (await repo.GetVarerAsync(Igår)).Single().Varenr);
        }

        [Fact]
        public async Task Pakker_akkordkoder_og_anlegg()
        {
            melrefen.Lagre(new PakkeKategori { KategoriId = 1, Navn = "Bad" }, new Pakke { PakkeNr = "P1", PakkeKategori = 1, Beskrivelse = "Dusj" },
                new Akkordkategori(null) { Id = 2, Beskrivelse = "Rør" }, new Akkordkode(null) { KategoriId = 2, Kode = "A10" },
                new Anlegg(null) { Anleggsnummer = "AN-1", Kundeummer = 5 });
            var pakker = RepositoryFactory.GetPakkeRepository();
            Assert.Equal("Bad", (await pakker.GetPakkeKategorierAsync()).Single().Navn);
            Assert.Equal("P1", (await pakker.GetPakker(1)).Single().PakkeNr);
            Assert.Equal("Dusj", (await pakker.GetPakke(1, "P1")).Beskrivelse);

            var akkord = RepositoryFactory.GetAkkordkodeRepository();
            // "A1" finds the code "A10" in category 2, and category 3 holds none.
            Assert.Equal("A10", (await akkord.GetAkkordkoderAsync("A1", 2, null, null)).Single().Kode);
            Assert.Empty(await akkord.GetAkkordkoderAsync(null, 3, null, null));
            Assert.Equal("Rør", (await akkord.GetAllAkkordkategorierAsync()).Single().Beskrivelse);

            var anlegg = RepositoryFactory.GetAnleggRepository();
            // "AN" finds "AN-1", so the search matches a leading part of the number.
            Assert.Equal("AN-1", (await anlegg.GetAnleggAsync("AN", null, null)).Single().Anleggsnummer);
            Assert.Single(await anlegg.GetKundeAnelggAsync(5, null, null));
        }

        [Fact]
        public async Task Bestillinger_med_spesifikasjon_og_Solvalia_varer()
        {
            // SistOppdatert is set to now. It decides the lastUpdated query below: yesterday
            // includes the order, and tomorrow excludes it.
            var bestilling = new Bestilling { LeverandørNummer = 77, SistOppdatert = new MelrefenTimeStamp(DateTime.Now, "ola"), Spesifikasjon = new BestillingSpesifikasjon(true) };
            ((SpesVare)bestilling.Spesifikasjon.AddSpesPost(SpesPostType.Vare).Info).VareNummer = "1001";
            var repo = RepositoryFactory.GetBestillingRepository();
            var lagret = await repo.SaveAsync(bestilling);
            Assert.Equal("1001", ((SpesVare)lagret.Spesifikasjon.StartPost.UnderPoster.Single().Info).VareNummer);
            Assert.Equal(lagret.BestilllingsNummer, (await repo.GetAllAsync(Igår)).Single().BestilllingsNummer);
            Assert.Empty(await repo.GetAllAsync(DateTime.Today.AddDays(1)));

            melrefen.Lagre(new SolvaliaVare { Varenummer = "1001", Fagområde = 3, Dato = DateTime.Today });
            var solvalia = RepositoryFactory.GetSolvaliaVareRepository();
            // Only the matching Fagområde 3 finds the item, and 4 finds none.
            Assert.Single(await solvalia.GetSolvaliaVarerAsync(3, Igår, DateTime.Today, "1001", null));
            Assert.Empty(await solvalia.GetSolvaliaVarerAsync(4, Igår, DateTime.Today, "1001", null));
        }

        [Fact]
        public void Redigeringsbufferet_lagres_leses_og_slettes()
        {
            var repo = RepositoryFactory.GetEditBufferCacheRepository();
            // Items are keyed by their string Id, which GetById and Delete take.
            repo.Save(new EditBufferCacheItem { Id = "ordre-1", Buffer = new byte[] { 9 } });
            Assert.Equal(new byte[] { 9 }, repo.GetById("ordre-1").Buffer);
            repo.Delete("ordre-1");
            Assert.Null(repo.GetById("ordre-1"));
            // The server refuses to delete what is gone already, and the caller hears of it.
            Assert.Throws<DataAccessException>(() => repo.Delete("ordre-1"));
        }
    }
}
