/*
 * Checks that the service selectors ask an HTTP service for each setting and keep the answers on
 * the server. When the service cannot be reached, they answer from the kept copies. Each query
 * runs in a fresh application domain, because an application domain's config file is set when the
 * domain is created and cannot change afterwards. The first query goes to a Python stub, and the
 * second goes to an address where nothing listens. Both must give the same answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ObmeRia.Data.Factories;
using ObmeRia.Helpers.ServiceSelector;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    [Collection("Melrefen-server")]
    public class ServiceSelectorTests
    {
        readonly MedMelrefenServer melrefen;

        public ServiceSelectorTests(MedMelrefenServer melrefen)
        {
            this.melrefen = melrefen;
        }

        /// <summary>
        /// Runs in an application domain of its own, whose config file points the selectors at the
        /// given address, as a user's config file would.
        /// </summary>
        public class Velger : MarshalByRefObject
        {
            public string[] Spør(int serverPort)
            {
                // Static state is separate in each application domain, so the new domain has no
                // pool until one is registered here.
                RepositoryFactory.RegisterPool(new TCPClientPool("127.0.0.1", serverPort));
                var p = Factory.CreateParameters("1", "VVS", "Rør AS", "10.2", "77", "L-1", "Rør AS", "5003");
                Factory.CreateEHFBillingServiceSelector(p).GetVersion(RequestType.PreferredVersion, out EHFBillingVersion faktura);
                // Only the order selector's success flag is kept, and it is part of the answer.
                bool ordreValgt = Factory.CreateEHFOrderServiceSelector(p).GetVersion(RequestType.PreferredVersion, out EHFOrderVersion ordre);
                Factory.CreatePrintingProcessServiceSelector(p).GetVersion(RequestType.PreferredVersion, out PrintingProcessVersion utskrift);
                Factory.CreateSolvaliaUploadServiceSelector(p).GetVersion(RequestType.PreferredVersion, out SolvaliaUploadFtpConfig solvalia);
                Factory.CreateSeptemberBIRegenSelector(p).GetVersion(RequestType.PreferredVersion, out SeptemberBIRegenData bi);
                Factory.CreateComplaintRecipientSelector(p).GetVersion(RequestType.PreferredVersion, out ComplaintRecipientData klage);
                Factory.CreateBooleanSelector(ServiceType.PreviewChannel, p).IsActive(out bool forhåndsvisning);
                // The answers are kept on the Melrefen server in the background; wait for all eleven.
                var klient = RepositoryFactory.GetClient();
                // The wait is capped at 50 × 100 ms, five seconds. Eleven equals the number of
                // Name.Kind=value settings the stub is given.
                for (int i = 0; i < 50 && klient.Read(TypeId.ServiceSelectorConfig, null).Count() < 11; i++)
                    Thread.Sleep(100);
                RepositoryFactory.FreeClient(klient);
                // Settings that come back as objects may be null, so they are read with ?. and
                // yield null when absent.
                return new[] { faktura.ToString(), ordreValgt + " " + ordre, utskrift.ToString(), solvalia?.host, bi?.RegenDate.ToString("yyyy-MM-dd"), klage?.recipientsEmail, forhåndsvisning.ToString() };
            }
        }

        static string[] Spør(string adresse, int serverPort)
        {
            string config = Path.Combine(Tjener.NyMappe(), "app.config");
            // The config holds only the one appSettings key that the selectors are pointed with.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ServiceSelectorUrl\" value=\"" + adresse + "\" /></appSettings></configuration>");
            // The base directory is shared so that the new domain can load this test assembly and
            // its references.
            var domene = AppDomain.CreateDomain("Velger", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // Velger derives from MarshalByRefObject, so this yields a proxy: Spør runs in the
                // new domain, and only the string array comes back.
                return ((Velger)domene.CreateInstanceAndUnwrap(typeof(Velger).Assembly.FullName, typeof(Velger).FullName)).Spør(serverPort);
            }
            finally
            {
                // Unloading drops the domain, its statics and its pool, even when Spør throws.
                AppDomain.Unload(domene);
            }
        }

        [Fact]
        public void Velgerne_spør_tjenesten_og_husker_svaret_til_den_ikke_svarer()
        {
            string[] svar;
            using (var tjeneste = new Tjener("/usr/bin/python3", port => Tjener.Rot("stubs/ServiceSelector/service_selector.py") + $" {port}" +
                " EHFBilling.PreferredVersion=3.0 EHFBilling.MinimumVersion=2.0 EHFBilling.MaximumVersion=3.0 EHFOrder.PreferredVersion=3.0" +
                " PrintingProcess.PreferredVersion=Melrefen20 PrintingProcess.MinimumVersion=Melrefen1x PrintingProcess.MaximumVersion=Melrefen1x" +
                " SolvaliaFtpConfig.PreferredVersion={\\\"host\\\":\\\"ftp.example\\\"} SeptemberBIRegen.PreferredVersion={\\\"RegenDate\\\":\\\"2024-05-01\\\"}" +
                " ComplaintRecipient.PreferredVersion={\\\"recipientsEmail\\\":\\\"klage@example.no\\\"} PreviewChannel.IsActive=true"))
            {
                svar = Spør($"http://127.0.0.1:{tjeneste.Port}/ServiceSelector.php", melrefen.Server.Port);
            }
            // Printing shows Melrefen1x, which is the maximum, where the preferred Melrefen20 was
            // asked for.
            Assert.Equal(new[] { "EHF30", "False NotSelected", "Melrefen1x", "ftp.example", "2024-05-01", "klage@example.no", "True" }, svar);

            // Every answer was kept on the Melrefen server, and is read from there when the service is gone.
            Assert.Equal(svar, Spør("http://127.0.0.1:1/ServiceSelector.php", melrefen.Server.Port));
        }
    }
}
