/*
 * Login settings with user name, password and e-mail, all starting as empty strings rather than
 * null. Its id has no values, so all instances share one id.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class In4moConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.In4moConfig; } }
        public override MelrefenObjectId GetId() { return In4moConfigId.Create(); }

        public string Username { get; set; }

        public string Password { get; set; }

        public string EMail { get; set; }

        public In4moConfig()
        {
            Username = "";
            Password = "";
            EMail = "";
        }
    }
}
