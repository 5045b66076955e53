/*
 * Value-less id. Create pairs the default value with this config's type tag, so the type alone
 * identifies the record.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct InkassoConfigId
    {

        public static MelrefenObjectId<InkassoConfigId> Create()
        {
            return new MelrefenObjectId<InkassoConfigId>(TypeId.InkassoConfig, default(InkassoConfigId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref InkassoConfigId IdValues)
        {
            return MelrefenObjectId<InkassoConfigId>.TryGetValues(Id, ref IdValues);
        }

    }
}
