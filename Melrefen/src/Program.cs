/*
 * Sets the visual style and skin, then takes a host:port address from the first command-line
 * argument or else the MelrefenServer app setting, and opens a TCP client pool registered with
 * RepositoryFactory. One pooled client is borrowed to read the server version before the main
 * window runs. A version mismatch, or a socket or IO failure, goes through Stopp: it is added to
 * Feil, shown in a message box, and the process exits with code 1. Logg and Feil are the lists the
 * main window's message dialog displays.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using ObmeRia.Data.Factories;
using SelviVio;

namespace Melrefen
{
    /// <summary>
    /// Programmets start.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Programmets egne meldinger: logg fra oppstarten og feil.
        /// </summary>
        public static readonly List<string> Logg = new List<string>();
        /// <summary>
        /// Filled by Stopp and shown next to Logg when the Meldinger dialog opens.
        /// </summary>
        public static readonly List<string> Feil = new List<string>();

        /// <summary>
        /// Kobler til Melrefen-serveren (vert:port fra kommandolinjen, ellers MelrefenServer i konfigurasjonsfila)
        /// og åpner hovedvinduet. Får vi ikke kontakt, eller har serveren en annen versjon, vises feilen og programmet avsluttes.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            UserLookAndFeel.Default.SetSkinStyle(new ValroNo().SkinInfo1[0]);

            string server = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["MelrefenServer"];
            // The address needs a colon followed by a number: "srv:9000" gives host "srv" and port
            // 9000. Without a colon, index [1] throws, and with "a:b:c" the port text is "b" and
            // "c" is ignored.
            string host = server.Split(':')[0];
            int port = int.Parse(server.Split(':')[1]);

            Logg.Add(string.Format("{0:G} Kobler til Melrefen-serveren på {1}", DateTime.Now, server));
            using (TCPClientPool pool = new TCPClientPool(host, port))
            {
                RepositoryFactory.RegisterPool(pool);
                Version serverVersjon;
                try
                {
                    IMelrefenClient client = RepositoryFactory.GetClient();
                    serverVersjon = client.ServerVersion;
                    RepositoryFactory.FreeClient(client);
                }
                catch (MelrefenVersionException ex)
                {
                    return Stopp(string.Format("Melrefen {0} kan ikke brukes mot Melrefen-serveren på {1}, som har versjon {2}.", ex.ClientVersion, server, ex.ServerVersion));
                }
                catch (Exception ex) when (ex is SocketException || ex is IOException)
                {
                    return Stopp(string.Format("Får ikke kontakt med Melrefen-serveren på {0}: {1}", server, ex.Message));
                }
                Logg.Add(string.Format("{0:G} Tilkoblet Melrefen-serveren på {1}, versjon {2}", DateTime.Now, server, serverVersjon));

                // Application.Run blocks until the window closes, so the pool stays open for the
                // whole session and is disposed only afterwards.
                Application.Run(new Hovedvindu(server, serverVersjon));
            }
            return 0;
        }

        private static int Stopp(string melding)
        {
            Feil.Add(melding);
            MessageBox.Show(melding, "Melrefen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}
