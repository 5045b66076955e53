// Stand-in for the Melrefen server: accepts the connections and runs the server commands.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SelviVio;

namespace MelrefenServer
{
    /// <summary>
    /// Each accepted client runs on its own background thread against the one shared Lager and
    /// Lesing; Utfør answers three command codes and reports any other as failed.
    /// </summary>
    public class Server
    {
        private readonly TcpListener _lytter;

        public Server(IPAddress adresse, int port, Lager lager, string versjon)
        {
            _lytter = new TcpListener(adresse, port);
            Lager = lager;
            Lesing = new Lesing(lager);
            Versjon = versjon;
        }

        public Lager Lager { get; private set; }
        public Lesing Lesing { get; private set; }

        /// <summary>
        /// Versjonen som sendes på GET_SERVERVERSION.
        /// </summary>
        public string Versjon { get; private set; }

        public void Start()
        {
            _lytter.Start();
        }

        /// <summary>
        /// Tar imot tilkoblinger til prosessen stoppes; hver tilkobling får sin egen tråd.
        /// </summary>
        public void Kjør()
        {
            while (true)
            {
                TcpClient klient = _lytter.AcceptTcpClient();
                var tråd = new Thread(() => new Tilkobling(this, klient).Kjør());
                tråd.IsBackground = true;
                tråd.Start();
            }
        }

        public ServerCommandResponse Utfør(ServerCommand kommando)
        {
            switch (kommando.commandCode)
            {
                case ServerCommandCode.HentServerKlokke:
                    return new ServerTimeCommandResponse(true) { ServerTime = DateTime.Now };
                case ServerCommandCode.HentFtpBestillingLøpenummer:
                    var hent = kommando as HentFtpBestillingLøpenummerCommand;
                    int leverandør = hent == null ? 0 : hent.leverandørNummer;
                    return new HentFtpBestillingLøpenummerResponse(Lager.NesteNummer("FtpBestilling" + leverandør));
                case ServerCommandCode.TestCommand:
                    return new ServerCommandResponse(true);
                default:
                    return new ServerCommandResponse(false, "Serveren utfører ikke kommandoen " + kommando.commandCode);
            }
        }
    }
}
