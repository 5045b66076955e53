/*
 * Models a category of texts that can carry its ArbeidsTekst entries. ArbeidsTekstKategoriId keys
 * it by its short KategoriId. The Read helpers build a ReadCommand with a filter and an
 * ArbeidsTekstKategoriParams holding the LesTekster flag, and ConnectObject adds each text passed
 * in to the list that ArbeidsTekster exposes.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    [Serializable]
    public struct ArbeidsTekstKategoriId
    {
        public readonly short KategoriId;

        public ArbeidsTekstKategoriId(short KategoriId)
        {
            this.KategoriId = KategoriId; ;
        }

        public static MelrefenObjectId Create(short KategoriId)
        {
            return new MelrefenObjectId<ArbeidsTekstKategoriId>(TypeId.ArbeidsTekstKategori, new ArbeidsTekstKategoriId(KategoriId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref ArbeidsTekstKategoriId IdValues)
        {
            return MelrefenObjectId<ArbeidsTekstKategoriId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class ArbeidsTekstKategoriParams : ExtraReadParams
    {
        /// <summary>
        /// This flag travels with the read command and is false unless set.
        /// </summary>
        public bool LesTekster { get; set; }
    }

    [Serializable]
    public class ArbeidsTekstKategori : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.ArbeidsTekstKategori;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return ArbeidsTekstKategoriId.Create(this.KategoriId);
        }

        /// <summary>
        /// Starts empty for every instance, and only ConnectObject adds to it.
        /// </summary>
        private List<ArbeidsTekst> _arbeidstekster = new List<ArbeidsTekst>();

        public ArbeidsTekstKategori(string DatabaseTag) : base(DatabaseTag) { }
        public ArbeidsTekstKategori() {}
        public ArbeidsTekstGruppe Gruppe { get; set; }

        public short KategoriId { get; set; }
        public string Tekst { get; set; }

        /// <summary>
        /// Returns the list itself as an IEnumerable, so texts connected later appear in any
        /// enumeration started after they were added.
        /// </summary>
        public IEnumerable<ArbeidsTekst> ArbeidsTekster
        {
            get
            {
                return _arbeidstekster;
            }
        }

        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.ArbeidsTekstKategori__Gruppe:
                    return this.Gruppe;
                case FeltId.ArbeidsTekstKategori__KategoriId:
                    return this.KategoriId;
                case FeltId.ArbeidsTekstKategori__Tekst:
                    return this.Tekst;
                default:
                    return null;
            }

        }

        public const int ConnectArbeidsTekst = 1;

        /// <summary>
        /// Adds only when connectParm equals ConnectArbeidsTekst and obj is an ArbeidsTekst. There
        /// is no duplicate check, so connecting the same text twice lists it twice.
        /// </summary>
        public override void ConnectObject(MelrefenObject obj, int connectParm)
        {
            if (connectParm == ConnectArbeidsTekst)
            {
                if (obj is ArbeidsTekst)
                {
                    _arbeidstekster.Add(obj as ArbeidsTekst);
                }
            }
        }

        /// <summary>
        /// The third ReadCommand argument is passed as null. LesTekster defaults to false, so the
        /// params carry true only when the caller asks for it.
        /// </summary>
        public static ReadCommand Read(BaseFilter Filter, bool LesTekster = false)
        {
            return new ReadCommand
                (
                TypeId.ArbeidsTekstKategori,
                Filter,
                null,
                new ArbeidsTekstKategoriParams()
                {
                    LesTekster = LesTekster
                }
                );
        }

        /// <summary>
        /// Wraps an equality filter on Gruppe and forwards it to the filter overload, which stays
        /// the one place that builds the command.
        /// </summary>
        public static ReadCommand Read(ArbeidsTekstGruppe Gruppe, bool LesTekster = false)
        {
            return Read
            (
                new OperatorFilter(FeltId.ArbeidsTekstKategori__Gruppe, FilterOperator.eq, new FilterValue(Gruppe)),
                LesTekster
            );


        }
    }
}
