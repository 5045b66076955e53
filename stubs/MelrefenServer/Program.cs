// Stand-in for the Melrefen server, the application server that SelviVio's MelrefenTcpClient talks to.
// Start: mono MelrefenServer.exe ADRESSE PORT DATAMAPPE [VERSJON]
// It listens on the given address and port, keeps SelviVio's objects and the documents in the data
// folder, and reports the version of the SelviVio assembly it loads unless VERSJON is given.
using System;
using System.Net;
using SelviVio;

namespace MelrefenServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Bruk: MelrefenServer.exe ADRESSE PORT DATAMAPPE [VERSJON]");
                return 1;
            }

            IPAddress adresse;
            if (!IPAddress.TryParse(args[0], out adresse))
                adresse = Dns.GetHostAddresses(args[0])[0];
            string versjon = args.Length > 3 ? args[3] : MelrefenServerVersion.GetVersjonString();

            var lager = new Lager(args[2]);
            Feltkart.Lager = lager;
            Verdikilde.Feltoppslag.Add(Feltkart.Verdi);
            var server = new Server(adresse, int.Parse(args[1]), lager, versjon);
            server.Start();
            Console.WriteLine("MelrefenServer {0} lytter på {1}:{2}, data i {3}", versjon, adresse, args[1], args[2]);
            server.Kjør();
            return 0;
        }
    }
}
