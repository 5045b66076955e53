/*
 * Value-less id. Create pairs the default value with this config's type tag, so that tag alone
 * identifies the record.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct MultiscanConfigId
    {

        public static MelrefenObjectId<MultiscanConfigId> Create()
        {
            return new MelrefenObjectId<MultiscanConfigId>(TypeId.MultiscanConfig, default(MultiscanConfigId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref MultiscanConfigId IdValues)
        {
            return MelrefenObjectId<MultiscanConfigId>.TryGetValues(Id, ref IdValues);
        }

    }
}
