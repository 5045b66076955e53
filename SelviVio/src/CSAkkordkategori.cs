/*
 * Defines a category object and its key struct. AkkordkategoriId wraps Kategorinummer in a
 * MelrefenObjectId tagged Akkordkategori. Akkordkategori.GetId rebuilds that id from the current
 * property, so changing Kategorinummer changes the object's identity.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct AkkordkategoriId
    {
        public readonly string Kategorinummer;

        public AkkordkategoriId(string kategorinummer)
        {
            this.Kategorinummer = kategorinummer;

        }

        public static MelrefenObjectId<AkkordkategoriId> Create(string kategorinummer)
        {
            return new MelrefenObjectId<AkkordkategoriId>(TypeId.Akkordkategori, new AkkordkategoriId(kategorinummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AkkordkategoriId idValues)
        {
            return MelrefenObjectId<AkkordkategoriId>.TryGetValues(Id, ref idValues);
        }

    }

    [Serializable]
    public class Akkordkategori : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.Akkordkategori;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return AkkordkategoriId.Create(this.Kategorinummer);
        }


        public Akkordkategori(string DatabaseTag) : base(DatabaseTag) { }

        public string Kategorinummer{ get; set; }

        /// <summary>
        /// This numeric Id is not part of the key, because GetId uses only Kategorinummer.
        /// </summary>
        public int Id { get; set; }
        public string Beskrivelse { get; set; }

    }
}
