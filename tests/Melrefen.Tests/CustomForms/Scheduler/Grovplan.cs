/*
 * A GrovPlanDataSource for tests that keeps activities as tuples of id, owner id, text, start and
 * days. LesAktiviteter builds the activity tree from them on each call. Ny appends a tuple,
 * LagreAvtale writes an appointment's new start back into its tuple, and RefriskAktivitet copies
 * it out again. List position plus one serves as both aktivitetDba and avtaleId, which is how each
 * of these methods finds its tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrefen.CustomForms;
using Melrefen.CustomForms.Scheduler;

namespace Melrefen.Tests.CustomFormsTests.SchedulerTests
{
    /// <summary>
    /// A rough plan whose activities (number, owner's number, text, start, days) are kept in a list; one without text has no appointment.
    /// </summary>
    class Grovplan : GrovPlanDataSource
    {
        /// <summary>
        /// An owner must come before its children in the list. LesAktiviteter looks up alle[owner
        /// id] when it reaches the child, and an unknown id throws KeyNotFoundException.
        /// </summary>
        public List<Tuple<string, string, string, DateTime, int>> Aktiviteter = new List<Tuple<string, string, string, DateTime, int>>();

        public Grovplan(SchedulerForm form) : base(form, Images.GetModernImageList()) { }

        protected override List<GrovPlanAktivitet> LesAktiviteter()
        {
            var alle = new Dictionary<string, GrovPlanAktivitet>();
            var rot = new List<GrovPlanAktivitet>();
            for (int i = 0; i < Aktiviteter.Count; i++)
            {
                var a = Aktiviteter[i];
                // Position i gives dba i+1, so the third tuple gets 3. varighet is the day count
                // from the tuple.
                var aktivitet = new GrovPlanAktivitet(a.Item1) { aktivitetDba = (ulong)i + 1, varighet = a.Item5 };
                // Root appointments get type 1200 and sub-activity appointments 1203. The end is
                // start plus the days, so 5 March with 2 days ends on 7 March.
                if (a.Item3 != null) aktivitet.avtale = new Avtale { avtaleId = i + 1, avtaleType = a.Item2 == null ? 1200 : 1203, Beskrivelse = a.Item3, start = a.Item4, slutt = a.Item4.AddDays(a.Item5) };
                // A null owner makes a root activity; any other owner id adds it under the
                // activity already read with that id.
                if (a.Item2 == null) rot.Add(aktivitet); else alle[a.Item2].LeggTilUnderAktivitet(aktivitet);
                // Registered by id after placement so later tuples can name it as owner; a
                // repeated id replaces the earlier entry.
                alle[a.Item1] = aktivitet;
            }
            return rot;
        }

        protected override List<GrovPlanNyCmd> GetNyCommands(GrovPlanAktivitet aktivitet)
        {
            var cmds = new List<GrovPlanNyCmd> { new GrovPlanNyCmd(1, "Ny aktivitet") };
            // Command 100 carries the selected activity's dba, so Ny knows where the sub-activity
            // goes.
            if (aktivitet != null) cmds.Add(new GrovPlanNyCmd(100, aktivitet.aktivitetDba, "Ny underaktivitet"));
            return cmds;
        }

        protected override bool Ny(GrovPlanNyCmd cmd)
        {
            // dba 0 means no owner. Otherwise dba minus one is the list index, so dba 2 takes its
            // owner id from Aktiviteter[1].
            string eier = cmd.eierDba == 0 ? null : Aktiviteter[(int)cmd.eierDba - 1].Item1;
            // The new id is the list count after adding, as text, so the fourth activity gets "4".
            // Its text "Ny" makes it get an appointment on the next read.
            Aktiviteter.Add(Tuple.Create((Aktiviteter.Count + 1).ToString(), eier, "Ny", DateTime.Today, 1));
            return true;
        }

        protected override bool LagreAvtale(Avtale avtale)
        {
            var a = Aktiviteter[avtale.avtaleId - 1];
            // Only the start is stored; the day count stays, so the end is worked out again from
            // start and days.
            Aktiviteter[avtale.avtaleId - 1] = Tuple.Create(a.Item1, a.Item2, a.Item3, avtale.start, a.Item5);
            return true;
        }

        protected override void RefriskAktivitet(GrovPlanAktivitet aktivitet)
        {
            // Needs an appointment, so it only works for activities whose tuple has text. The
            // start comes from the tuple that LagreAvtale updated.
            aktivitet.avtale.start = Aktiviteter[aktivitet.avtale.avtaleId - 1].Item4;
            // The end comes from the activity's varighet, not from the tuple, so both must agree.
            aktivitet.avtale.slutt = aktivitet.avtale.start.AddDays((double)aktivitet.varighet);
        }

        protected override bool SlettAvtale(int avtaleId) { return true; }
        protected override bool RedigerAvtale(Avtale avtale, bool readOnly) { return false; }
        protected override bool SettUtstrekning() { return false; }
        protected override void VisStandardAktiviteter() { }
        protected override void VisAvdelinger() { }
        protected override void VisRessursPlan() { }
        protected override void Utskrift() { }
        protected override bool LagreAktivitetsData(GrovPlanAktivitet aktivitet) { return true; }
        public override void CloseParentPage() { }
    }
}
