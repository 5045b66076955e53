/*
 * A package category with name and remark, identified through PakkeKategoriId by KategoriId alone.
 * Both constructors defer to the base class, one of them passing a database tag.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class PakkeKategori : MelrefenObject
    {
        public PakkeKategori()
            : base() { }

        public PakkeKategori(string databaseTag)
            : base(databaseTag) { }

        public override TypeId Type => TypeId.PakkeKategori;
        public override MelrefenObjectId GetId() => PakkeKategoriId.Create(this.KategoriId);

        /// <summary>
        /// Unik varegruppe- eller kategori-kode.
        /// </summary>
        public int KategoriId { get; set; }
        public string Navn { get; set; }
        public string Merknad { get; set; }
    }
}
