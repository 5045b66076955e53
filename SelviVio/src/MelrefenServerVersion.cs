/*
 * Carries the client and server versions in an exception when the two differ, and reads, formats
 * and parses the version of the assembly that holds these types. The exception keeps both versions
 * through serialization: GetObjectData writes them, and the protected constructor reads them back
 * under the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SelviVio
{

    [Serializable]
    public class MelrefenVersionException : Exception
    {
        public readonly System.Version ServerVersion;
        public readonly System.Version ClientVersion;

        /// <summary>
        /// The message is fixed, and the two versions are kept in read-only fields so callers can
        /// compare them.
        /// </summary>
        public MelrefenVersionException(Version ServerVersion, Version ClientVersion) : base("Klienten og serveren har ulik versjon")
        {
            this.ClientVersion = ClientVersion;
            this.ServerVersion = ServerVersion;
        }

        /// <summary>
        /// These key names must match the ones written in GetObjectData, or the values cannot be
        /// found during deserialization.
        /// </summary>
        protected MelrefenVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ClientVersion = (Version)info.GetValue("ClientVersion", typeof(Version));
            this.ServerVersion = (Version)info.GetValue("ServerVersion", typeof(Version));
        }

        /// <summary>
        /// Stores both versions for serialization. The serialization constructor reads them back
        /// when deserializing.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            info.AddValue("ClientVersion", this.ClientVersion);
            info.AddValue("ServerVersion", this.ServerVersion);

            base.GetObjectData(info, context);
        }
    }




    /// <summary>
    /// Få tak i serverversjon
    /// </summary>
    public static class MelrefenServerVersion
    {
        public static Version GetVersion()
        {
            // Reads the version stamped on the assembly that contains this class, not the version
            // of the calling application.
            return typeof(MelrefenServerVersion).Assembly.GetName().Version;
        }

        /// <summary>
        /// 4-dels versjon som en streng
        /// <para>Eks. 1.0.0.0</para>
        /// </summary>
        public static string GetVersjonString()
        {
            return GetVersion().ToString(4);
        }

        /// <summary>
        /// Returnerer en versjon fra en versjonsstreng
        /// </summary>
        /// <param name="VersionString">Eks. "1.0.0.0"</param>
        public static Version GetVersionFromString(string VersionString)
        {
            // Version.Parse throws on null, and on any string that is not two to four numbers
            // separated by dots.
            return Version.Parse(VersionString);
        }        
    }

}
