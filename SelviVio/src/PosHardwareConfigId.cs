/*
 * Id value for a point-of-sale hardware config, keyed by a cash point id string. Create tags it
 * with the config type and TryGetValues reads it back, so configs with different cash point ids
 * get different ids.
 */
using System;

namespace SelviVio
{
    [Serializable]

    public struct PosHardwareConfigId
    {
        public readonly string kassepunktId;
        public PosHardwareConfigId(string kassepunktId)
        {
            this.kassepunktId = kassepunktId;
        }

        public static MelrefenObjectId<PosHardwareConfigId> Create(string kassepunktId)
        {
            return new MelrefenObjectId<PosHardwareConfigId>(TypeId.PosHardwareConfig, new PosHardwareConfigId(kassepunktId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref PosHardwareConfigId IdValues)
        {
            return MelrefenObjectId<PosHardwareConfigId>.TryGetValues(Id, ref IdValues);
        }
    }
}
