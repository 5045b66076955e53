/*
 * Value-less id. Create always pairs the default value with this config's type tag, so every
 * instance resolves to the same id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct NelfoDigitalpennConfigId
    {

        public static MelrefenObjectId<NelfoDigitalpennConfigId> Create()
        {
            return new MelrefenObjectId<NelfoDigitalpennConfigId>(TypeId.NelfoDigitalpennConfig, default(NelfoDigitalpennConfigId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref NelfoDigitalpennConfigId IdValues)
        {
            return MelrefenObjectId<NelfoDigitalpennConfigId>.TryGetValues(Id, ref IdValues);
        }

    }
}
