/*
 * Serializable connection settings (host, port, login) plus impDef, a paslagOppdatering flag and a
 * decimal stdPaslag. Numeric fields default to zero and strings to null.
 */
using System;

namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    [Serializable]
    public class Prisknapp
    {
        public string host {get; set;}
        public int port { get; set; }
        public string username {get; set;}
        public string password { get; set; }

        public string impDef { get; set; }
        public bool paslagOppdatering { get; set; }

        public decimal stdPaslag { get; set; }
    }
}
