/*
 * Holds FTP settings as one stored configuration object. OrdrebekreftelseConfigId has no fields,
 * so every GetId call builds an id with only the OrdrebekreftelseConfig tag. The empty read
 * parameter class carries no options beyond its type.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class OrdrebekreftelseConfigReadParam : ExtraReadParams
    {
        public OrdrebekreftelseConfigReadParam()
        {

        }
    }

    [Serializable]
    public struct OrdrebekreftelseConfigId
    {
        public static MelrefenObjectId<OrdrebekreftelseConfigId> Create()
        {
            return new MelrefenObjectId<OrdrebekreftelseConfigId>(TypeId.OrdrebekreftelseConfig, new OrdrebekreftelseConfigId());
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref OrdrebekreftelseConfigId IdValues)
        {
            return MelrefenObjectId<OrdrebekreftelseConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class OrdrebekreftelseConfig : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.OrdrebekreftelseConfig;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return OrdrebekreftelseConfigId.Create();
        }

        public string FTPHost { get; set; }
        /// <summary>
        /// No range check is made here, and the port stays 0 if never set.
        /// </summary>
        public int FTPPort { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Both paths are separate strings with no check or default here, so either may be null.
        /// </summary>
        public string PathToPutToServer { get; set; }
        public string PathToGetFromServer { get; set; }
    }
}
