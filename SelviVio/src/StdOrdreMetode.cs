/*
 * Standard order method stored under a string key. The key given to the constructor is both the
 * visible Id and the content of the object id. GetValue maps field ids onto the three readable
 * properties for callers that read fields in a generic way.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct StdOrdreMetodeId
    {
        #region Members
        /// <summary>
        /// The string key of the order method; it is kept exactly as passed.
        /// </summary>
        public readonly string DbaString;
        #endregion
        #region Construction
        public StdOrdreMetodeId(string DbaString)
        {
            this.DbaString = DbaString;
        }
        #endregion
        #region Object creation
        /// <summary>
        /// Returns the non-generic MelrefenObjectId, unlike the other Create methods, but the value
        /// inside is still a StdOrdreMetodeId.
        /// </summary>
        public static MelrefenObjectId Create(string DbaString)
        {
            return new MelrefenObjectId<StdOrdreMetodeId>(TypeId.StdOrdreMetode, new StdOrdreMetodeId(DbaString));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref StdOrdreMetodeId IdValues)
        {
            return MelrefenObjectId<StdOrdreMetodeId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }

    [Serializable]
    public class StdOrdreMetode : MelrefenObject
    {
        #region Overrides
        public override TypeId Type { get { return TypeId.StdOrdreMetode; } }
        /// <summary>
        /// A static version of Type, so callers can get the type without an instance.
        /// </summary>
        public static TypeId TypeId => TypeId.StdOrdreMetode;
        /// <summary>
        /// Built from the key set in the constructor, which has no setter, so the id cannot change
        /// after the object is created.
        /// </summary>
        public override MelrefenObjectId GetId() { return StdOrdreMetodeId.Create(_dbaString); }
        #endregion

        #region Constructor
        public StdOrdreMetode(string DbaString, string DatabaseTag) : base(DatabaseTag) 
        {
            _dbaString = DbaString;
        }
        #endregion

        #region Proporties
        private string _dbaString;

        public OrdreType OrdreType { get; set; }
        
        public string Id { get { return _dbaString; } }

        public string Beskrivelse { get; set; }
        #endregion

        #region Utility
        /// <summary>
        /// Only Id, OrdreType and Beskrivelse are mapped. Any other field id returns null, and
        /// OrdreType comes back boxed as an object.
        /// </summary>
        public override object GetValue(FeltId feltid)
        {
            switch (feltid)
            {
                case FeltId.StdOrdreMetode__Id: return this.Id;
                case FeltId.StdOrdreMetode__OrdreType: return this.OrdreType;
                case FeltId.StdOrdreMetode__Beskrivelse: return this.Beskrivelse;
            }
            return null;
        }
        #endregion
    }
}
