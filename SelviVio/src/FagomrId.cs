/*
 * Id value for a subject area, made of KatId only. Create wraps it with the subject area type tag
 * for lookups, and TryGetValues reads it back out of a general id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct FagomrId
    {
        public readonly int KatId;

        public FagomrId(int KatId)
        {
            this.KatId = KatId;
        }

        #region Ikke-interessante lettvinthets-metoder

        public static MelrefenObjectId<FagomrId> Create(int KatId)
        {
            return new MelrefenObjectId<FagomrId>(TypeId.Fagomr, new FagomrId(KatId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref FagomrId IdValues)
        {
            return MelrefenObjectId<FagomrId>.TryGetValues(Id, ref IdValues);
        }

        #endregion
    }
}
