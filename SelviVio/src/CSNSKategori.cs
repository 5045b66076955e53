/*
 * Defines a category keyed by its KategoriNummer string. NSKategoriId.Create tags the number as
 * NSKategori, and GetId rebuilds that id from the current property. TryGetValues unpacks a generic
 * id back into the struct by ref.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct NSKategoriId
    {
        public readonly string KategoriNummer;

        public NSKategoriId(string kategoriNummer)
        {
            this.KategoriNummer = kategoriNummer;
        }

        public static MelrefenObjectId<NSKategoriId> Create(string kategoriNummer)
        {
            return new MelrefenObjectId<NSKategoriId>(TypeId.NSKategori, new NSKategoriId(kategoriNummer));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref NSKategoriId idValues)
        {
            return MelrefenObjectId<NSKategoriId>.TryGetValues(Id, ref idValues);
        }
    }

    [Serializable]
    public class NSKategori : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.NSKategori;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return NSKategoriId.Create(this.KategoriNummer);
        }

        public NSKategori(string DatabaseTag) : base(DatabaseTag) { }

        public string KategoriNummer { get; set; }
        public string Beskrivelse { get; set; }
        /// <summary>
        /// The int Id is separate from the key, so two categories that differ only in Id get the
        /// same id from GetId.
        /// </summary>
        public int Id { get; set; }

    }
}
