/*
 * Id value for a package, made of number and category. Create tags the pair with the package type,
 * and TryGetValues reads it back out of a general id, in the same shape as the other id structs.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct PakkeId
    {
        public readonly string PakkeNr;
        public readonly int PakkeKategori;

        public PakkeId(string pakkeNr, int pakkeKategori)
        {
            this.PakkeNr = pakkeNr;
            this.PakkeKategori = pakkeKategori;
        }

        public static MelrefenObjectId<PakkeId> Create(string pakkeNr, int pakkeKategori)
        {
            return new MelrefenObjectId<PakkeId>(TypeId.Pakke, new PakkeId(pakkeNr, pakkeKategori));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref PakkeId IdValues)
        {
            return MelrefenObjectId<PakkeId>.TryGetValues(Id, ref IdValues);
        }
    }
}
