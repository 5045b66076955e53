/*
 * Models an item keyed by item number plus subject-area id, with price lists, campaign prices,
 * custom fields and stock status attached. VareId pairs the two key parts with TypeId.Vare, and
 * Vare.GetId rebuilds the key from the current properties. Stock entries arrive through
 * ConnectObject when the connect parameter is ConnectLagerstatus. VareReadParams and
 * VareBeskrivelseFilter carry read options and search terms for items.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public struct VareId
    {
        public readonly string Varenr;
        public readonly int FagområdeId;

        /// <summary>
        /// Both parts make up the key, so the same item number under two subject areas gives two
        /// different id values.
        /// </summary>
        public VareId(string Varenr, int FagområdeId)
        {
            this.Varenr = Varenr;
            this.FagområdeId = FagområdeId;
        }

        public static MelrefenObjectId<VareId> Create(string Varenr, int FagområdeId)
        {
            return new MelrefenObjectId<VareId>(TypeId.Vare, new VareId(Varenr, FagområdeId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref VareId IdValues)
        {
            return MelrefenObjectId<VareId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// Melrefen Vareregister
    /// 
    /// </summary>
    [Serializable]
    public class Vare : MelrefenObject
    {

        #region Felt ids for Vare

        /// <summary>
        /// Null until ConnectObject adds the first stock entry or the LagerInfo setter assigns a
        /// list.
        /// </summary>
        private List<LagerStatus> _lagerInfo;

        #endregion

        /// <summary>
        /// Returnerer typen på objektet
        /// </summary>
        public override TypeId Type
        {
            get { return TypeId.Vare; }
        }

        /// <summary>
        /// Returnerer objektets nøkkel.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return VareId.Create(this.Varenr, this.FagområdeId);
        }

        #region Extra read param helpers

        /// <summary>
        /// Antall egendefinerte felt i objektet
        /// </summary>
        public const int AntallEgendefinerteFelt = 6;

        /// <summary>
        /// The connect parameter that ConnectObject treats as a stock-status entry; ConnectObject
        /// ignores any other value.
        /// </summary>
        public const int ConnectLagerstatus = 1;

        #endregion

        #region Connected lists

        /// <summary>
        /// Listen over egendefinerte felt på denne varen
        /// </summary>
        public List<EgendefinertFelt> EgendefinerteFelt = new List<EgendefinertFelt>();

        #endregion

        /// <summary>
        /// Konstruktør
        /// </summary>
        public Vare()
            : base()
        {
            // Both constructors run _init, so Pris and Kampanjer start as empty lists while
            // LagerInfo stays null.
            this._init();
        }

        /// <summary>
        /// Konstruktør
        /// </summary>
        /// <param name="DatabaseTag">Legger på en databasetagg i Id'en til objektet</param>
        public Vare(string DatabaseTag)
            : base(DatabaseTag)
        {
            this._init();
        }

        /// <summary>
        /// Initialiser interne lister
        /// </summary>
        private void _init()
        {
            this.Pris = new List<VarePris>();
            this.Kampanjer = new List<KampanjePris>();
        }
        
        #region Properties
        public int FagområdeId { get; set; }
        public string Varenr { get; set; }
        public string Varenr2 { get; set; }
        public string Varenr3 { get; set; }
        public string Ean { get; set; }
        public bool MestBrukt { get; set; }
        public string Beskrivelse { get; set; }
        public string Varegruppe { get; set; }
        public string RabattGruppe { get; set; }
        public DateTime TimeStamp { get; set; }
        public VarePrisEnhet PrisEnhet { get; set; }
        public string Enhet { get; set; }
        public decimal PakningsAntall { get; set; }
        /// <summary>
        /// Backed by the same field that ConnectObject appends to, so a list assigned here also
        /// receives stock entries connected later.
        /// </summary>
        public List<LagerStatus> LagerInfo { get { return _lagerInfo; } set { _lagerInfo = value; } }
        public List<VarePris> Pris { get; set; }
        public List<KampanjePris> Kampanjer { get; set; }
        #endregion



        /// <summary>
        /// Scans Pris in order and returns the first entry with that id, or null when none matches.
        /// It relies on Pris being non-null, as both constructors leave it.
        /// </summary>
        public VarePris GetPris(int PrisId)
        {
            foreach (VarePris p in Pris)
            {
                if (p.PrisId == PrisId) return p;
            }
            return null;
        }






        #region Melrefen overrides

        /// <summary>
        /// Erklær enkeltfeltene som egendefinerte
        /// </summary>
        /// <param name="index">0: Egendef1 \n 1: Egendef2 \n 2: Egendef3 \n 3: Egendef4 \n 4: Egendef5 \n 5: Egendef6 </param>
        /// <returns>Den relevante FeltID eller Unspesified</returns>
        public static FeltId EgendefinertFeltId(int index)
        {
            // Maps indexes 0 to 5 onto the six custom field ids, matching AntallEgendefinerteFelt.
            // Any other index, negative ones included, gives Unspesified, so a loop from 0 to
            // AntallEgendefinerteFelt minus one covers them all.
            switch (index)
            {
                case 0: return FeltId.Vare__Egendef1;
                case 1: return FeltId.Vare__Egendef2;
                case 2: return FeltId.Vare__Egendef3;
                case 3: return FeltId.Vare__Egendef4;
                case 4: return FeltId.Vare__Egendef5;
                case 5: return FeltId.Vare__Egendef6;
                default: return FeltId.Unspesified;
            }
        }

        /// <summary>
        /// Få tak i data fra objektet
        /// </summary>
        /// <param name="feltid">Feltet som skal leses</param>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                // Innleste felt
                case FeltId.Vare__FagområdeId: return this.FagområdeId;
                // The item number is returned under the bare FeltId.Vare id rather than under a
                // field id of its own.
                case FeltId.Vare: return this.Varenr;
                case FeltId.Vare__Varenr2: return this.Varenr2;
                case FeltId.Vare__Varenr3: return this.Varenr3;
                case FeltId.Vare__Enhet: return this.Enhet;
                case FeltId.Vare__Beskrivelse: return this.Beskrivelse;
                case FeltId.Vare__MestBrukt: return this.MestBrukt;

                // Fields not listed here, such as prices, stock, Ean or the custom fields, return
                // null.
                default: return null;
            }
        }

        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            switch (connectParm)
            {
                case ConnectLagerstatus:
                    // The list is created on the first stock entry. An object that is not a
                    // LagerStatus is still appended, as null, because of the as-cast.
                    if (this._lagerInfo == null) this._lagerInfo = new List<LagerStatus>();
                    this._lagerInfo.Add(obj as LagerStatus);
                    break;


            }
        }


        #endregion
    }

    /// <summary>
    /// Passed as the ExtraReadParams of a read, for example through the Read or ReadOneObject
    /// helpers that accept one.
    /// </summary>
    [Serializable]
    public class VareReadParams : ExtraReadParams
    {
        /// <summary>
        /// Sulager og tar med pris informasjon om alle lagere for varene
        /// </summary>
        public bool LesLagerInfo { get; set; }
    }

    /// <summary>
    /// Håndteringsklasse for å formulere beskrivelsefiltre
    /// </summary>
    [Serializable]
    public class VareBeskrivelseFilter : SpecialFilter
    {
        public string Beskrivelse { get; set; }
        public int Fagområde { get; set; }
        public bool Mestbrukt { get; set; }

        /// <summary>
        /// Stores the three search terms exactly as given; null or empty text is not checked here.
        /// </summary>
        public VareBeskrivelseFilter(string _Beskrivelse, int _Fagområde, bool _Mestbrukt)
        {
            Beskrivelse = _Beskrivelse;
            Fagområde = _Fagområde;
            Mestbrukt = _Mestbrukt;
        }
    }

}
