using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using SelviVio;

namespace Melrefen.CustomForms
{
    /// <summary>
    /// Class for å kommunisere med en Melrefen Server.
    /// </summary>
    public class MelrefenServerClient
    {
        /// <summary>
        /// Meldingskoder i protokollen mot Melrefen Server.
        /// </summary>
        private static class MelrefenServerMessages
        {
            public const int Ok = 1000;
            public const int ConfirmSendUsername = 1000;
            public const int FirmaNavn = 1701;
            public const int KillUser = 4004;
            public const int CreateDb = 2000;
            public const int GetFile = 2001;
            public const int NewKopiDb = 2002;
            public const int RemoveDb = 2003;
            public const int SendChecksum = 2004;
            public const int UpdateComplete = 2005;
            public const int StatusMessage = 2006;
            public const int Error = 997;
            public const int DbProcessingError = 997;
            public const int ErrorOpeningDb = 998;
            public const int GenericError = 999;
            public const int InvalidFileName = 995;
            public const int ReviseBusy = 992;
            public const int ErrorPerformingKeybuild = 991;
        }

	    private MelrefenServerClientForm m_StatusForm;
	    private TcpClient m_TcpClient;
        private MelrefenStream m_Stream;
        private string m_Hostname;
        private int m_MelrefenServerPort;
        private string m_MelrefenPath;

        private const string m_WaitingForServerMessage = "Venter på svar fra server.";

        /// <summary>
        /// Instances are made only by the static entry points, and each call uses a fresh client
        /// with its own connection and status window.
        /// </summary>
        private MelrefenServerClient()
	    {
		    m_StatusForm = new MelrefenServerClientForm();
            m_Hostname = string.Empty;
            m_MelrefenServerPort = 0;
            // The working directory is read once when the client is created.
            m_MelrefenPath = Directory.GetCurrentDirectory();
	    }

        public bool Connected
        {
            get
            {
                // No client means it has never connected or Disconnect has already run.
                if (m_TcpClient == null)
                {
                    return false;
                }
                else
                {
                    return m_TcpClient.Connected;
                }
            }
        }
        #region Properties
        public string Caption
        {
            get
            {
                return m_StatusForm.Caption;
            }
            set
            {
                m_StatusForm.Caption = value;
                ProcessMessages();
            }
        }
        public string StatusMessage
        {
            get
            {
                return m_StatusForm.StatusMessage;
            }
            set
            {
                m_StatusForm.StatusMessage = value;
                ProcessMessages();
            }
        }
        public string CurrentItemMessage
        {
            get
            {
                return m_StatusForm.CurrentItemMessage;
            }
            set
            {
                m_StatusForm.CurrentItemMessage = value;
                ProcessMessages();
            }
        }
        #endregion

        /// <summary>
        /// Pumps the UI message loop so the status window repaints during blocking network calls;
        /// this lets other UI events run in between.
        /// </summary>
        public void ProcessMessages()
        {
            if (m_StatusForm.Visible)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The form is recreated if missing, but a form that was closed and disposed is not
        /// replaced because the field still points to it.
        /// </summary>
        private void ShowStatusWindow()
        {
            if (m_StatusForm == null)
            {
                m_StatusForm = new MelrefenServerClientForm();
            }
            m_StatusForm.Show();
        }
        
        private void CloseStatusWindow()
        {
            if (m_StatusForm != null)
            {
                m_StatusForm.Close();
            }
        }
        
        /// <summary>
        /// Metoden brukes for å kjøre en test av client formen.
        /// </summary>
        public static void TestForm_RDM12()
        {
            MelrefenServerClient client = new MelrefenServerClient();
            client.TestForm();
        }

        /// <summary>
        /// Runs 21 iterations (0 to 20 inclusive), one second each, on the calling thread.
        /// </summary>
        private void TestForm()
        {
            const int maxcount = 20;
            StatusMessage = "Tester funksjonaliteten i MelrefenServerClientForm...";
            ShowStatusWindow();
            for (int i = 0; i <= maxcount; i++)
            {
                CurrentItemMessage = string.Format("Test nr {0}", i);
                System.Threading.Thread.Sleep(1000);
            }
            CloseStatusWindow();
        }

        /// <summary>
        /// Henter firmanavnet fra serveren.
        /// </summary>
        public static string GetFirmaNavn(string hostname, int port)
        {
            MelrefenServerClient client = new MelrefenServerClient();
            string firmaNavn = string.Empty;
            if (client.Connect(hostname, port))
            {
                firmaNavn = client.GetFirmaNavn();
                client.Disconnect();
            }
            return firmaNavn;
        }

        /// <summary>
        /// Retrieves Firma navn from server.
        /// </summary>
        /// <returns>Firmanavn</returns>
        public string GetFirmaNavn()
        {
            string firmaNavn = string.Empty;
            StatusMessage = "Henter firmanavn fra server.";
            ShowStatusWindow();
            m_Stream.SendMessage(MelrefenServerMessages.FirmaNavn);
            firmaNavn = m_Stream.GetString();
            CloseStatusWindow();
            return firmaNavn;
        }

        /// <summary>
        /// Returns at once if already connected, so a second call with other host or port keeps the
        /// first connection.
        /// </summary>
        private  bool Connect(string hostname, int port)
        {
            if (Connected)
            {   
                return true;
            }

            StatusMessage = "Kobler til server...";
            // Any ":port" suffix on the hostname is dropped; the port argument is used instead.
            m_Hostname = hostname.Split(':')[0];
            m_MelrefenServerPort = port;
            // An empty host or a port of zero or less skips the attempt and Connect returns false.
            if (!string.IsNullOrEmpty(m_Hostname) && m_MelrefenServerPort > 0)
            {
                try
                {
                    m_TcpClient = new TcpClient();
                    m_TcpClient.Connect(m_Hostname, port);
                    m_Stream = new MelrefenStream(m_TcpClient.GetStream());
                    StatusMessage = "Tilkoblet server.";
                }
                catch (Exception)
                {
                    StatusMessage = "Klarte ikke å koble til server.";
                }
            }

            return Connected;
        }

        /// <summary>
        /// Brukes når Terminalserveren ikke svarer og vi må drepe denne templeten.
        /// </summary>
        public void Disconnect()
        {
            if (m_TcpClient != null)
            {
                try
                {
                    // Only the TcpClient is closed; m_Stream is left as is, and Connected becomes
                    // false because the client reference is cleared.
                    m_TcpClient.Close();
                }
                // Dette er missbruk av exceptions. Men vi vet ikke hvordan vi kan spørre om streamen er åpen.
                catch (Exception)
                {
                }
                m_TcpClient = null;
            }
        }

        /// <summary>
        /// Drepere en terminalserv-økt.
        /// </summary>
        /// <param name="username">Den Terminalservlogin som skal drepen</param>
        /// <param name="hostname">Hostnam for terminsalserveren</param>
        /// <param name="port">Port som terminalserv lytter på</param>
        /// <returns>Hvis økten ble drept eller ikke</returns>
        public static bool KillUser(string hostname, int port, string username)
        {
            MelrefenServerClient client = new MelrefenServerClient();
            return client._KillUser(hostname, port, username);
        }

        /// <summary>
        /// Exchange: send KillUser, expect 1000 as the request for a username, send it, then expect
        /// 1000 again as confirmation.
        /// </summary>
        private bool _KillUser(string hostname, int port, string username)
        {
            bool result = false;
            if (Connect(hostname, port))
            {
                m_Stream.SendMessage(MelrefenServerMessages.KillUser);
                if (m_Stream.GetMessage() == MelrefenServerMessages.ConfirmSendUsername)
                {
                    m_Stream.SendString(username);

                    if (m_Stream.GetMessage() == MelrefenServerMessages.Ok)
                    {
                        result = true;
                    }
                }

                Disconnect();
            }
            return result;
        }

        /// <summary>
        /// Følger med på status og viser den i statusformen.
        /// </summary>
        /// <returns>En statusmelding</returns>
        private int MonitorUpgrade()
        {
            // This starting value is always replaced by the first read inside the loop.
            int message = MelrefenServerMessages.Error;
            StatusMessage = "Oppgraderer databasen.";
            while (true)
            {
                message = m_Stream.GetMessage();
                if (message == MelrefenServerMessages.UpdateComplete)
                {
                    CurrentItemMessage = string.Empty;
                    return message;
                }
                else if (message != MelrefenServerMessages.StatusMessage)
                {
                    break;
                }
                string statusMessage = m_Stream.GetString();
                CurrentItemMessage = statusMessage;
            }
            CurrentItemMessage = string.Empty;
            return message;
        }

        /// <summary>
        /// Installerer en kopidatabase som er forberedt av denne datamaskinen.
        /// Installerer en kopidatabase som er forberedt av denne datamaskinen
        /// for senere bruk på Melrefen LOB server. Metoden virker på samme måte
        /// som if/then, old-style backups
        /// </summary>
        /// <param name="hostname">hostnavn til Melrefen LOB server</param>
        /// <param name="port">Port nummer til Melrefen LOB server</param>
        /// <param name="xpbackPath">Hele banen til XPback som ble laget av denne datamaskinen.</param>
        /// <returns>Kopidatanavn som er tilordnet til denne klienten, eller null hvis opperasjonen feiler.</returns>
        public static string InstallKopiDb(string hostname, int melrefenServerPort, string xpbackPath)
        {
            MelrefenServerClient client = new MelrefenServerClient();

            return client._InstallKopiDb(hostname, melrefenServerPort, xpbackPath);
        }

        /// <summary>
        /// Installerer en kopidatabase som er forberedt av denne datamaskinen
        /// for senere bruk på Melrefen LOB server. Metoden virker på samme måte
        /// som if/then, old-style backups.
        /// </summary>
        /// <param name="xpbackPath">Hele banen til XPback som ble laget av denne datamaskinen.</param>
        /// <returns>Kopidatanavn som er tilordnet til denne klienten, eller null hvis opperasjonen feiler.</returns>
        private string _InstallKopiDb(string hostname, int melrefenServerPort, string xpbackPath)
        {
            bool success = false;
            int message = 0;
            string result = string.Empty;

            Caption = "Pakker ut kopidatabase";
            ShowStatusWindow();
            if (Connect(hostname, melrefenServerPort))
            {
                m_Stream.SendMessage(MelrefenServerMessages.CreateDb);
                StatusMessage = m_WaitingForServerMessage;
                message = m_Stream.GetMessage();

                if (message == MelrefenServerMessages.Ok)
                {
                    StatusMessage = "Sender databasen til serveren.";
                    if (m_Stream.SendFile(xpbackPath, true))
                    {
                        StatusMessage = m_WaitingForServerMessage;
                        message = m_Stream.GetMessage();
                        if (message == MelrefenServerMessages.SendChecksum)
                        {
                            message = MonitorUpgrade();
                            // After a successful upgrade the server sends one more code, which
                            // must be Ok before the name can be read.
                            if (message == MelrefenServerMessages.UpdateComplete)
                            {
                                message = m_Stream.GetMessage();
                            }
                        }

                        
                        if (message == MelrefenServerMessages.Ok)
                        {
                            // The returned name has the form "name@host", e.g. "kopi12@server1",
                            // which GetKopiDb and RemoveDbSilent split on '@'.
                            result = string.Format("{0}@{1}", m_Stream.GetString(), hostname);
                            success = true;
                        }
                    }
                    else
                    {
                        // If the upload fails, the server's reply code is read so the right error
                        // text can be chosen below.
                        message = m_Stream.GetMessage();
                    }
                }
                Disconnect();
            }

            
            // On failure the status window stays open with the error text; on success it is
            // closed.
            if (success)
            {
                CloseStatusWindow();
            }
            else
            {
                // DbProcessingError is 997, the same value as Error.
                if (message == MelrefenServerMessages.DbProcessingError)
                {
                    StatusMessage = "Feil ved oppgradering av databasen.";
                }
                else if (message == MelrefenServerMessages.ReviseBusy)
                {
                    StatusMessage = "Revise er opptatt - kan ikke oppgradere databasen. Prøv igjen senere.";
                }
                else if (message == MelrefenServerMessages.ErrorPerformingKeybuild)
                {
                    StatusMessage = "Keybuild ble ikke fullført på server.";
                }
                else if (message == MelrefenServerMessages.GenericError)
                {
                    StatusMessage = "Feil ved overføring av fil.";
                }
                else if (message == MelrefenServerMessages.ErrorOpeningDb)
                {
                    StatusMessage = "Klarte ikke å pakke ut kopidatabasen.";
                }
                else
                {
                    StatusMessage = "Feil ved installering av databasen.";
                }
            }
            return result;
        }

        /// <summary>
        /// Oppretter et kopidatabase på terminalserveren.
        /// </summary>
        /// <param name="hostname">Terminalserverens hostname</param>
        /// <param name="port">Terminalserverens port</param>
        /// <returns>En Kopidatabase som kan brukes til å logge inn med</returns>
        public static string CreateKopiDb(string hostname, int port)
        {
            MelrefenServerClient client = new MelrefenServerClient();
            return client._CreateKopiDb(hostname, port);
        }

        /// <summary>
        /// Oppretter et kopidatabase på terminalserveren.
        /// </summary>
        /// <param name="hostname">terminalserveren hostname</param>
        /// <param name="port">Terminalserverens port</param>
        /// <returns>En kopidatabase som kan brukes til å logge inn med</returns>
        private string _CreateKopiDb(string hostname, int port)
        {
            string kopiDbName = string.Empty;

            Caption = "Oppretter ny kopidatabase";
            ShowStatusWindow();
            if (Connect(hostname, port))
            {
                m_Stream.SendMessage(MelrefenServerMessages.NewKopiDb);
                StatusMessage = m_WaitingForServerMessage;
                if (m_Stream.GetMessage() == MelrefenServerMessages.Ok)
                {
                    kopiDbName = string.Format("{0}@{1}", m_Stream.GetString(), hostname);
                    CloseStatusWindow();
                }
                else
                {
                    StatusMessage = "Feil ved opprettelse av kopidatabase.";
                }
                Disconnect();
            }
            return kopiDbName;
        }

        /// <summary>
        /// Last ned en kopidatabase fra terminalserveren.
        /// </summary>
        /// <param name="hostname">Terminalserverens hostname</param>
        /// <param name="port">Terminalserverens port</param>
        /// <param name="kopiDbName">Databasens navn.</param>
        /// <param name="destFilename">Filnavn for å lagre databasen på.</param>
        /// <returns>Hvis den ble lastet ned eller ikke</returns>
        public static bool GetKopiDb(string hostname, int port, string kopiDbName, string destFilename)
        {
            MelrefenServerClient client = new MelrefenServerClient();
            // Only the part before '@' is sent; the host comes from the separate argument.
            return client._GetKopiDb(hostname, port, kopiDbName.Split('@')[0], destFilename);
        }

        /// <summary>
        /// Last ned en kopidatabase fra server.
        /// </summary>
        /// <param name="hostname">Hostname til kopidatabaseserveren.</param>
        /// <param name="port">Post number til kopidatabaseserveren.</param>
        /// <param name="kopiDbName">Kopi database å laste ned.</param>
        /// <param name="destFilename">Filnavnet til den nye kopidatabasen.</param>
        /// <returns>Hvis operasjonen mislyktes eller ikke.</returns>
        private  bool _GetKopiDb(string hostname, int port, string kopiDbName, string destFilename)
        {
            bool success = false;
            
            Caption = "Henter kopidatabase fra server.";
            ShowStatusWindow();

            if (Connect(hostname, port))
            {
                m_Stream.SendMessage(MelrefenServerMessages.GetFile);

                StatusMessage = m_WaitingForServerMessage;
                int message = m_Stream.GetMessage();

                if (message == MelrefenServerMessages.Ok)
                {
                    StatusMessage = "Sender databasenavn.";
                    m_Stream.SendString(kopiDbName);
                    StatusMessage = "Venter mens server klargjør kopidatabasen.";
                    message = m_Stream.GetMessage();
                    if (message == MelrefenServerMessages.Ok)
                    {
                        StatusMessage = "Laster ned databasen";
                        if (m_Stream.GetFile(destFilename))
                        {
                            success = true;
                            CloseStatusWindow();
                        }
                    }
                    else if (message == MelrefenServerMessages.InvalidFileName)
                    {
                        StatusMessage = "Ugyldig databasenavn.";
                    }
                    else
                    {
                        StatusMessage = "Feil ved klargjøring av databasen.";
                    }
                }
                Disconnect();
            }
            return success;
        }

        /// <summary>
        /// Sletter en kopidatabase på server uten å gi noen feilmeldinger.
        /// </summary>
        /// <param name="kopiDbName">Kopidatobanse å slette</param>
        public static void RemoveDbSilent(string hostname, int port, string kopiDbName)
        {
            MelrefenServerClient client = new MelrefenServerClient();
            // Strips the "@host" suffix the same way as GetKopiDb.
            client._RemoveDbSilent(hostname, port, kopiDbName.Split('@')[0]);
        }

        /// <summary>
        /// Methode for å sletter en kopidatabase på server uten å gi noen feilmeldinger.
        /// </summary>
        /// <param name="kopiDbName">Kopidatobanse å slette</param>
        private void _RemoveDbSilent(string hostname, int port, string kopiDbName)
        {
            if (Connect(hostname, port))
            {
                m_Stream.SendMessage(MelrefenServerMessages.RemoveDb);
                if (m_Stream.GetMessage() == MelrefenServerMessages.Ok)
                {
                    m_Stream.SendString(kopiDbName);
                }
                Disconnect();
            }
        }
    }
}
