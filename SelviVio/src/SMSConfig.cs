/*
 * Declares the stored SMS settings object, its id type and an empty read-parameter class.
 * SMSConfig.GetId always goes through SMSConfigId.Create, whose id holds nothing but the type, so
 * every SMSConfig instance yields an id built from the same empty value.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SMSConfigReadParam : ExtraReadParams { }

    [Serializable]
    public struct SMSConfigId
    {
        #region Object creation
        /// <summary>
        /// The id value has no fields, so the only thing that tells ids of this type apart from
        /// others is TypeId.SMSConfig.
        /// </summary>
        public static MelrefenObjectId<SMSConfigId> Create()
        {
            return new MelrefenObjectId<SMSConfigId>(TypeId.SMSConfig, new SMSConfigId());
        }

        /// <summary>
        /// Returns the generic base's result, and on success copies the values into IdValues.
        /// </summary>
        public static bool TryGetValues(MelrefenObjectId Id, ref SMSConfigId IdValues)
        {
            return MelrefenObjectId<SMSConfigId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }

    [Serializable]
    public class SMSConfig : MelrefenObject
    {
        #region Overrides
        public override TypeId Type
        {
            get { return TypeId.SMSConfig; }
        }

        /// <summary>
        /// The id ignores the property values, so it does not depend on ServiceID or any other
        /// setting.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return SMSConfigId.Create();
        }
        #endregion

        #region Proporties
        public int ServiceID { get; set; }
       
        public string Username { get; set; }
       
        public string Password { get; set; }

        public string Identity { get; set; }

        public string SenderID { get; set; }
        #endregion
    }
}
