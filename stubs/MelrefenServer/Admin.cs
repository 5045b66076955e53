// Stand-in for the Melrefen server: the admin commands of Melrefen.CustomForms' MelrefenServerClient. A copy database
// is a copy of the data folder's objects and documents, kept in the data folder under kopidb/NAME;
// fetched and installed as a zip file. A user's session is the copy database the user logs in with.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SelviVio;

namespace MelrefenServer
{
    public static class Admin
    {
        private static string KopiDbMappe(Tilkobling t, string navn)
        {
            return navn != null ? Path.Combine(t.Server.Lager.Mappe, "kopidb", navn) : null;
        }

        /// <summary>
        /// Firmanavnet fra serverens SystemInfo, eller tom tekst.
        /// </summary>
        public static bool FirmaNavn(Tilkobling t)
        {
            var info = t.Server.Lager.Objekter(TypeId.SystemInfo).OfType<SystemInfo>().FirstOrDefault();
            t.Strøm.SendString(info != null && info.firmanavn != null ? info.firmanavn : "");
            return true;
        }

        /// <summary>
        /// OK (send brukernavn), brukernavnet inn; OK når brukeren har en økt (en kopidatabase), ellers ERROR.
        /// </summary>
        public static bool DrepBruker(Tilkobling t)
        {
            t.Strøm.SendMessage(StreamMessage.OK);
            string mappe = KopiDbMappe(t, t.Strøm.GetString());
            t.Strøm.SendMessage(mappe != null && Directory.Exists(mappe) ? StreamMessage.OK : StreamMessage.ERROR);
            return true;
        }

        /// <summary>
        /// Kopierer dataene til en ny kopidatabase; OK og navnet ut.
        /// </summary>
        public static bool NyKopiDb(Tilkobling t)
        {
            string navn = "kopi" + t.Server.Lager.NesteNummer("KopiDb");
            string mappe = KopiDbMappe(t, navn);
            Directory.CreateDirectory(Path.Combine(mappe, "dokumenter"));
            string data = t.Server.Lager.Mappe;
            if (File.Exists(Path.Combine(data, "objekter.bin")))
                File.Copy(Path.Combine(data, "objekter.bin"), Path.Combine(mappe, "objekter.bin"));
            foreach (string dokument in Directory.GetFiles(Path.Combine(data, "dokumenter")))
                File.Copy(dokument, Path.Combine(mappe, "dokumenter", Path.GetFileName(dokument)));
            t.Strøm.SendMessage(StreamMessage.OK);
            t.Strøm.SendString(navn);
            return true;
        }

        /// <summary>
        /// OK, navnet inn; OK og kopidatabasen som zip-fil ut, eller ERROR_INVALID_DBNAVN.
        /// </summary>
        public static bool HentKopiDb(Tilkobling t)
        {
            t.Strøm.SendMessage(StreamMessage.OK);
            string mappe = KopiDbMappe(t, t.Strøm.GetString());
            if (mappe == null || !Directory.Exists(mappe))
            {
                t.Strøm.SendMessage(StreamMessage.ERROR_INVALID_DBNAVN);
                return true;
            }
            string zip = Path.GetTempFileName();
            File.Delete(zip);
            ZipFile.CreateFromDirectory(mappe, zip);
            byte[] data = File.ReadAllBytes(zip);
            File.Delete(zip);
            t.Strøm.SendMessage(StreamMessage.OK);
            t.Strøm.SendFile(data);
            return true;
        }

        /// <summary>
        /// OK, zip-fila inn (bekreftes), pakkes ut som en ny kopidatabase; OK og navnet ut, eller
        /// ERROR_READFILE når fila ikke kom fram og ERROR_UNZIP når den ikke kan pakkes ut.
        /// </summary>
        public static bool InstallerKopiDb(Tilkobling t)
        {
            t.Strøm.SendMessage(StreamMessage.OK);
            byte[] data = t.Strøm.GetFile();
            if (data == null)
            {
                t.Strøm.SendMessage(StreamMessage.ERROR_READFILE);
                return true;
            }
            string navn = "kopi" + t.Server.Lager.NesteNummer("KopiDb");
            string mappe = KopiDbMappe(t, navn);
            try
            {
                using (var arkiv = new ZipArchive(new MemoryStream(data)))
                    arkiv.ExtractToDirectory(mappe);
            }
            catch (InvalidDataException)
            {
                if (Directory.Exists(mappe))
                    Directory.Delete(mappe, true);
                t.Strøm.SendMessage(StreamMessage.ERROR_UNZIP);
                return true;
            }
            t.Strøm.SendMessage(StreamMessage.OK);
            t.Strøm.SendString(navn);
            return true;
        }

        /// <summary>
        /// OK, navnet inn; sletter kopidatabasen om den finnes. Intet svar.
        /// </summary>
        public static bool FjernKopiDb(Tilkobling t)
        {
            t.Strøm.SendMessage(StreamMessage.OK);
            string mappe = KopiDbMappe(t, t.Strøm.GetString());
            if (mappe != null && Directory.Exists(mappe))
                Directory.Delete(mappe, true);
            return true;
        }
    }
}
