/*
 * Keys service selector configs by a pair of service type and request type.
 * ServiceSelectorConfigId holds both strings, Create tags them ServiceSelectorConfig, and GetId
 * rebuilds the id from the object's properties. ToString prints the pair.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class ServiceSelectorConfigReadParam : ExtraReadParams
    {
        public ServiceSelectorConfigReadParam()
        {

        }

        
    }

    [Serializable]
    public struct ServiceSelectorConfigId
    {
        public readonly string serviceType;
        public readonly string requestType;
        
        public ServiceSelectorConfigId(string serviceType, string requestType)
        {
            this.serviceType = serviceType;
            this.requestType = requestType;
        }

        public static MelrefenObjectId<ServiceSelectorConfigId> Create(string serviceType, string requestType)
        {
            return new MelrefenObjectId<ServiceSelectorConfigId>(TypeId.ServiceSelectorConfig, new ServiceSelectorConfigId(serviceType, requestType));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref ServiceSelectorConfigId IdValues)
        {
            return MelrefenObjectId<ServiceSelectorConfigId>.TryGetValues(Id, ref IdValues);
        }

        /// <summary>
        /// string.Format prints null as empty. Example: ("Mail", "Send") gives "Mail - Send", and
        /// ("Mail", null) gives "Mail - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", serviceType, requestType);
        }

    }

    [Serializable]
    public class ServiceSelectorConfig : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.ServiceSelectorConfig;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return ServiceSelectorConfigId.Create(serviceType, requestType);
        }


                
        /// <summary>
        /// version plays no part in GetId, so configs that differ only in version share the same
        /// id.
        /// </summary>
        public string version { get; set; }
        public string serviceType { get; set; }
        public string requestType { get; set; }
    }
    


}
