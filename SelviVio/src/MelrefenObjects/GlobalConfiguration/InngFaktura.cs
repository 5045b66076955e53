/*
 * Settings section holding a list of Oppdragskonto entries; the list is null until assigned.
 */
using System.Collections.Generic;

namespace SelviVio.MelrefenObjects.GlobalConfiguration
{
    public class InngFaktura
    {
        public List<Oppdragskonto> Oppdragskontoer { get; set; }
    }
}
