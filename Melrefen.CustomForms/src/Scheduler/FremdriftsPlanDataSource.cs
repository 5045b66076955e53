/*
 * Shows the plan for one order as a Gantt chart, one row per job. InitialRead asks the subclass
 * for the order through LesOrdre, then adds a row for each job, that job's appointments and its
 * sub-jobs nested under it, working down the job tree. It then adds the order's dependencies and
 * moves the view to the earliest appointment. All of this runs inside one scheduler and storage
 * update. Subclasses supply LesOrdre and Utskrift.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;

namespace Melrefen.CustomForms.Scheduler
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Viser fremdriftsplan for en ordre.
    /// </summary>
    public abstract class FremdriftsPlanDataSource : GanttDataSource
    {
        protected FremdriftsPlanDataSource(SchedulerForm form, SvgImageCollection images)
            : base(form, images) { }

        public override SchedulerVisModus aktivVisning
        {
            get { return SchedulerVisModus.ordreFremdriftsPlan; }
        }

        public override void HentAvtaleTyper(bool refresh = false)
        {
            // The list is built only the first time, so later calls keep it whatever refresh is.
            if (fasteAvtaleTyper == null)
            {
                fasteAvtaleTyper = new List<AvtaleType>();
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Ordre_Fremdrift, Color.Cyan, "Ordre"));
            }
        }

        public override void ButtonSetup(RibbonPageGroup group)
        {
            AddButton(group, "Utskrift", IMG_PRINT, Utskrift);
            AddButton(group, "Arbeidsdager", IMG_KALENDERDAG, RedigerArbeidsdager);
            AddTimeLineButton(group);
        }

        private void LeggTilJobber(List<Jobb> jobbListe, string eierId)
        {
            foreach (var jobb in jobbListe)
            {
                // This row id is built the same way as in GanttDataSource.SetResourceId, so the
                // job's appointments added below land on this row.
                string resId = OrdreResourceId(jobb.ordre.OrdreNummer, jobb.JobbNummer);
                var res = form.CreateResource(resId, jobb.JobbNummer, eierId);
                res.CustomFields["KalkTimer"] = jobb.KalkulertTimeAntall;
                res.CustomFields["TimerHittil"] = jobb.TimeForbrukHittil;
                form.AddResource(res);

                LeggTilAvtaler(jobb.avtaler);
                // Sub-jobs get this job's id as owner, which nests them under it; top-level jobs
                // are passed a null owner.
                LeggTilJobber(jobb.underJobber, resId);
            }
        }

        protected abstract Ordre LesOrdre();
        protected abstract void Utskrift();

        public override void InitialRead(DateTime startDato)
        {
            Ordre ordre = LesOrdre();
            // If LesOrdre returns null, nothing is added and no update is begun.
            if (ordre != null)
            {
                form.BeginSchedulerUpdate();
                form.BeginStorageUpdate();
                LeggTilJobber(ordre.jobbListe, null);
                form.LeggTilAvhengigheter(ordre.avhengigheter);
                // Runs after all appointments are added, so the earliest one is known.
                form.SettStartDatoFraTidligsteAvtale();
                form.EndSchedulerUpdate();
                form.EndStorageUpdate();
            }
        }
    }
}
