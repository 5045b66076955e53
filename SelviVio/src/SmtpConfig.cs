/*
 * Declares the stored outgoing-mail settings and their id type. The id is built from an empty
 * struct, so SmtpConfig.GetId gives an id marked only by TypeId.SmtpConfig, whatever the host,
 * port, credentials or SSL flag hold.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct SmtpConfigId
    {
        #region Object creation
        /// <summary>
        /// The id value has no fields, so it carries no data beyond the type.
        /// </summary>
        public static MelrefenObjectId<SmtpConfigId> Create()
        {
            return new MelrefenObjectId<SmtpConfigId>(TypeId.SmtpConfig, new SmtpConfigId());
        }

        /// <summary>
        /// Returns the generic base's result, and on success copies the values into IdValues.
        /// </summary>
        public static bool TryGetValues(MelrefenObjectId Id, ref SmtpConfigId IdValues)
        {
            return MelrefenObjectId<SmtpConfigId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }

    [Serializable]
    public class SmtpConfig : MelrefenObject
    {
        #region Overrides
        public override TypeId Type
        {
            get { return TypeId.SmtpConfig; }
        }

        /// <summary>
        /// None of the properties take part in the id.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return SmtpConfigId.Create();
        }
        #endregion

        #region Proporties
        public string Host { get; set; }

        /// <summary>
        /// Stays 0 until set, and UseSsl stays false until set; there are no checks here.
        /// </summary>
        public int Port { get; set; }

        public string Username { get; set; }
       
        public string Password { get; set; }

        public bool UseSsl { get; set; }
        #endregion
    }
}
