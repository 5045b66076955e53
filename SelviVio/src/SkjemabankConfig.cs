/*
 * Declares the stored settings for the form bank's FTP transfer, its id type and an empty
 * read-parameter class. SkjemabankConfig.GetId always uses SkjemabankConfigId.Create, which takes
 * no arguments, so the id depends on nothing but the type and never on the host, port, user or
 * path.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SkjemabankConfigReadParam : ExtraReadParams { }

    [Serializable]
    public struct SkjemabankConfigId
    {
        #region Object creation
        /// <summary>
        /// The id value is an empty struct, so TypeId.SkjemabankConfig is what identifies the
        /// object.
        /// </summary>
        public static MelrefenObjectId<SkjemabankConfigId> Create()
        {
            return new MelrefenObjectId<SkjemabankConfigId>(TypeId.SkjemabankConfig, new SkjemabankConfigId());
        }

        /// <summary>
        /// Returns the generic base's result, and on success copies the values into IdValues.
        /// </summary>
        public static bool TryGetValues(MelrefenObjectId Id, ref SkjemabankConfigId IdValues)
        {
            return MelrefenObjectId<SkjemabankConfigId>.TryGetValues(Id, ref IdValues);
        }
        #endregion
    }

    [Serializable]
    public class SkjemabankConfig : MelrefenObject
    {
        #region Overrides
        public override TypeId Type
        {
            get { return TypeId.SkjemabankConfig; }
        }

        /// <summary>
        /// Returns a new id object on every call; none of the properties take part in it.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return SkjemabankConfigId.Create();
        }
        #endregion

        #region Proporties
        /// <summary>
        /// FTPHost, FTPPort, Username, Password and Path are plain settings with no checks here.
        /// FTPPort stays 0 until it is set.
        /// </summary>
        public string FTPHost { get; set; }
       
        public int FTPPort { get; set; }
       
        public string Username { get; set; }

        public string Password { get; set; }

        public string Path { get; set; }
        #endregion
    }
}
