/*
 * Id value for an inquiry, holding a single integer. Create pairs it with the inquiry type tag,
 * and TryGetValues extracts it from a general object id that holds this kind.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct HenvendelseId
    {
        public readonly int Id;

        public HenvendelseId(int Id)
        {
            this.Id = Id;
        }

        #region Ikke-interessante lettvinthets-metoder

        public static MelrefenObjectId<HenvendelseId> Create(int Id)
        {
            return new MelrefenObjectId<HenvendelseId>(TypeId.Henvendelse, new HenvendelseId(Id));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref HenvendelseId IdValues)
        {
            return MelrefenObjectId<HenvendelseId>.TryGetValues(Id, ref IdValues);
        }

        #endregion
    }
}
