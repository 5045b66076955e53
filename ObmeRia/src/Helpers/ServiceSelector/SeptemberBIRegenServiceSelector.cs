/*
 * Reads SeptemberBIRegenData as JSON through the base selector's string GetVersion, with dates
 * parsed in yyyy-MM-dd form.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObmeRia.Helpers.ServiceSelector
{
    internal class SeptemberBIRegenServiceSelector : BaseServiceSelector, IServiceSelector<SeptemberBIRegenData>
    {
        public SeptemberBIRegenServiceSelector(IParameters parameters) : base(parameters)
        {
            serviceType = ServiceType.SeptemberBIRegen;
        }

        /// <summary>
        /// Returns true only when the base call succeeds and the JSON yields an object. A JSON null
        /// gives false, while malformed JSON throws from JsonConvert instead of returning false.
        /// </summary>
        public bool GetVersion(RequestType requestType, out SeptemberBIRegenData data)
        {
            data = null;
            string json;
            if (GetVersion(requestType, out json))
            {
                data = JsonConvert.DeserializeObject<SeptemberBIRegenData>(json, new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd" });
            }
            return data != null;
        }

        public void SetVersion(RequestType requestType, SeptemberBIRegenData version)
        {
        }
    }
}
