/*
 * Stores one username and password configuration record. Its id struct has no fields, so every
 * instance maps to the same id, and the read parameter class adds no options to the base.
 */
using System;

namespace SelviVio
{
	[Serializable]
	public class BoligmappaConfigReadParam : ExtraReadParams
	{
		public BoligmappaConfigReadParam()
		{
		}
	}
	
	[Serializable]
	public struct BoligmappaConfigId
    {
        /// <summary>
        /// Builds the id from a default struct with no fields, so all instances yield one fixed id
        /// for this type.
        /// </summary>
        public static MelrefenObjectId<BoligmappaConfigId> Create()
        {
            return new MelrefenObjectId<BoligmappaConfigId>(TypeId.BoligmappaConfig, new BoligmappaConfigId());
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref BoligmappaConfigId IdValues)
        {
            return MelrefenObjectId<BoligmappaConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class BoligmappaConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.BoligmappaConfig; } }

        public override MelrefenObjectId GetId()
        {
            return BoligmappaConfigId.Create();
        }

        public String Username { get; set; }
        public String Password { get; set; }

		public BoligmappaConfig()
		{
		}
	}
}
