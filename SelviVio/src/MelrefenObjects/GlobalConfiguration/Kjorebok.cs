/*
 * Settings for Kjorebok: system and client credentials, a default Timekategori, and a list mapping
 * Fra–Til integer ranges to a Timekategori. The mapping is a struct, so items read from the list
 * are copies and must be written back after a change.
 */
using System.Collections.Generic;

namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public struct KmIntervallTimekategoriMapping
    {
        public int Fra { get; set; }
        public int Til { get; set; }
        public string Timekategori { get; set; }
        public bool RegistrerAntallEn { get; set; }
    }
    public class Kjorebok
    {
        public string SystemUserName { get; set; }
        public string SystemPassword { get; set; }

        public string StandardTimekategori { get; set; }

        public string ClientID { get; set; }
        public string ClientSecret { get; set; }

        public List<KmIntervallTimekategoriMapping> TimekategoriMappings { get; set; }
    }
}
