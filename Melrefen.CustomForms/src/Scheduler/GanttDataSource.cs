/*
 * Holds the behaviour shared by the Gantt views. By default these views do not create or save
 * appointments: LagNyAvtale returns null and LagreAvtale returns false, and GrovPlanDataSource
 * overrides LagreAvtale. After a save the appointments are redrawn. Each appointment is placed on
 * the row given by its order and job numbers. AddTimeLineButton gives subclasses a "Vis" menu for
 * choosing a year, month or week scale.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;

namespace Melrefen.CustomForms.Scheduler
{
    /// <summary>
    /// Komponent som er basert på Gantt visning.
    /// </summary>
    public abstract class GanttDataSource : SchedulerDataSource
    {
        protected GanttDataSource(SchedulerForm form, SvgImageCollection images)
            : base(form, images) { }

        protected override Avtale LagNyAvtale(DevExpress.XtraScheduler.Appointment appointment)
        {
            return null;
        }

        protected override void EtterLagring(Avtale avtale, bool nyAvtale)
        {
            // Passes false to RefriskAvtaler, while GrovPlanDataSource passes true after its own
            // saves.
            form.RefriskAvtaler(false);
        }

        public override bool LagreAvtale(Appointment appointment)
        {
            return false;
        }

        public override void VisibleIntervalChanged(DateTime start, DateTime end)
        { }

        protected override void SetResourceId(Avtale avtale)
        {
            // Uses the same id format as the job rows built in FremdriftsPlanDataSource, so the
            // appointment shows on its job's row.
            avtale.resourceString = OrdreResourceId(avtale.OrdreNummer, avtale.JobbNummer);
        }

        public virtual void RedigerArbeidsdager()
        { }

        protected void AddTimeLineButton(RibbonPageGroup group)
        {
            AddDropdownButton(group, "Vis", IMG_VIS, new DropDownMenuItem[] {
                new DropDownMenuItem("År", () => form.SettGantTidsSkala(TimescaleDetailLevel.Aar)),
                new DropDownMenuItem("Måneder", () => form.SettGantTidsSkala(TimescaleDetailLevel.Mnd)),
                new DropDownMenuItem("Uker", () => form.SettGantTidsSkala(TimescaleDetailLevel.Uke))
                });
        }

    }
}
