/*
 * Runs a TCP client against a live server process and checks saving, reading, filtering, deleting,
 * document transfer and server commands, and also checks the stream framing directly over loopback
 * sockets and memory streams. All tests in the class share one server from the class fixture, so
 * objects saved by one test remain in its database for the others. The counting and single-match
 * assertions therefore depend on no other test saving customers with the same postal place or
 * organisation number. Each server test opens its own client and disposes it at the end of its
 * using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    /// <summary>
    /// xUnit creates one MelrefenServerProsess before the first test of this class, hands it to
    /// each test instance through the constructor, and disposes it after the last test.
    /// </summary>
    public class MelrefenServerTests : IClassFixture<MelrefenServerProsess>
    {
        private readonly MelrefenServerProsess _server;

        public MelrefenServerTests(MelrefenServerProsess server)
        {
            _server = server;
        }

        /// <summary>
        /// Opens a fresh connection on the loopback address to the port of the shared server.
        /// </summary>
        private MelrefenTcpClient Koble()
        {
            return new MelrefenTcpClient("127.0.0.1", _server.Port);
        }

        /// <summary>
        /// Sets only the surname and the postal place, relying on Navn and Adresse being non-null
        /// on a new Kunde.
        /// </summary>
        private static Kunde LagKunde(string etternavn, string poststed)
        {
            var kunde = new Kunde();
            kunde.Navn.Etternavn = etternavn;
            kunde.Adresse.PostSted = poststed;
            return kunde;
        }

        [Fact]
        public void Tilkobling_sjekker_versjonen()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                // The client is expected to report the same version as
                // MelrefenServerVersion.GetVersion() on this side, and the test server to report
                // that it is not backed up.
                Assert.Equal(MelrefenServerVersion.GetVersion(), klient.ServerVersion);
                Assert.True(klient.Ping());
                Assert.False(klient.IsDatabaseBackedUpToMelrefen());
            }
        }

        [Fact]
        public void Klient_med_nyere_versjon_enn_serveren_avvises()
        {
            using (var gammel = new MelrefenServerProsess("0.9.0.0"))
            {
                var feil = Assert.Throws<MelrefenVersionException>(() => new MelrefenTcpClient("127.0.0.1", gammel.Port));
                Assert.Equal(new Version(0, 9, 0, 0), feil.ServerVersion);
            }
        }

        [Fact]
        public void Nytt_objekt_får_nøkkel_og_finnes_etter_omstart()
        {
            MelrefenObjectId id;
            using (MelrefenTcpClient klient = Koble())
            {
                id = klient.SaveNewObject(LagKunde("Nordmann", "Moss"));
                // A key that differs from KundeId.Create(0) shows that the server assigned a real
                // key to the new object.
                Assert.NotEqual(KundeId.Create(0), id);
                Assert.Equal("Nordmann", klient.ReadOne<Kunde>(id).Navn.Etternavn);
            }

            // After Omstart the earlier client is already disposed, so a new connection is made;
            // reading the same id proves the object outlived the restart.
            _server.Omstart();
            using (MelrefenTcpClient klient = Koble())
            {
                Kunde lest = klient.ReadOne<Kunde>(id);
                Assert.Equal(id, lest.GetId());
                lest.Epost = "ola@moss.no";
                // Saving an object that already exists returns true, and reading it again shows
                // the new e-mail was stored.
                Assert.True(klient.SaveObject(lest));
                Assert.Equal("ola@moss.no", klient.ReadOne<Kunde>(id).Epost);
            }
        }

        [Fact]
        public void Lesing_med_filter_sortering_og_sider()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                var transaksjon = new Transaction();
                // Five customers are saved in one transaction: four in Sandnes and only "Lie" in
                // Tromsø.
                foreach (string navn in new[] { "Berg", "Aas", "Dahl", "Eide", "Lie" })
                    transaksjon.Save(LagKunde(navn, navn == "Lie" ? "Tromsø" : "Sandnes"));
                TransactionResult lagret = klient.Commit(transaksjon);
                Assert.True(lagret.Committed);
                // Five distinct SavedId values mean each object in the transaction got its own
                // key.
                Assert.Equal(5, lagret.Select(r => r.SavedId).Distinct().Count());

                var sortering = new SortOptionCollection();
                sortering.Add(new SortOption { FeltId = FeltId.Kunde__Etternavn, Order = SortOrder.Descending });
                var sandnes = new OperatorFilter(FeltId.Kunde__PostSted, FilterOperator.eq, new FilterValue("Sandnes"));
                // Three commands go in one Read call, and their results are fetched back by Tag.
                ReadResult resultat = klient.Read(new ReadCommandCollection
                {
                    new ReadCommand(TypeId.Kunde, sandnes, SortOptions: sortering) { Tag = 1, Pagination = new Pagination(1, 2) },
                    new ReadCountCommand(TypeId.Kunde, sandnes) { Tag = 2 },
                    new ReadCommand(TypeId.Kunde, new OperatorFilter(FeltId.Kunde__PostSted, FilterOperator.Contains, new FilterValue("roms"))) { Tag = 3 },
                });

                // Sorted descending, the Sandnes surnames are Eide, Dahl, Berg, Aas; the expected
                // Berg and Aas are the third and fourth, so Pagination(1, 2) selects the second
                // page of two here.
                Assert.Equal(new[] { "Berg", "Aas" }, resultat.GetCommand(1).Cast<Kunde>().Select(k => k.Navn.Etternavn));
                // Four holds only while no other test in the shared database saves a customer in
                // Sandnes.
                Assert.Equal(4, resultat.GetCountResult(2));
                // Contains matches "roms" inside "Tromsø", and Single requires that Lie is the
                // only match.
                Assert.Equal("Lie", ((Kunde)resultat.GetCommand(3).Single()).Navn.Etternavn);
            }
        }

        [Fact]
        public void Spesialfilter_på_organisasjonsnummer()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                Kunde kunde = LagKunde("Orgnr", "Bodø");
                // The stored number has a country prefix, spaces and an MVA suffix, while the
                // filter below gives just the nine digits, and the test expects it still to match.
                kunde.RegnrMva = "NO 987 654 325 MVA";
                MelrefenObjectId id = klient.SaveNewObject(kunde);

                ReadResult resultat = klient.Read(TypeId.Kunde, new OrgNrFilter(SelviVio.OrgNr.Factory.Create("987654325")));
                Assert.Equal(id, Assert.Single(resultat).GetId());
            }
        }

        [Fact]
        public async Task Registeroppsett_finnes_på_objekttypen()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                // One RegSetup is stored for each of two types, so the lookups below must choose
                // by type and not simply return the first one.
                klient.SaveNewObject(new RegSetup(null) { basetyp = (short)TypeId.Kunde, ObjectType = TypeId.Kunde });
                klient.SaveNewObject(new RegSetup(null) { basetyp = (short)TypeId.Henvendelse, ObjectType = TypeId.Henvendelse });

                Assert.Equal(TypeId.Henvendelse, klient.ReadRegSetup(TypeId.Henvendelse).ObjectType);
                Assert.Equal(TypeId.Kunde, (await klient.ReadRegSetupAsync(TypeId.Kunde)).ObjectType);
            }
        }

        [Fact]
        public void Sletting()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                MelrefenObjectId id = klient.SaveNewObject(LagKunde("Slettes", "Hamar"));
                // Deleting returns true the first time; after that, the read gives null and a
                // second delete of the same id returns false.
                Assert.True(klient.DeleteObject(id));
                Assert.Null(klient.ReadOneObject(id));
                Assert.False(klient.DeleteObject(id));
            }
        }

        [Fact(Timeout = 60000)]
        public async Task Dokumenter_lastes_opp_og_ned()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                MelrefenObjectId id = klient.SaveNewObject(new DokumentData { Beskrivelse = "Tegning" });
                // The cast to byte wraps values past 255, so the 3000 bytes repeat the sequence 0
                // to 255.
                byte[] innhold = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();

                Assert.True(await klient.UploadDocumentAsync(id, innhold));
                Assert.Equal(innhold, await klient.DownloadDocumentAsync(id));

                // GetTempFileName creates an empty file, so this call and the byte array on the
                // next line both upload empty content, which must be refused with false.
                string tom = Path.GetTempFileName();
                Assert.False(klient.UploadDocument(id, new byte[0]));
                Assert.False(await klient.UploadDocumentAsync(1, tom));
                File.Delete(tom);
                // Ping after the refusals shows that the connection is still in step.
                Assert.True(klient.Ping());
                // An id with no document gives null rather than an exception.
                Assert.Null(klient.DownloadDocument(999999));
                Assert.Equal(innhold, klient.DownloadDocument(id));

                // A file that is there already is overwritten, and the connection stays in step.
                string fil = Path.GetTempFileName();
                // The typed id is cast so that its numeric Id can be passed to the overloads that
                // write to a file path.
                Assert.True(klient.DownloadDocument(((MelrefenObjectId<DokumentId>)id).Values.Id, fil));
                Assert.True(await klient.DownloadDocumentAsync(((MelrefenObjectId<DokumentId>)id).Values.Id, fil));
                Assert.Equal(innhold, File.ReadAllBytes(fil));
                Assert.True(klient.Ping());
            }
        }

        [Fact(Timeout = 60000)]
        public async Task Lang_tekst_leses_helt_selv_om_den_kommer_i_flere_pakker()
        {
            // 4 << 20 is 4,194,304 characters plus "slutt", far more than a single socket read
            // returns, so GetString must keep reading until the whole string is in.
            string tekst = new string('x', 4 << 20) + "slutt";
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            var lytter = new TcpListener(IPAddress.Loopback, 0);
            lytter.Start();
            using (var sender = new TcpClient())
            {
                sender.Connect((IPEndPoint)lytter.LocalEndpoint);
                using (TcpClient mottaker = lytter.AcceptTcpClient())
                {
                    var ut = new MelrefenStream(sender.GetStream());
                    var inn = new MelrefenStream(mottaker.GetStream());
                    // Sending runs on its own task because the reader must drain the socket at the
                    // same time; otherwise the sender could block on a full buffer.
                    Task sending = Task.Run(() => { ut.SendString(tekst); ut.SendString(tekst); ut.SendMessage(1000); });
                    Assert.Equal(tekst, inn.GetString());
                    Assert.Equal(tekst, await inn.GetStringAsync());
                    Assert.Equal(1000, inn.GetMessage());
                    await sending;

                    // A code whose four bytes come in two pieces.
                    sender.NoDelay = true;
                    // Big-endian, these bytes are 3 × 256 + 232 = 1000, which is the value the
                    // reads must return.
                    byte[] kode = { 0, 0, 3, 232 };
                    sending = Task.Run(async () =>
                    {
                        // The code is sent twice, once for GetMessage and once for
                        // GetMessageAsync, each time split into two 2-byte writes 200 ms apart so
                        // that the reader sees a partial code.
                        for (int i = 0; i < 2; i++)
                        {
                            sender.GetStream().Write(kode, 0, 2);
                            await Task.Delay(200);
                            sender.GetStream().Write(kode, 2, 2);
                        }
                    });
                    Assert.Equal(1000, inn.GetMessage());
                    Assert.Equal(1000, await inn.GetMessageAsync());
                    await sending;
                }
            }
            lytter.Stop();
        }

        [Fact(Timeout = 60000)]
        public async Task Objekt_som_slutter_for_tidlig_gir_feil_og_ingen_evig_løkke()
        {
            var buffer = new MemoryStream();
            new MelrefenStream(buffer).SendObject(LagKunde("Avbrutt", "Moss"));
            // Only the first half of the serialized Kunde is kept, so every read must run out of
            // data partway through the object.
            byte[] halvt = buffer.ToArray().Take((int)buffer.Length / 2).ToArray();

            // Both the synchronous and the asynchronous read run inside Task.Run, so a read that
            // never returns can be detected instead of blocking the test.
            Func<MelrefenStream, Task<object>>[] lesinger = { s => Task.Run(() => s.GetObject()), s => Task.Run(() => s.GetObjectAsync()) };
            foreach (var les in lesinger)
            {
                Task<object> lesing = les(new MelrefenStream(new MemoryStream(halvt)));
                // If the read has not finished within 10 seconds, the delay task wins and
                // Assert.Same fails instead of the test hanging.
                Assert.Same(lesing, await Task.WhenAny(lesing, Task.Delay(10000)));
                await Assert.ThrowsAsync<EndOfStreamException>(() => lesing);
            }
        }

        [Fact]
        public void Objekt_av_type_utenfor_protokollen_avvises()
        {
            var buffer = new MemoryStream();
            new MelrefenStream(buffer).SendObject(new System.Collections.ArrayList { "x" });
            // The position is reset so that the reader starts at the first byte that was written;
            // writing the ArrayList succeeds, and only reading it must throw.
            buffer.Position = 0;

            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new MelrefenStream(buffer).GetObject());
        }

        [Fact]
        public void Serverkommandoer()
        {
            using (MelrefenTcpClient klient = Koble())
            {
                var klokke = (ServerTimeCommandResponse)klient.ExecuteServerCommand(new ServerCommand(ServerCommandCode.HentServerKlokke));
                Assert.True(klokke.completed);
                // The one-minute window assumes the server clock runs on the same machine as the
                // test.
                Assert.InRange(klokke.ServerTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

                var første = (HentFtpBestillingLøpenummerResponse)klient.ExecuteServerCommand(new HentFtpBestillingLøpenummerCommand(7));
                var andre = (HentFtpBestillingLøpenummerResponse)klient.ExecuteServerCommand(new HentFtpBestillingLøpenummerCommand(7));
                // Two calls with the same argument 7 must give consecutive sequence numbers.
                Assert.Equal(første.løpenummer + 1, andre.løpenummer);

                Assert.True(klient.ExecuteServerCommand(new ServerTestCommand(1)).completed);
                // PullExchange sent as a plain ServerCommand is expected to come back with
                // completed false and an error message.
                ServerCommandResponse ukjent = klient.ExecuteServerCommand(new ServerCommand(ServerCommandCode.PullExchange));
                Assert.False(ukjent.completed);
                Assert.NotNull(ukjent.errorMessage);
            }
        }
    }
}
