/*
 * Read option that chooses which product info service to read from.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class ProduktInfoLenkeReadParams : ExtraReadParams
    {
        public ProduktInfoTjeneste Tjeneste { get; set; }
    }
}
