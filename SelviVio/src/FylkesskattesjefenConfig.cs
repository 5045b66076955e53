/*
 * Holds one configuration record with a name, postal address and account number. Its id struct has
 * no fields, so every instance maps to the same id, and the read parameter class adds no options.
 */
using System;

namespace SelviVio
{
	[Serializable]
	public class FylkesskattesjefenConfigReadParam : ExtraReadParams
	{
		public FylkesskattesjefenConfigReadParam()
		{
		}
	}
	
	[Serializable]
	public struct FylkesskattesjefenConfigId
    {
        /// <summary>
        /// Each call builds a fresh, field-less id value for the fixed type.
        /// </summary>
        public static MelrefenObjectId<FylkesskattesjefenConfigId> Create()
        {
            return new MelrefenObjectId<FylkesskattesjefenConfigId>(TypeId.FylkesskattesjefenConfig, new FylkesskattesjefenConfigId());
        }

        public static Boolean TryGetValues(MelrefenObjectId Id, ref FylkesskattesjefenConfigId IdValues)
        {
            return MelrefenObjectId<FylkesskattesjefenConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class FylkesskattesjefenConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.FylkesskattesjefenConfig; } }

        public override MelrefenObjectId GetId()
        {
            return FylkesskattesjefenConfigId.Create();
        }

        public String Navn { get; set; }
        public String Adresse { get; set; }
        public String Postnr { get; set; }
        public String Poststed { get; set; }
        /// <summary>
        /// Kept as a string, so leading zeros and any formatting stay exactly as entered.
        /// </summary>
        public String Konto { get; set; }

		public FylkesskattesjefenConfig()
		{
		}
	}
}
