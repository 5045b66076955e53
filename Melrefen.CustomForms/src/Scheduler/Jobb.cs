/*
 * Holds one job under an Ordre, which is fixed at construction. It keeps the job number, hour
 * figures, an Avtale list and nested sub-jobs; both lists start empty.
 */
using System.Collections.Generic;

namespace Melrefen.CustomForms.Scheduler {
    public class Jobb {
        public readonly Ordre ordre;
        public string JobbNummer;
        public decimal KalkulertTimeAntall;
        public decimal TimeForbrukHittil;
        public List<Avtale> avtaler = new List<Avtale>();
        public List<Jobb> underJobber = new List<Jobb>();
        public Jobb( Ordre ordre ) {
            this.ordre = ordre;
        }
    }
}
