/*
 * Holds one configuration record for file transfer to and from a server: host, port, credentials,
 * remote paths and mode flags. Its id struct has no fields, so every instance maps to the same id,
 * and the read parameter class adds no options.
 */
using System;

namespace SelviVio
{
	[Serializable]
	public class eFakturaConfigReadParam : ExtraReadParams
	{
		public eFakturaConfigReadParam()
		{
		}
	}
	
	[Serializable]
	public struct eFakturaConfigId
    {
        public static MelrefenObjectId<eFakturaConfigId> Create()
        {
            return new MelrefenObjectId<eFakturaConfigId>(TypeId.eFakturaConfig, new eFakturaConfigId());
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref eFakturaConfigId IdValues)
        {
            return MelrefenObjectId<eFakturaConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class eFakturaConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.eFakturaConfig; } }

        public override MelrefenObjectId GetId()
        {
            return eFakturaConfigId.Create();
        }

        public String FTPHost { get; set; }
        public Int32 FtpPort { get; set; }
        /// <summary>
        /// Kept as a raw integer; this class gives its values no meaning and does not check them.
        /// </summary>
        public Int32 FTPAuthentication { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String PathToPutToServer { get; set; }
        public String PathToGetFromServer { get; set; }
        public String PathToGetVippsOCRFromServer { get; set; }
        public Boolean TestMode { get; set; }
        /// <summary>
        /// Stored alongside the SSH key strings; nothing in this class ties the flag to those keys
        /// or checks either.
        /// </summary>
        public Boolean SFTPMode { get; set; }
        public String SSHPrivateKey { get; set; }
        public String SSHPublicKey { get; set; }
        public Boolean AutoGenererPDF { get; set; }
        /// <summary>
        /// Leaves every setting at its type default: null strings, a zero port and false flags.
        /// </summary>
        public eFakturaConfig()
		{
		}
	}
}
