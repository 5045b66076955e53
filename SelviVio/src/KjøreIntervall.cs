/*
 * One distance band, from kmFra to kmTil, mapped to a time category.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class KjøreIntervall
    {
        public int kmFra { get; set; }

        public int kmTil { get; set; }

        public string TimekategoriNr { get; set; }

        public bool RegistrerAntallEn { get; set; }
    }
}
