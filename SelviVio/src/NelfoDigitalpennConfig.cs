/*
 * Login settings with user name, password, URL and company id, all null until set. All instances
 * share one value-less id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class NelfoDigitalpennConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.NelfoDigitalpennConfig; } }
        public override MelrefenObjectId GetId() { return NelfoDigitalpennConfigId.Create(); }

        public string Username { get; set; }

        public string Password { get; set; }

        public string URL { get; set; }

        public string CompanyID { get; set; }
    }
}
