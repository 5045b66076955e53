/*
 * Settings for the driving log service: login, client credentials, a default time category and a
 * list of distance bands. Its id has no values. The band list is created with the object and
 * filled in place.
 */
using System;
using System.Collections.Generic;

namespace SelviVio
{
    /// <summary>
    /// Konfigurasjon av kjøreboktjenesten.
    /// </summary>
    [Serializable]
    public class KjørebokConfig : MelrefenObject
    {
        public override TypeId Type { get { return TypeId.KjørebokConfig; } }
        public override MelrefenObjectId GetId() { return new EmptyObjectId(TypeId.KjørebokConfig); }

        public string Brukernavn { get; set; }

        public string Passord { get; set; }

        public string StdTimekategori { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        List<KjøreIntervall> _intervaller = new List<KjøreIntervall>();

        public List<KjøreIntervall> Intervaller
        {
            get { return _intervaller; }
        }
    }
}
