/*
 * Models Altinn login settings as a single stored object. AltinnConfigId has no fields, so Create
 * needs no arguments, and every GetId call returns an id that holds only the AltinnConfig tag.
 */
using System;

namespace SelviVio
{
    /// <summary>
    /// Carries no options of its own and exists only as a type derived from ExtraReadParams.
    /// </summary>
    [Serializable]
    public class AltinnConfigReadParam : ExtraReadParams
    {
        public AltinnConfigReadParam()
        {

        }
    }

    [Serializable]
    public struct AltinnConfigId
    {
        public static MelrefenObjectId<AltinnConfigId> Create()
        {
            return new MelrefenObjectId<AltinnConfigId>(TypeId.AltinnConfig, new AltinnConfigId());
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AltinnConfigId IdValues)
        {
            return MelrefenObjectId<AltinnConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class AltinnConfig : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.AltinnConfig;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return AltinnConfigId.Create();
        }

        public string Username { get; set; }
        public string Password { get; set; }
    }
}
