/*
 * Value-less id. Create always pairs the default value with this config's type tag, so the type
 * alone identifies the record.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct HokasConfigId
    {

        public static MelrefenObjectId<HokasConfigId> Create()
        {
            return new MelrefenObjectId<HokasConfigId>(TypeId.HokasConfig, default(HokasConfigId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref HokasConfigId IdValues)
        {
            return MelrefenObjectId<HokasConfigId>.TryGetValues(Id, ref IdValues);
        }

    }
}
