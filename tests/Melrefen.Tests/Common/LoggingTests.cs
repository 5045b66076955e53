/*
 * Tests that Logger posts an error log and a session log to the server named by the LogServer app
 * setting. That setting is read from the config file, so MedLoggserver writes a temporary config
 * and creates a new AppDomain that uses it. It then builds Klient inside that domain and calls it
 * through a proxy, so Post sees the new setting. The first test runs a Python log server stub
 * through Tjener and checks the JSON it stores. The second points at port 1, where nothing
 * answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melrefen.Common.ErrorHandling.Logging;
using Newtonsoft.Json.Linq;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class LoggingTests
    {
        /// <summary>
        /// Gives fixed user, product and customer values that the test looks for in the posted
        /// JSON. SetSessionId stores the id so Klient can report it afterwards.
        /// </summary>
        class Data : ILoggingData
        {
            public Guid SessionId;
            public string GetUser() { return "kari"; }
            public Guid GetSessionId() { return SessionId; }
            public void SetSessionId(Guid sessionId) { SessionId = sessionId; }
            public IList<string> GetModuleList() { return new List<string> { "Ordre", "Faktura" }; }
            public string GetProductVersion() { return "24.1"; }
            public string GetLicenseNumber() { return "1234"; }
            public string GetCustomerName() { return "Rørlegger AS"; }
        }

        /// <summary>
        /// Runs in an application domain of its own, whose config file points SendLog at the
        /// given log server, as a user's config file would.
        /// </summary>
        public class Klient : MarshalByRefObject
        {
            /// <summary>
            /// Klient is a MarshalByRefObject, so the test domain reads this field through the
            /// proxy after Post has returned.
            /// </summary>
            public Guid SessionId;

            public bool[] Post()
            {
                var data = new Data();
                var logger = new Logger(data, new SendLog());
                // The inner exception is expected in the posted error log as CustomProperties
                // InnerException-Message1 "indre".
                logger.Exception = new InvalidOperationException("ytre", new ArgumentException("indre"));
                logger.CreateStackTraceInfo("Noe gikk galt", "at Melrefen.Program.Main()", "InvalidOperationException");
                // PostStackTrace reports whether the post succeeded; the result is kept because
                // the session post comes next.
                bool feil = logger.PostStackTrace();
                logger.CreateSessionInfo();
                // The id is read after CreateSessionInfo, and the test expects it to equal
                // SessionId in the posted session record.
                SessionId = data.SessionId;
                return new[] { feil, logger.PostSession() };
            }
        }

        static T MedLoggserver<T>(string adresse, Func<Klient, T> kjør)
        {
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"LogServer\" value=\"" + adresse + "\" /></appSettings></configuration>");
            var domene = AppDomain.CreateDomain("Logg", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // CreateInstanceAndUnwrap returns a proxy to a Klient living in the new domain, so
                // every call on it runs under that domain's config file.
                return kjør((Klient)domene.CreateInstanceAndUnwrap(typeof(Klient).Assembly.FullName, typeof(Klient).FullName));
            }
            finally
            {
                // The finally block unloads the domain and deletes the config even when kjør
                // throws.
                AppDomain.Unload(domene);
                File.Delete(config);
            }
        }

        [Fact]
        public void Feillogg_og_sesjonslogg_postes_til_loggserveren()
        {
            string mappe = Tjener.NyMappe();
            using (var server = new Tjener("/usr/bin/python3", port => Tjener.Rot("stubs/LogServer/log_server.py") + " " + port + " " + mappe))
            {
                Guid sessionId = Guid.Empty;
                var postet = MedLoggserver("http://localhost:" + server.Port + "/v1", klient =>
                {
                    var svar = klient.Post();
                    sessionId = klient.SessionId;
                    // The server may store its files after answering, so the test polls up to 50
                    // times at 100 ms, about 5 s, until two files exist.
                    for (int i = 0; i < 50 && Directory.GetFiles(mappe).Length < 2; i++)
                        Thread.Sleep(100);
                    return svar;
                });

                Assert.Equal(new[] { true, true }, postet);
                var filer = Directory.GetFiles(mappe).OrderBy(f => f).ToArray();
                // Sorted by name, the error log comes first and the session log second, in the
                // order they were posted.
                Assert.Equal(new[] { "001-error.json", "002-sessions.json" }, filer.Select(Path.GetFileName));
                var feil = JObject.Parse(File.ReadAllText(filer[0]));
                Assert.Equal("Noe gikk galt", (string)feil["ErrorMessage"]);
                Assert.Equal("InvalidOperationException", (string)feil["Type"]["Name"]);
                Assert.Equal("1234", (string)feil["Customer"]["LicenseNumber"]);
                Assert.Equal("indre", (string)feil["CustomProperties"]["InnerException-Message1"]);
                Assert.Equal("kari", (string)feil["User"]);
                var sesjon = JObject.Parse(File.ReadAllText(filer[1]));
                Assert.Equal(sessionId, (Guid)sesjon["SessionId"]);
                Assert.Equal("24.1", (string)sesjon["ProductBuild"]["Version"]);
            }
        }

        [Fact]
        public void Feillogg_til_server_som_ikke_svarer_gir_false()
        {
            // Nothing listens on port 1, so the error post must fail and return false; only the
            // first flag is checked.
            Assert.False(MedLoggserver("http://localhost:1/v1", klient => klient.Post()[0]));
        }
    }
}
