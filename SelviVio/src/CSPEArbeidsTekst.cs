/*
 * Defines a text entry keyed by a Dba number, plus a helper that builds the read for one group and
 * category. GetId packs the private _dba into an ArbeidsTekstId, and GetValue serves the public
 * fields by FeltId. Read returns a ReadCommand whose filter requires both the group and the
 * category to match.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct ArbeidsTekstId
    {
        public readonly int Dba;

        public ArbeidsTekstId(int Dba)
        {
            this.Dba = Dba;
        }

        public static MelrefenObjectId Create(int Dba)
        {
            return new MelrefenObjectId<ArbeidsTekstId>(TypeId.ArbeidsTekst, new ArbeidsTekstId(Dba));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref ArbeidsTekstId IdValues)
        {
            return MelrefenObjectId<ArbeidsTekstId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class ArbeidsTekst : MelrefenObject
    {
        /// <summary>
        /// Set only by the constructor and never exposed as a property, so the key stays fixed for
        /// the object's lifetime.
        /// </summary>
        private int _dba;

        public override TypeId Type
        {
            get
            {
                return TypeId.ArbeidsTekst;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return ArbeidsTekstId.Create(this._dba);
        }

        public ArbeidsTekst(string DatabaseTag, int Dba) : base(DatabaseTag) 
        {
            this._dba = Dba;
        }

        public ArbeidsTekstGruppe Gruppe { get; set; }
        public short TekstId { get; set; }
        public short KategoriId { get; set; }
        public string Tekst { get; set; }

        /// <summary>
        /// FeltId.ArbeidsTekst itself maps to Gruppe. The short fields come back boxed as short,
        /// not int, which matters when they are compared with boxed int values, and other ids
        /// return null.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.ArbeidsTekst:
                    return this.Gruppe;
                case FeltId.ArbeidsTekst__KategoriId:
                    return this.KategoriId;
                case FeltId.ArbeidsTekst__TekstId:
                    return this.TekstId;
                case FeltId.ArbeidsTekst__Tekst:
                    return this.Tekst;
                default:
                    return null;
            }

        }


        public static ReadCommand Read(ArbeidsTekstGruppe Gruppe, short KategoriId)
        {
            // Both conditions sit in one AndGroup, so an entry must match both to pass. Example:
            // asking for group A with category 2 excludes entries in group A with category 3.
            AndGroup filter = new AndGroup() 
            {
                new OperatorFilter(FeltId.ArbeidsTekst, FilterOperator.eq, new FilterValue(Gruppe)),
                new OperatorFilter(FeltId.ArbeidsTekst__KategoriId, FilterOperator.eq, new FilterValue(KategoriId))
            };
            
            return new ReadCommand
                (
                TypeId.ArbeidsTekst, filter);


        }
    }
}
