/*
 * Holds one configuration record with a customer number, login and host URL. The id struct has no
 * fields, so every instance maps to the same id, and the read parameter class adds no options to
 * the base.
 */
using System;

namespace SelviVio
{
	[Serializable]
	public class CredicareConfigReadParam : ExtraReadParams
	{
		public CredicareConfigReadParam()
		{
		}
	}
	
	[Serializable]
	public struct CredicareConfigId
    {
        public static MelrefenObjectId<CredicareConfigId> Create()
        {
            return new MelrefenObjectId<CredicareConfigId>(TypeId.CredicareConfig, new CredicareConfigId());
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref CredicareConfigId IdValues)
        {
            return MelrefenObjectId<CredicareConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class CredicareConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.CredicareConfig; } }

        public override MelrefenObjectId GetId()
        {
            return CredicareConfigId.Create();
        }

        /// <summary>
        /// These settings are stored as given, with no validation in this class.
        /// </summary>
        public Int32 CustomerID { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String HostURL { get; set; }

		public CredicareConfig()
		{
		}
	}
}
