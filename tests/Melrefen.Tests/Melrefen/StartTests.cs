/*
 * Starts the real program against a local server and checks what the user sees at startup: the
 * first window's title, Main's return code, and the log or error text. Start runs Main on its own
 * STA thread, where a Windows Forms timer closes windows so that Main can return. The Vindu
 * helpers drive the main window through its message list. The class belongs to the
 * "Melrefen-server" collection, so xUnit runs it one test at a time alongside the other tests in
 * that collection. Every test puts back the pool that was registered before Main ran, so later
 * tests in the collection still use the collection's pool.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Melrefen.CustomForms;
using Melrefen.Tests.CustomFormsTests;
using Melrefen.Tests.SelviVioTests;
using ObmeRia.Data.Factories;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.MelrefenTests
{
    [Collection("Melrefen-server")]
    public class StartTests
    {
        /// <summary>
        /// Runs the program's Main on a thread of its own, as the program runs, and closes the first
        /// window it shows, as the user would; gives Main's return value and that window's text.
        /// Main registers its own pool, so the collection's pool is put back afterwards.
        /// </summary>
        internal static int Start(string server, out string vindu)
        {
            // These are written on the started thread and read only after Join, which makes the
            // values visible to this thread.
            string funnet = null;
            int rc = -1;
            var trad = new Thread(() =>
            {
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // A Windows Forms timer ticks on the thread that created it, and only while
                    // that thread processes messages, so these ticks run inside the Main call
                    // below.
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            // Forms owned by another thread and forms not yet shown are skipped.
                            if (form.InvokeRequired || !form.Visible)
                                continue;
                            // Only the first window's title is kept; later ticks close further
                            // windows without changing it.
                            funnet = funnet ?? form.Text;
                            form.Close();
                            // One form is closed per tick, and the loop stops at once because
                            // Close changes Application.OpenForms while it is being enumerated.
                            // Any remaining windows are closed 200 ms later.
                            return;
                        }
                    };
                    timer.Start();
                    rc = Program.Main(new[] { server });
                }
            });
            // Windows Forms needs a single-threaded apartment, and a new thread does not have one
            // unless this is set before Start.
            trad.SetApartmentState(ApartmentState.STA);
            // The pool is read before the thread starts, so it is the collection's pool and not
            // the one Main registers.
            IClientPool pool = RepositoryFactory.Pool;
            trad.Start();
            trad.Join();
            RepositoryFactory.RegisterPool(pool);
            vindu = funnet;
            return rc;
        }

        [Fact]
        public void Mot_serveren_aapnes_hovedvinduet_tilkoblet()
        {
            using (var server = new MelrefenServerProsess())
            {
                // Main returns 0 when it connected.
                Assert.Equal(0, Start("127.0.0.1:" + server.Port, out string vindu));
                Assert.Equal("Melrefen - 127.0.0.1:" + server.Port + " (Melrefen-server " + MelrefenServerVersion.GetVersion() + ")", vindu);
            }
        }

        [Fact]
        public void Hovedmenyen_aapner_meldingene_fra_oppstarten()
        {
            using (var server = new MelrefenServerProsess())
            {
                string logg = null;
                IClientPool pool = RepositoryFactory.Pool;
                Vindu.Kjør(() =>
                {
                    Vindu.Når(() => Vindu.Åpen<Hovedvindu>() != null, () =>
                    {
                        var hovedvindu = Vindu.Åpen<Hovedvindu>();
                        Vindu.Når(() => Vindu.Åpen<MessageForm>() != null, () =>
                        {
                            var meldinger = Vindu.Åpen<MessageForm>();
                            // This is the text checked against the connection message below.
                            logg = Vindu.Alle(meldinger).OfType<MemoEdit>().Last().Text;
                            meldinger.Close();
                            // The main window is closed only after the message window is gone, so
                            // Main can return.
                            Vindu.Når(() => Vindu.Åpen<MessageForm>() == null, hovedvindu.Close);
                        });
                        // Exactly one button must be labelled "Meldinger", or Single throws.
                        Vindu.Alle(hovedvindu).OfType<SimpleButton>().Single(k => k.Text == "Meldinger").PerformClick();
                    });
                    Program.Main(new[] { "127.0.0.1:" + server.Port });
                });
                RepositoryFactory.RegisterPool(pool);
                Assert.Contains("Tilkoblet Melrefen-serveren på 127.0.0.1:" + server.Port, logg);
            }
        }

        [Theory]
        [InlineData(null, "Får ikke kontakt med Melrefen-serveren på 127.0.0.1:")]
        [InlineData("2.0.0.0", "kan ikke brukes mot Melrefen-serveren på 127.0.0.1:")]
        public void Feil_ved_oppstart_vises_og_Main_returnerer(string serverVersjon, string melding)
        {
            MelrefenServerProsess server = serverVersjon != null ? new MelrefenServerProsess(serverVersjon) : null;
            int port = server?.Port ?? FriPort();
            try
            {
                // Both failures return 1 and leave a window titled just "Melrefen", without an
                // address.
                Assert.Equal(1, Start("127.0.0.1:" + port, out string vindu));
                Assert.Equal("Melrefen", vindu);
                // Program.Feil is read at its last entry, so the newest error must name the port.
                Assert.Contains(melding + port, Program.Feil[Program.Feil.Count - 1]);
            }
            finally
            {
                server?.Dispose();
            }
        }

        static int FriPort()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves that port with
            // nothing listening.
            var lytter = new TcpListener(IPAddress.Loopback, 0);
            lytter.Start();
            int port = ((IPEndPoint)lytter.LocalEndpoint).Port;
            lytter.Stop();
            return port;
        }
    }
}
