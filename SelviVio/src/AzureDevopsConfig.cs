/*
 * Holds Azure DevOps connection settings as one stored object. AzureDevopsConfigId has no key
 * fields, so every GetId call builds an id that carries only the AzureDevops type tag.
 * TryGetValues passes unpacking on to the generic MelrefenObjectId.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct AzureDevopsConfigId
    {
        /// <summary>
        /// Takes no arguments because the struct has no fields to fill.
        /// </summary>
        public static MelrefenObjectId<AzureDevopsConfigId> Create()
        {
            return new MelrefenObjectId<AzureDevopsConfigId>(TypeId.AzureDevops, new AzureDevopsConfigId());
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref AzureDevopsConfigId IdValues)
        {
            return MelrefenObjectId<AzureDevopsConfigId>.TryGetValues(Id, ref IdValues);
        }

    }

    [Serializable]
    public class AzureDevopsConfig : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.AzureDevops;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return AzureDevopsConfigId.Create();
        }

        public string OrganizationURI { get; set; }
        public string PersonalAccessToken { get; set; }
        public string Project { get; set; }

    }


}
