// Stand-in for the Melrefen server: one client connection, answering each message code as
// MelrefenTcpClient and MelrefenStream expect.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using SelviVio;

namespace MelrefenServer
{
    /// <summary>
    /// Kjør reads message codes until a zero code, an IOException or a handler returning false,
    /// answers unknown codes with ERROR, and closes the client in every case. The static Meldinger
    /// table is shared by all connections. Objektkall serves READ, COMMIT and server commands.
    /// LastNed answers a missing document with ERROR_READFILE. LastOpp stores an upload only when
    /// data arrives and sends no reply after it.
    /// </summary>
    public class Tilkobling
    {
        /// <summary>
        /// Svar per meldingskode. Et svar som gir false lukker tilkoblingen. Nye koder legges til her.
        /// </summary>
        public static readonly Dictionary<int, Func<Tilkobling, bool>> Meldinger = new Dictionary<int, Func<Tilkobling, bool>>
        {
            { StreamMessage.GET_SERVERVERSION, t => { t.Strøm.SendString(t.Server.Versjon); return true; } },
            { StreamMessage.PING, t => { t.Strøm.SendMessage(StreamMessage.OK); return true; } },
            { StreamMessage.DISCONNECT, t => false },
            { StreamMessage.IS_BACKED_UP_TO_MELREFEN, t => { t.Strøm.SendMessage(StreamMessage.NO); return true; } },
            { StreamMessage.READ, t => t.Objektkall(o => t.Server.Lesing.Les((ReadCommandCollection)o)) },
            { StreamMessage.COMMIT, t => t.Objektkall(o => t.Server.Lager.Commit((Transaction)o)) },
            { StreamMessage.EXECUTE_SERVERCOMMAND, t => t.Objektkall(o => t.Server.Utfør((ServerCommand)o)) },
            { StreamMessage.DOWNLOAD_DOCUMENT, t => t.LastNed() },
            { StreamMessage.UPLOAD_DOCUMENT, t => t.LastOpp() },
            { StreamMessage.GET_FIRMANAVN, Admin.FirmaNavn },
            { StreamMessage.KILL_USER, Admin.DrepBruker },
            { StreamMessage.CREATE_KOPIDB, Admin.NyKopiDb },
            { StreamMessage.GET_KOPIDB, Admin.HentKopiDb },
            { StreamMessage.INSTALL_KOPIDB, Admin.InstallerKopiDb },
            { StreamMessage.REMOVEDB_SILENT, Admin.FjernKopiDb },
        };

        private readonly TcpClient _klient;

        public Tilkobling(Server server, TcpClient klient)
        {
            Server = server;
            _klient = klient;
            Strøm = new MelrefenStream(klient.GetStream());
        }

        public Server Server { get; private set; }
        public MelrefenStream Strøm { get; private set; }

        public void Kjør()
        {
            try
            {
                while (true)
                {
                    int melding = Strøm.GetMessage();
                    if (melding == 0)
                        break;
                    Func<Tilkobling, bool> svar;
                    if (!Meldinger.TryGetValue(melding, out svar))
                        Strøm.SendMessage(StreamMessage.ERROR);
                    else if (!svar(this))
                        break;
                }
            }
            catch (IOException) { }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            finally
            {
                _klient.Close();
            }
        }

        /// <summary>
        /// OK, objektet inn, OK (mottatt), OK (utført) og svaret ut. Feiler utførelsen sendes ERROR i
        /// stedet for det siste OK, og klienten får null.
        /// </summary>
        public bool Objektkall(Func<object, object> utfør)
        {
            Strøm.SendMessage(StreamMessage.OK);
            object forespørsel = Strøm.GetObject();
            Strøm.SendMessage(StreamMessage.OK);
            object svar;
            try
            {
                svar = utfør(forespørsel);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                Strøm.SendMessage(StreamMessage.ERROR);
                return true;
            }
            Strøm.SendMessage(StreamMessage.OK);
            Strøm.SendObject(svar);
            return true;
        }

        private bool LastNed()
        {
            Strøm.SendMessage(StreamMessage.OK);
            byte[] data = Server.Lager.HentDokument(Strøm.GetInt32());
            if (data == null)
            {
                Strøm.SendMessage(StreamMessage.ERROR_READFILE);
                return true;
            }
            Strøm.SendMessage(StreamMessage.OK);
            Strøm.SendFile(data);
            return true;
        }

        private bool LastOpp()
        {
            Strøm.SendMessage(StreamMessage.OK);
            int dokumentId = Strøm.GetInt32();
            Strøm.SendMessage(StreamMessage.OK);
            byte[] data = Strøm.GetFile();
            if (data != null)
                Server.Lager.LagreDokument(dokumentId, data);
            return true;
        }
    }
}
