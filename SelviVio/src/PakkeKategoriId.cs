/*
 * Id value for a package category, holding one integer. Create tags it with the category type.
 * TryGetValues fills the given struct from a general id and returns whether that succeeded.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct PakkeKategoriId
    {
        /// <summary>
        /// Unik varegruppe- eller kategori-kode.
        /// </summary>
        public readonly int KategoriId;

        public PakkeKategoriId(int kategoriId)
        {
            this.KategoriId = kategoriId;
        }

        public static MelrefenObjectId<PakkeKategoriId> Create(int kategoriId)
        {
            return new MelrefenObjectId<PakkeKategoriId>(TypeId.PakkeKategori, new PakkeKategoriId(kategoriId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref PakkeKategoriId IdValues)
        {
            return MelrefenObjectId<PakkeKategoriId>.TryGetValues(Id, ref IdValues);
        }
    }
}
