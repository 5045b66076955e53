/*
 * Backs a staff plan for the scheduler tests with in-memory lists. LesAvtaler copies matching
 * entries out of Lagret, and LagreAvtale and SlettAvtale write back into it. The other hooks
 * return fixed values or do nothing. Tests fill Medarbeidere and Lagret before the form is shown
 * and set LagringFeiler to make saves fail. Copies are made in both directions, so the scheduler
 * and the stored list never share an Avtale object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler;
using Melrefen.CustomForms;
using Melrefen.CustomForms.Scheduler;

namespace Melrefen.Tests.CustomFormsTests.SchedulerTests
{
    /// <summary>
    /// A staff plan over employees and appointments kept in lists, as a caller's data source reads and saves them.
    /// </summary>
    class Personalplan : PersonalPlanDataSource
    {
        public List<Medarbeider> Medarbeidere = new List<Medarbeider>();
        public List<Avtale> Lagret = new List<Avtale>();
        public bool LagringFeiler;
        /// <summary>
        /// Ids for new appointments start after 100, so the first one given out is 101. This keeps
        /// them apart from the small ids the tests give their stored appointments.
        /// </summary>
        int nesteId = 100;

        public Personalplan(SchedulerForm form, SchedulerVisModus visning) : base(form, Images.GetModernImageList(), visning) { }

        /// <summary>
        /// Only these six fields are carried over into the copy.
        /// </summary>
        static Avtale Kopi(Avtale a)
        {
            return new Avtale { avtaleId = a.avtaleId, avtaleType = a.avtaleType, start = a.start, slutt = a.slutt, Beskrivelse = a.Beskrivelse, MedarbeiderNummer = a.MedarbeiderNummer };
        }

        protected override List<Avtale> LesAvtaler(Medarbeider medarbeider, DateTime startDato, DateTime sluttDato)
        {
            // An appointment is read if it overlaps the range at all, with the ends included. For
            // example, one whose slutt equals startDato is still returned.
            return Lagret.Where(a => a.MedarbeiderNummer == medarbeider.MedarbeiderNummer && a.slutt >= startDato && a.start <= sluttDato).Select(Kopi).ToList();
        }

        protected override bool LagreAvtale(Avtale avtale)
        {
            // A failed save changes nothing, not even the id of a new appointment.
            if (LagringFeiler) return false;
            // An id of 0 marks a new appointment. It gets the next id, and the caller's object
            // keeps that id afterwards.
            if (avtale.avtaleId == 0) avtale.avtaleId = ++nesteId;
            // Removing before adding turns a save of an existing id into a replacement, so a moved
            // appointment keeps a single entry with its new times.
            Lagret.RemoveAll(a => a.avtaleId == avtale.avtaleId);
            Lagret.Add(Kopi(avtale));
            return true;
        }

        /// <summary>
        /// Returns true only if an entry with that id was stored.
        /// </summary>
        protected override bool SlettAvtale(int avtaleId) { return Lagret.RemoveAll(a => a.avtaleId == avtaleId) > 0; }
        /// <summary>
        /// Stands in for the edit dialog: every edited appointment gets this description and counts
        /// as accepted.
        /// </summary>
        protected override bool RedigerAvtale(Avtale avtale, bool readOnly) { avtale.Beskrivelse = "Befaring"; return true; }
        protected override List<MedarbeiderAvdeling> LesAlleAvdelinger() { return new List<MedarbeiderAvdeling> { new MedarbeiderAvdeling(1, "Service") }; }
        protected override List<Medarbeider> LesAlleMedarbeidere(bool sorterPaaNummer) { return Medarbeidere.ToList(); }
        /// <summary>
        /// The first employee in the list is the logged-in one. An empty list makes this throw.
        /// </summary>
        protected override Medarbeider LesPåloggetMedarbeider() { return Medarbeidere[0]; }
        protected override List<SchedulerTimescaleSetup> LesStdTidsSkalaOppsett()
        {
            return new List<SchedulerTimescaleSetup> { new SchedulerTimescaleSetup(TimescaleDetailLevel.Dag) { stdId = 1, Description = "Dager" } };
        }
        /// <summary>
        /// The description is just the detail level's name.
        /// </summary>
        protected override SchedulerTimescaleSetup TimeScaleSetup(TimescaleDetailLevel detailLevel) { return new SchedulerTimescaleSetup(detailLevel) { Description = detailLevel.ToString() }; }
        protected override SchedulerTimescaleSetup TimeScaleSetup() { return TimeScaleSetup(TimescaleDetailLevel.Dag); }
        protected override List<AvtaleType> LesAvtaleTyper() { return null; }
        protected override List<Ordre> LesOrdrer(int maxAntall) { return null; }
        protected override Ordre LesOrdre(int ordreNummer) { return null; }
        protected override bool OppdaterOrdreDato(int ordrenummer, DateTime startDato, DateTime sluttDato) { return false; }
        protected override bool LagreHovedansvarlig(int medarbeiderNummer, bool erHovedansvarlig) { return true; }
        protected override bool LagreFerdigStatus(int medarbeiderNummer, bool ferdig) { return true; }
        protected override bool SlettOrdreBemanning(Medarbeider medarbeider) { return true; }
        protected override bool LeggTilDeltaker(Medarbeider medarbeider) { return true; }
        protected override void LagreOutlookId(List<Avtale> avtaler) { }
        protected override void OutlookImportMessage(int num) { }
        protected override void OutlookExportMessage(int num) { }
        protected override string GetSelectedSkinName() { return null; }
        public override bool RedigerKonfigurasjon() { return false; }
        public override void RedigerEgendefinerteFelt() { }
        public override int GetBrukerValgOppsett() { return 0; }
        public override bool LagreBrukerValg() { return true; }
        public override void UtskriftGrafiskPlan() { }
        public override Avtale OpprettNyAvtaleMotOrdre(bool NyOrdre, Medarbeider medarbeider, DateTime start, DateTime slutt) { return null; }
        public override void RedigerArbeidsdager() { }
        /// <summary>
        /// Exactly one holiday is added, in the current year.
        /// </summary>
        public override void LesAlleFridager(WorkDaysCollection workDays) { workDays.Add(new Holiday(new DateTime(DateTime.Today.Year, 5, 17), "Grunnlovsdag")); }
        public override void RefriskAvtale(Avtale avtale) { }
        public override void CloseParentPage() { }
    }
}
