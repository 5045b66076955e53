using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Melrefen.Tests.MelrefenTests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the program's Main and closes the first window it shows on this thread, as the user
        /// would; gives Main's return value and that window's text.
        /// </summary>
        internal static int Start(string server, out string vindu)
        {
            string funnet = null;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.InvokeRequired || !form.Visible)
                            continue;
                        funnet = funnet ?? form.Text;
                        form.Close();
                        return;
                    }
                };
                timer.Start();
                int rc = Program.Main(new[] { server });
                vindu = funnet;
                return rc;
            }
        }

        [Fact]
        public void Uten_server_vises_feilen_og_Main_returnerer()
        {
            var lytter = new TcpListener(IPAddress.Loopback, 0);
            lytter.Start();
            string server = "127.0.0.1:" + ((IPEndPoint)lytter.LocalEndpoint).Port;
            lytter.Stop();

            Assert.Equal(1, Start(server, out string vindu));
            Assert.Equal("Melrefen", vindu);
            Assert.Contains("Får ikke kontakt med Melrefen-serveren på " + server, Program.Feil[Program.Feil.Count - 1]);
        }
    }
}
