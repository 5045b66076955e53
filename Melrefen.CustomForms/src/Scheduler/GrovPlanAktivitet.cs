/*
 * Builds a tree of activities. Each node keeps its own refNr, an optional Avtale, hour and
 * staffing figures, and links to its owner and its children.
 */
using System;
using System.Collections.Generic;

namespace Melrefen.CustomForms.Scheduler {
    public class GrovPlanAktivitet {
        public readonly string refNr;
        public UInt64 aktivitetDba;
        public Avtale avtale;
        public decimal antTimer;
        public decimal varighet;
        public int StdBemanning;
        public GrovPlanAktivitet eierAktivitet;
        public List<GrovPlanAktivitet> underAktiviteter;
        /// <summary>
        /// Joins refNr values from the root down, separated by colons. For example, root "A" with
        /// child "B" gives "A:B" for the child.
        /// </summary>
        public string referanse => eierAktivitet != null ? $"{eierAktivitet.referanse}:{refNr}" : refNr;
        /// <summary>
        /// Sets both directions of the link. The child's owner is overwritten, but it is not
        /// removed from a previous owner's list.
        /// </summary>
        public void LeggTilUnderAktivitet( GrovPlanAktivitet underAktivitet ) {
            underAktivitet.eierAktivitet = this;
            underAktiviteter.Add( underAktivitet );
        }
        public GrovPlanAktivitet( string refNr ) {
            this.refNr = refNr;
            underAktiviteter = new List<GrovPlanAktivitet>();
        }
    }
}
