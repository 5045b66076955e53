/*
 * Value-less id. Create pairs the default value with this config's type tag, so the type by itself
 * names the record.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct In4moConfigId
    {

        public static MelrefenObjectId<In4moConfigId> Create()
        {
            return new MelrefenObjectId<In4moConfigId>(TypeId.In4moConfig, default(In4moConfigId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref In4moConfigId IdValues)
        {
            return MelrefenObjectId<In4moConfigId>.TryGetValues(Id, ref IdValues);
        }

    }
}
