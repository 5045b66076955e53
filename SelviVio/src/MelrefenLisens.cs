/*
 * Models a license as a MelrefenObject keyed by license number, holding user counts, dates, a
 * product level and a set of licensed modules. Modules live in a dictionary keyed by module id and
 * are exposed sorted by id. MelrefenLisensModul takes standard names from ModulInfo and requires a
 * name for any other module. KonverterTil steps the product level upward. At each level that has a
 * LisensDefinisjon, Konverter adds modules reachable by upgrade and drops standard modules that
 * level does not define.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviVio
{
    [Serializable]
    public class MelrefenLisensReadParams : ExtraReadParams
    {
        public bool LesKunde { get; set; }
        public bool LesLisensFil { get; set; }
    }

    [Serializable]
    public class MelrefenLisensModul
    {
        public readonly int modulId;
        public readonly String modulNavn;
        public readonly bool erStdModul;
        public readonly String modulKey;

        /// <summary>
        /// A standard module always takes its name from ModulInfo and ignores modulNavn. Any other
        /// module must be given a name or the constructor throws. A null key becomes an empty
        /// string.
        /// </summary>
        public MelrefenLisensModul(int modulId, String modulNavn = null, String modulKey = null)
        {
            this.modulId = modulId;

            erStdModul = ModulInfo.ErStdModul(modulId);
            if (erStdModul)
            {
                this.modulNavn = ModulInfo.StdModulNavn(modulId);
            }
            else
            {
                if (modulNavn == null)
                {
                    throw new InvalidOperationException("MelrefenLisensModul: tilleggsmoduler MÅ ha et navn!");
                }
                this.modulNavn = modulNavn;
            }

            this.modulKey = modulKey ?? String.Empty;
        }
    }

    [Serializable]
    public struct MelrefenLisensId
    {
        public readonly int LisensNummer;

        public MelrefenLisensId(int LisensNummer)
        {
            this.LisensNummer = LisensNummer;
        }

        public static MelrefenObjectId<MelrefenLisensId> Create(int LisensNummer)
        {
            return new MelrefenObjectId<MelrefenLisensId>(TypeId.Lisens, new MelrefenLisensId(LisensNummer));
        }

        /// <summary>
        /// Builds the id with license number 0.
        /// </summary>
        public static MelrefenObjectId<MelrefenLisensId> SystemLisens()
        {
            return MelrefenLisensId.Create(0);
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref MelrefenLisensId IdValues)
        {
            return MelrefenObjectId<MelrefenLisensId>.TryGetValues(Id, ref IdValues);
        }
    }



    [Serializable]
    public class MelrefenLisens : MelrefenObject
    {
        /// <summary>
        /// Holds one entry per module id; AddModul keeps the first entry for an id.
        /// </summary>
        Dictionary<int, MelrefenLisensModul> _moduler = new Dictionary<int, MelrefenLisensModul>();

        public MelrefenLisens() : base() { }
        public MelrefenLisens(String DatabaseTag) : base(DatabaseTag) { }

        /// <summary>
        /// Sorted by modulId each time it is enumerated. The sequence is lazy, so it reflects the
        /// dictionary as it stands when iterated.
        /// </summary>
        public IEnumerable<MelrefenLisensModul> moduler
        {
            get
            {
                return _moduler.Values.OrderBy((MelrefenLisensModul modul) => { return modul.modulId; });
            }
        }

        /// <summary>
        /// A repeated id is ignored, so the existing module keeps its name and key. A non-standard
        /// id with no name throws from the module constructor before anything is added.
        /// </summary>
        public void AddModul(int modulId, String modulNavn = null, String modulKey = null)
        {
            if (!_moduler.ContainsKey(modulId))
            {
                MelrefenLisensModul mod = new MelrefenLisensModul(modulId, modulNavn, modulKey);
                _moduler.Add(modulId, mod);
            }
        }

        public void ClearModuler()
        {
            _moduler.Clear();
        }

        public Boolean HarModul(int modulId)
        {
            return _moduler.ContainsKey(modulId);
        }

        public override TypeId Type { get { return TypeId.Lisens; } }

        public override MelrefenObjectId GetId()
        {
            return MelrefenLisensId.Create(LisensNummer);
        }

        public Int32 LisensNummer { get; set; }
        public MelrefenLisensProdukt Produkt { get; set; }
        public Int32 AntBrukere { get; set; }
        public Int32 AntHHBrukere { get; set; }
        public Int32 AntKassepunkt { get; set; }
        public DateTime LisensDato { get; set; }
        public Int32 AntCUTimeregBrukere { get; set; }
        public Int32 AntCUDokBrukere { get; set; }
        public Int32 AntCUMatrregBrukere { get; set; }
        public DateTime CULisensDato { get; set; }
        public RdmVersjon RdmVersjon { get; set; }
        public MelrefenTimeStamp SistHentet { get; set; }
        public String LisensFil { get; set; }
        /// <summary>
        /// Example: from product 3 to version 17, the inner loop raises Produkt to 14 and the
        /// following step to 15; Konverter then runs for 15, 16 and 17 in turn. Levels between 3
        /// and 14 are skipped without conversion, and any level where LisensDefinisjon.Create
        /// returns null is passed over.
        /// </summary>
        public void KonverterTil(MelrefenLisensProdukt version)
        {
            while (version > this.Produkt)
            {
                while ((Int32)this.Produkt + 1 < 15)
                {
                    this.Produkt = this.Produkt + 1;
                }
                this.Produkt = this.Produkt + 1;
                var lisensDef = LisensDefinisjon.Create(this.Produkt);
                if (lisensDef != null)
                {
                    Konverter(lisensDef);
                }
            }
            // A lower target is set directly with no conversion. This also resets an overshoot:
            // from 5 toward 10, the loop lands on 15 after running Konverter for 15, and this line
            // sets Produkt back to 10.
            if (version < this.Produkt)
            {
                this.Produkt = version;
            }
        }

        /// <summary>
        /// Works in two passes. First it adds each module the target defines but this license
        /// lacks, provided the license already holds one of that module's upgrade sources. Then it
        /// removes standard modules the target does not define. Non-standard modules are never
        /// removed here.
        /// </summary>
        private void Konverter(LisensDefinisjon tilDef)
        {
            foreach (var gruppe in tilDef.GetModulGrupper())
            {
                foreach (var mod in gruppe.GetModulDefinisjoner())
                {
                    if (!this.HarModul(mod.Xm))
                    {
                        foreach (var upgrXm in mod.GetUpgradeXmListe())
                        {
                            if (this.HarModul(upgrXm))
                            {
                                // Added with no name or key, so this succeeds only when ModulInfo
                                // treats mod.Xm as standard; otherwise the module constructor
                                // throws.
                                this.AddModul(mod.Xm);
                                break;
                            }
                        }
                    }
                }
            }
            // moduler is ordered with OrderBy, which buffers every module before returning the
            // first. RemoveModul inside this loop therefore does not disturb the enumeration.
            foreach (var mod in this.moduler)
            {
                if (ModulInfo.ErStdModul(mod.modulId))
                {
                    if (!tilDef.HasModulDefinisjon(mod.modulId))
                    {
                        this.RemoveModul(mod.modulId);
                    }
                }
            }
        }

        /// <summary>
        /// FeltId.Lisens returns the license number; any field id not listed returns null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.Lisens:
                    return this.LisensNummer;
                case FeltId.Lisens__Produkt:
                    return this.Produkt;
                case FeltId.Lisens__AntBrukere:
                    return this.AntBrukere;
                case FeltId.Lisens__AntHHBrukere:
                    return this.AntHHBrukere;
                case FeltId.Lisens__AntKassepunkt:
                    return this.AntKassepunkt;
                case FeltId.Lisens__LisensDato:
                    return this.LisensDato;
                case FeltId.Lisens__AntCUTimeregBrukere:
                    return this.AntCUTimeregBrukere;
                case FeltId.Lisens__AntCUDokBrukere:
                    return this.AntCUDokBrukere;
                case FeltId.Lisens__AntCuMatrregBrukere:
                    return this.AntCUMatrregBrukere;
                case FeltId.Lisens__CULisensDato:
                    return this.CULisensDato;
                default:
                    return null;
            }
        }

        public const Int32 ConnectKunde = 1;
        
        /// <summary>
        /// Set independently of kunde; ConnectKunde does not update it.
        /// </summary>
        public Int32 KundeNummer { get; set; }
        public Kunde kunde { get; set; }
        
        /// <summary>
        /// A wrong-type object sets kunde to null through as; other parameters are ignored.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectKunde:
                    this.kunde = obj as Kunde;
                    break;
            }
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        public void RemoveModul(int modulId)
        {
            _moduler.Remove(modulId);
        }
    }
}
