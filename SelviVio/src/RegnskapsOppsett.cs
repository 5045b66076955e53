using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviVio
{
    /// <summary>
    /// Identifier for the ObjectId of a TypeId.RegnskapsOppsett ojbect.
    /// </summary>
    [Serializable]
    public struct RegnskapsOppsettId
    {
        public readonly int År;
        public RegnskapsOppsettId(int År)
        {
            // The year alone is the key, which gives the one-object-per-year rule stated below.
            this.År = År;
        }

        public static MelrefenObjectId<RegnskapsOppsettId> Create(int År)
        {
            return new MelrefenObjectId<RegnskapsOppsettId>(TypeId.RegnskapsOppsett, new RegnskapsOppsettId(År));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref RegnskapsOppsettId IdValues)
        {
            return MelrefenObjectId<RegnskapsOppsettId>.TryGetValues(Id, ref IdValues);
        }
    }

    /// <summary>
    /// For each fiscal year, the financial part of an SMB is allowed to define accounting
    /// parameters that govern later transactions and accounting processings. Only some of
    /// these parameters are currently relevant for use in Melrefen.
    /// There is only one such object per customer per year.
    /// </summary>
    [Serializable]
    public class RegnskapsOppsett : MelrefenObject
    {
        /// <summary>
        /// The type of the object.
        /// </summary>
        public override TypeId Type
        {
            get
            {
                return TypeId.RegnskapsOppsett;
            }
        }

        public static TypeId TypeId => TypeId.RegnskapsOppsett;

        /// <summary>
        /// Return the identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override MelrefenObjectId GetId()
        {
            return RegnskapsOppsettId.Create(År);
        }

        /// <summary>
        /// Construct an object from data read from the database.
        /// In other words - do not call directly.
        /// </summary>
        /// <param name="databaseTag"></param>
        public RegnskapsOppsett(string databaseTag)
            : base(databaseTag)
        {
        }

        public int          År{get;set;}
        public DateTime     StartDato{get;set;}
        public DateTime     SluttDato{get;set;}
        public DateTime     BudsjettVedtatt{get;set;}
        private DateTime? _avsluttetDato;
        /// <summary>
        /// MinValue stands in for "not closed" when no date has been set; check Avsluttet rather
        /// than comparing against MinValue.
        /// </summary>
        public DateTime AvsluttetDato
        {
            get
            {
                if (_avsluttetDato.HasValue)
                    return _avsluttetDato.Value;
                return DateTime.MinValue;
            }
            set
            {
                // Any assignment, MinValue included, marks the year as closed, because Avsluttet
                // only asks whether a value was ever set.
                _avsluttetDato = value;
            }
        }
        /// <summary>
        /// True once AvsluttetDato has been assigned, whatever date was given. It cannot be reset
        /// through this property.
        /// </summary>
        public bool Avsluttet
        {
            get
            {
                return _avsluttetDato.HasValue;
            }
        }
        /// <summary>
        /// A struct held in a public field, so set members through StandardKontoer directly; a
        /// member set on a copy read out of it does not reach this object.
        /// </summary>
        [Serializable]
        public struct KontoValg
        {
            public int Salg{get;set;}
            public int SalgMvaFri{get;set;}
            public int RenteInntekter{get;set;}
            public int RenteUtgifter{get;set;}
            public int FakturaGebyr{get;set;}
            public int Frakt{get;set;}
            public int MiljøAvgift{get;set;}
            public int Debitor{get;set;}
            public int Kreditor{get;set;}
            public int MvaOppgjør{get;set;}
            public int Betaling{get;set;}
            public int BankOmkostninger{get;set;}

            // Intern periodisering
            public int Periodisering{get;set;}
        }
        /// <summary>
        /// Noen standardkontoer som brukes i logikken.
        /// </summary>
        public KontoValg StandardKontoer;

        private Dictionary<int, MvaType> _mvaTyper = new Dictionary<int, MvaType>();

        public string Beskrivelse{get;set;}

        public IEnumerable<MvaType> MvaTyper
        {
            get
            {
                // Sorted by MvaKode on every read; the dictionary's own order is not relied on.
                return _mvaTyper.OrderBy(item => item.Value.MvaKode).Select(item => item.Value);
            }
        }

        public MvaType GetMvaType(int mvakode)
        {
            // Returns null for an unknown code; callers must check before using the result.
            MvaType mvaType = null;
            if (_mvaTyper.TryGetValue(mvakode,out mvaType))
                return mvaType;
            return null;
        }

        public void AddMvaType(MvaType mva)
        {
            // Keyed by MvaKode, so this adds a new type or replaces an existing one. A null
            // argument throws on the property access.
            _mvaTyper[mva.MvaKode] = mva;
        }
    }
}
