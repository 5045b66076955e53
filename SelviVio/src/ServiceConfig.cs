/*
 * Holds the settings for one external service connection, keyed by three values: the service type,
 * ConfigID_DBA and ConfigID_String. ServiceConfigId packs these into a MelrefenObjectId tagged
 * TypeId.ServiceConfig, and ServiceConfig.GetId builds that key from its own current properties.
 * The array properties have private setters and are created with fixed sizes in the constructor,
 * so callers fill their elements rather than replacing the arrays. ServiceConfigReadParam adds no
 * fields to ExtraReadParams.
 */
using System;
using System.IO;

namespace SelviVio
{
    /// <summary>
    /// Extra parametere needed to fetch a ServiceConfig object.
    /// </summary>
    [Serializable]
    public class ServiceConfigReadParam : ExtraReadParams
    {
    }

    /// <summary>
    /// Identifier for the ObjectId of a TypeId.ServiceConfig ojbect.
    /// </summary>
    [Serializable]
    public struct ServiceConfigId
    {
        public readonly ServiceConfigType ServiceConfigType;
        public readonly string ConfigID_DBA;
        public readonly string ConfigID_String;
        /// <summary>
        /// All three parts together form the key, and Create wraps them with TypeId.ServiceConfig.
        /// TryGetValues hands the work to the generic
        /// MelrefenObjectId&lt;ServiceConfigId&gt;.TryGetValues, filling IdValues by ref and
        /// returning its bool result.
        /// </summary>
        public ServiceConfigId(ServiceConfigType ServiceConfigType, string ConfigID_DBA, string ConfigID_String)
        {
            this.ServiceConfigType = ServiceConfigType;
            this.ConfigID_DBA = ConfigID_DBA;
            this.ConfigID_String = ConfigID_String;
        }

        public static MelrefenObjectId<ServiceConfigId> Create(ServiceConfigType ServiceConfigType, string ConfigID_DBA, string ConfigID_String)
        {
            return new MelrefenObjectId<ServiceConfigId>(TypeId.ServiceConfig, new ServiceConfigId(ServiceConfigType, ConfigID_DBA, ConfigID_String));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref ServiceConfigId IdValues)
        {
            return MelrefenObjectId<ServiceConfigId>.TryGetValues(Id, ref IdValues);
        }
    }

	[Serializable]
    public class ServiceConfig : MelrefenObject
    {
        /// <summary>
        /// The type of the object.
        /// </summary>
        public override TypeId Type
        {
            get
            {
                return TypeId.ServiceConfig;
            }
        }

        /// <summary>
        /// Return the identifier for this object.
        /// </summary>
        /// <returns></returns>
        public override MelrefenObjectId GetId()
        {
            // The id is rebuilt from the properties on every call. Changing ServiceConfigType,
            // ConfigID_DBA or ConfigID_String therefore changes the identity that GetId reports
            // for this object.
            return ServiceConfigId.Create(ServiceConfigType, ConfigID_DBA, ConfigID_String);
        }

        public ServiceConfigType ServiceConfigType { get; set; }

        public string ConfigID_DBA {get;set;} 
        public string ConfigID_String{get;set;} 
        public string Username { get; set; }
        public string Password { get; set; }
        public string eMail { get; set; }

        public string HostURL { get; set; }
        public int HostPort { get; set; }
        /// <summary>
        /// This array and the other array properties can only be assigned inside the class, so
        /// their lengths are fixed by the constructor below.
        /// </summary>
        public string[] Path { get; private set; }
        public string[] IdentityString { get; private set; }
        public int[] IdentityNumber { get; private set; }
        public string SSHPrivateKey { get; set; }
        public string SSHPublicKey { get; set; }

        public string AddressantName { get; set; }
        public string[] Address { get; private set; }
        public string ZipCode { get; set; }
        public string PostOffice { get; set; }
        public string[] BankAccountNumber { get; private set; }

        public DateTime ServiceDate { get; set; }
        public string[] DivParmString { get; private set; }
        public int[] DivParm { get; private set; }

        /// <summary>
        /// Path, IdentityString, IdentityNumber, Address and BankAccountNumber get three slots
        /// each, and DivParmString and DivParm get five. String slots start as null and int slots
        /// start as 0. An index past these lengths, such as DivParm[5], throws
        /// IndexOutOfRangeException.
        /// </summary>
        public ServiceConfig()
        {
            Path = new string[3];
            IdentityString = new string[3];
            IdentityNumber = new int[3];
            Address = new string[3];
            BankAccountNumber = new string[3];
            DivParmString = new string[5];
            DivParm = new int[5];
        }
    }
}
