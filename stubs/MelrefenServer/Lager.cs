// Stand-in for the Melrefen server: its database. SelviVio's objects, the counters and the documents
// live in the data folder and are read back when the server starts again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelviVio;

namespace MelrefenServer
{
    public class Lager
    {
        [Serializable]
        private class Innhold
        {
            public List<MelrefenObject> Objekter = new List<MelrefenObject>();
            public Dictionary<string, int> Tellere = new Dictionary<string, int>();
            public Dictionary<MelrefenObjectId, MelrefenObjectId> Foreldre = new Dictionary<MelrefenObjectId, MelrefenObjectId>();
        }

        private readonly string _mappe;
        private readonly object _lås = new object();
        private Innhold _innhold;

        public Lager(string mappe)
        {
            _mappe = mappe;
            Directory.CreateDirectory(Path.Combine(mappe, "dokumenter"));
            _innhold = File.Exists(Fil)
                ? (Innhold)MelrefenStream.DeserializeObject(File.ReadAllBytes(Fil))
                : new Innhold();
        }

        public string Mappe { get { return _mappe; } }

        private string Fil { get { return Path.Combine(_mappe, "objekter.bin"); } }

        private void Skriv()
        {
            string ny = Fil + ".ny";
            File.WriteAllBytes(ny, MelrefenStream.SerializeObject(_innhold));
            if (File.Exists(Fil))
                File.Delete(Fil);
            File.Move(ny, Fil);
        }

        /// <summary>
        /// Neste verdi av en teller (løpenummer), lagret straks.
        /// </summary>
        public int NesteNummer(string teller)
        {
            lock (_lås)
            {
                int nummer = Tell(teller);
                Skriv();
                return nummer;
            }
        }

        /// <summary>
        /// Neste verdi av en teller (nøkler, tagger); lagres med transaksjonen.
        /// </summary>
        private int Tell(string teller)
        {
            int nummer;
            _innhold.Tellere.TryGetValue(teller, out nummer);
            _innhold.Tellere[teller] = ++nummer;
            return nummer;
        }

        /// <summary>
        /// De lagrede objektene av typen. Et objekt hører også til typen som har klassens navn
        /// (TimebankTimereg sier selv OrdreTimereg).
        /// </summary>
        public List<MelrefenObject> Objekter(TypeId type)
        {
            lock (_lås)
            {
                return _innhold.Objekter.Where(o => ErAvType(o, type)).ToList();
            }
        }

        /// <summary>
        /// Eieren øverst i treet objektet ble lagret under (for dokumenter: ordren, kunden …), eller null.
        /// </summary>
        public MelrefenObjectId Eier(MelrefenObjectId id)
        {
            lock (_lås)
            {
                MelrefenObjectId forelder = null;
                while (id != null && _innhold.Foreldre.TryGetValue(id, out id))
                    forelder = id;
                return forelder;
            }
        }

        private static bool ErAvType(MelrefenObject obj, TypeId type)
        {
            TypeId klasse;
            return obj.Type == type || (Enum.TryParse(obj.GetType().Name, out klasse) && klasse == type);
        }

        private static MelrefenObjectId IdTil(MelrefenObject obj)
        {
            try
            {
                return obj.GetId();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private int Finn(MelrefenObjectId id)
        {
            return id == null ? -1 : _innhold.Objekter.FindIndex(o => IdTil(o) == id);
        }

        public TransactionResult Commit(Transaction transaksjon)
        {
            var resultat = new TransactionResult();
            lock (_lås)
            {
                var før = new List<MelrefenObject>(_innhold.Objekter);
                foreach (TransactionCommand kommando in transaksjon)
                {
                    TransactionCommandResult svar;
                    try
                    {
                        svar = kommando is SaveCommand ? Lagre((SaveCommand)kommando) : Slett((DeleteCommand)kommando);
                    }
                    catch (Exception e)
                    {
                        svar = TransactionCommandResult.Error(kommando, e.Message);
                    }
                    if (!svar.Completed && resultat.ErrorMessage == null)
                        resultat.ErrorMessage = svar.Message;
                    resultat.AddResult(svar);
                }
                resultat.Committed = resultat.ErrorMessage == null;
                if (resultat.Committed)
                    Skriv();
                else
                    _innhold.Objekter = før;
            }
            return resultat;
        }

        private TransactionCommandResult Lagre(SaveCommand kommando)
        {
            MelrefenObject obj = kommando.Obj;
            MelrefenObjectId id = GiNøkkel(obj);
            if (string.IsNullOrEmpty(obj.DatabaseTag))
                typeof(MelrefenObject).GetField("DatabaseTag").SetValue(obj, id == null ? obj.Type + "_" + Tell(obj.Type.ToString()) : Nøkkeltekst(id));

            if (kommando.ConnectParams != null && id != null)
                _innhold.Foreldre[id] = kommando.ConnectParams.Parent;

            int plass = Finn(id);
            if (plass >= 0)
                _innhold.Objekter[plass] = obj;
            else
                _innhold.Objekter.Add(obj);

            TransactionCommandResult svar = TransactionCommandResult.Success(kommando, id);
            var bestilling = obj as Bestilling;
            var parametre = kommando.SaveParams as BestillingSaveParams;
            if (bestilling != null && bestilling.Spesifikasjon != null && parametre != null && parametre.spesSaveParams != null)
            {
                svar.spesResult = new SpesSaveResult();
                bestilling.Spesifikasjon.ForEach(post =>
                {
                    int saveTag = parametre.spesSaveParams.GetSaveTag(post);
                    if (saveTag != 0 && string.IsNullOrEmpty(post.DatabaseTag))
                    {
                        post.SetDatabaseTag("spespost_" + Tell("SpesPost"));
                        svar.spesResult.AddDatabaseTag(saveTag, post.DatabaseTag);
                    }
                });
            }
            return svar;
        }

        private TransactionCommandResult Slett(DeleteCommand kommando)
        {
            if (_innhold.Objekter.RemoveAll(o => IdTil(o) == kommando.Id) == 0)
                return TransactionCommandResult.Error(kommando, "Objektet finnes ikke");
            return TransactionCommandResult.Success(kommando, kommando.Id);
        }

        #region Nøkler
        private static bool ErNøkkeltype(Type type)
        {
            return type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(string) || type == typeof(Guid);
        }

        private static bool ErTom(object verdi)
        {
            return verdi == null || verdi.Equals(0) || verdi.Equals((short)0) || verdi.Equals(0L) || verdi.Equals("") || verdi.Equals(Guid.Empty);
        }

        private static object IdVerdier(MelrefenObjectId id)
        {
            FieldInfo verdier = id == null ? null : id.GetType().GetField("Values");
            return verdier == null ? null : verdier.GetValue(id);
        }

        private static string Nøkkeltekst(MelrefenObjectId id)
        {
            object verdier = IdVerdier(id);
            if (verdier == null)
                return id.Type.ToString();
            return string.Join(";", verdier.GetType().GetFields().Where(f => ErNøkkeltype(f.FieldType)).Select(f => f.GetValue(verdier)));
        }

        /// <summary>
        /// Et nytt objekt har ett tomt nøkkelfelt i id-en: 0, tom tekst eller tom Guid (i en
        /// sammensatt id bare tekst eller Guid, der 0 kan være en gyldig del). Feltet i objektet som
        /// id-en lages fra finnes ved å prøve objektets tomme felt av samme type, de med samme navn først.
        /// </summary>
        private MelrefenObjectId GiNøkkel(MelrefenObject obj)
        {
            MelrefenObjectId id = IdTil(obj);
            object verdier = IdVerdier(id);
            if (verdier == null)
                return id;

            List<FieldInfo> nøkkelfelt = verdier.GetType().GetFields().Where(f => ErNøkkeltype(f.FieldType)).ToList();
            List<FieldInfo> tomme = nøkkelfelt.Where(f => ErTom(f.GetValue(verdier))).ToList();
            if (tomme.Count != 1)
                return id;
            FieldInfo idFelt = tomme[0];
            if (nøkkelfelt.Count > 1 && idFelt.FieldType != typeof(string) && idFelt.FieldType != typeof(Guid))
                return id;

            var objektfelt = new List<FieldInfo>();
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
                objektfelt.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            object ny = NyVerdi(obj.Type, idFelt);
            foreach (FieldInfo felt in objektfelt.Where(f => f.FieldType == idFelt.FieldType && ErTom(f.GetValue(obj)))
                .OrderBy(f => f.Name.IndexOf(idFelt.Name, StringComparison.OrdinalIgnoreCase) >= 0 ? 0 : 1))
            {
                object tom = felt.GetValue(obj);
                felt.SetValue(obj, ny);
                if (ny.Equals(idFelt.GetValue(IdVerdier(IdTil(obj)))))
                {
                    while (Finn(IdTil(obj)) >= 0)
                        felt.SetValue(obj, NyVerdi(obj.Type, idFelt));
                    return IdTil(obj);
                }
                felt.SetValue(obj, tom);
            }
            return id;
        }

        private object NyVerdi(TypeId type, FieldInfo idFelt)
        {
            if (idFelt.FieldType == typeof(Guid))
                return Guid.NewGuid();
            if (idFelt.FieldType == typeof(string) && idFelt.Name.IndexOf("Guid", StringComparison.OrdinalIgnoreCase) >= 0)
                return Guid.NewGuid().ToString();
            int nummer = Tell(type.ToString());
            if (idFelt.FieldType == typeof(short))
                return (short)nummer;
            if (idFelt.FieldType == typeof(long))
                return (long)nummer;
            if (idFelt.FieldType == typeof(string))
                return nummer.ToString();
            return nummer;
        }
        #endregion

        #region Dokumenter
        private string Dokumentfil(int dokumentId)
        {
            return Path.Combine(_mappe, "dokumenter", dokumentId + ".dat");
        }

        /// <summary>
        /// Innholdet i dokumentet, eller null når det ikke er lastet opp.
        /// </summary>
        public byte[] HentDokument(int dokumentId)
        {
            lock (_lås)
            {
                string fil = Dokumentfil(dokumentId);
                return File.Exists(fil) ? File.ReadAllBytes(fil) : null;
            }
        }

        public void LagreDokument(int dokumentId, byte[] data)
        {
            lock (_lås)
            {
                File.WriteAllBytes(Dokumentfil(dokumentId), data);
            }
        }
        #endregion
    }
}
