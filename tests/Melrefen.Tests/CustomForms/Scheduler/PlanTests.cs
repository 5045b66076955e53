/*
 * Drives the scheduler form with three kinds of data source: the in-memory staff plan, a rough
 * activity plan and a progress plan for one order's jobs. Vis runs each form in its own message
 * loop and performs the test steps from the Shown event. It closes the form when the steps end and
 * rethrows any failure once the loop has finished. Helpers find ribbon items by caption and
 * appointments by subject, move appointments, and type into the resource grid. The tests act as a
 * user would, then read both the form and the data source.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using Melrefen.CustomForms;
using Melrefen.CustomForms.Scheduler;
using Xunit;

namespace Melrefen.Tests.CustomFormsTests.SchedulerTests
{
    public class PlanTests
    {
        /// <summary>
        /// Shows the form with its message loop, runs the steps once it is shown, then closes it.
        /// </summary>
        static void Vis(SchedulerForm form, SchedulerDataSource plan, Action steg)
        {
            // Exceptions thrown inside the Shown handler are stored here, so the form still closes
            // and Application.Run returns.
            Exception feil = null;
            Vindu.Kjør(() =>
            {
                form.DataSource = plan;
                form.Shown += (s, e) =>
                {
                    // DoEvents first lets pending messages from showing the form run before the
                    // steps read it.
                    try { Application.DoEvents(); steg(); } catch (Exception ex) { feil = ex; }
                    form.Close();
                };
                Application.Run(form);
            });
            // ExceptionDispatchInfo rethrows the stored exception with its original stack trace,
            // on the test's side of the loop.
            if (feil != null) ExceptionDispatchInfo.Capture(feil).Throw();
        }

        static BarItem Knapp(SchedulerForm form, string tekst)
        {
            // Items are searched in the ribbon's bar manager, and the first item with that caption
            // is taken.
            return form.Controls.OfType<RibbonControl>().Single().Manager.Items.First(i => i.Caption == tekst);
        }

        static Appointment Avtale(SchedulerForm form, string tekst)
        {
            // Single fails if no appointment has that subject or if more than one does.
            return form.schedulerControl.Storage.Appointments.Items.Single(a => a.Subject == tekst);
        }

        static void Flytt(Appointment avtale, TimeSpan tid, string ressurs)
        {
            // BeginUpdate and EndUpdate group the start, end and resource changes into one update
            // of the appointment.
            avtale.BeginUpdate();
            avtale.Start += tid;
            avtale.End += tid;
            avtale.ResourceId = ressurs;
            avtale.EndUpdate();
        }

        /// <summary>
        /// Types the text into the resource list's cell (row by a cell's text, column by its header) and leaves it.
        /// </summary>
        static void Skriv(SchedulerForm form, string rad, string kolonne, string tekst)
        {
            var liste = Vindu.Alle(form).OfType<DataGridView>().Single();
            var rader = liste.Rows.Cast<DataGridViewRow>();
            // The row is the one with any cell equal to rad, and the column is the one with that
            // header text.
            liste.CurrentCell = rader.Single(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, rad))).Cells[liste.Columns.Cast<DataGridViewColumn>().Single(k => k.HeaderText == kolonne).Index];
            Assert.True(liste.BeginEdit(true));
            liste.EditingControl.Text = tekst;
            // Both the start and the end of the edit are asserted, so a grid that refuses either
            // one fails here.
            Assert.True(liste.EndEdit());
        }

        [Fact]
        public void Personalplan_viser_medarbeiderne_og_lagrer_flytter_og_sletter_avtaler()
        {
            var form = new SchedulerForm();
            var plan = new Personalplan(form, SchedulerVisModus.medarbeiderListe);
            DateTime idag = DateTime.Today;
            plan.Medarbeidere.Add(new Medarbeider { MedarbeiderNummer = 1, Navn = "Kari", AvdelingId = 1 });
            // This employee has quit, so at first only the other employee's row is visible.
            plan.Medarbeidere.Add(new Medarbeider { MedarbeiderNummer = 2, Navn = "Ola", AvdelingId = 1, Sluttet = true });
            plan.Lagret.Add(new Avtale { avtaleId = 1, MedarbeiderNummer = 1, Beskrivelse = "Service", start = idag.AddHours(8), slutt = idag.AddHours(10) });
            // This appointment lies a year ahead, outside the range the plan loads, so it must not
            // appear.
            plan.Lagret.Add(new Avtale { avtaleId = 2, MedarbeiderNummer = 1, Beskrivelse = "Neste år", start = idag.AddYears(1), slutt = idag.AddYears(1).AddHours(1) });
            plan.Lagret.Add(new Avtale { avtaleId = 3, MedarbeiderNummer = 2, Beskrivelse = "Montering", start = idag.AddHours(9), slutt = idag.AddHours(12) });
            Vis(form, plan, () =>
            {
                Assert.Equal(new object[] { "M01" }, form.ResourceList.Items.Where(r => r.Visible).Select(r => r.Id));
                Assert.DoesNotContain(form.schedulerControl.Storage.Appointments.Items, a => a.Subject == "Neste år");
                Assert.Equal("M01", Avtale(form, "Service").ResourceId);

                // Opening the edit form goes through RedigerAvtale, which sets the description,
                // and then through LagreAvtale, which stores it with a new id.
                form.schedulerControl.ShowEditAppointmentForm(new Appointment { Start = idag.AddHours(12), End = idag.AddHours(13), ResourceId = "M01" });
                Assert.Contains(plan.Lagret, a => a.Beskrivelse == "Befaring" && a.MedarbeiderNummer == 1 && a.start == idag.AddHours(12));
                Assert.Equal("M01", Avtale(form, "Befaring").ResourceId);
                // An appointment that could not be saved does not show in the plan.
                plan.LagringFeiler = true;
                form.schedulerControl.ShowEditAppointmentForm(new Appointment { Start = idag.AddHours(14), End = idag.AddHours(15), ResourceId = "M01" });
                // Still only one Befaring: the second appointment, whose save failed, was not kept
                // in the form.
                Assert.Single(form.schedulerControl.Storage.Appointments.Items, a => a.Subject == "Befaring");
                plan.LagringFeiler = false;

                // Moving the appointment forward a day is expected to reach the store, so id 1
                // then starts at 08:00 the next day.
                Flytt(Avtale(form, "Service"), TimeSpan.FromDays(1), "M01");
                Assert.Equal(idag.AddDays(1).AddHours(8), plan.Lagret.Single(a => a.avtaleId == 1).start);
                Avtale(form, "Service").Delete();
                Assert.DoesNotContain(plan.Lagret, a => a.avtaleId == 1);
                Assert.DoesNotContain(form.schedulerControl.Storage.Appointments.Items, a => a.Subject == "Service");

                // Those who have quit: Ola's appointment lies on his row, and moving it keeps it his.
                Knapp(form, "Vis sluttede").PerformClick();
                Assert.Equal(new object[] { "M12" }, form.ResourceList.Items.Where(r => r.Visible).Select(r => r.Id));
                Assert.Equal("M12", Avtale(form, "Montering").ResourceId);
                Flytt(Avtale(form, "Montering"), TimeSpan.FromHours(1), "M12");
                // Moving the appointment within that row keeps employee 2 as its owner in the
                // store.
                Assert.Equal(2, plan.Lagret.Single(a => a.avtaleId == 3).MedarbeiderNummer);

                Knapp(form, "Timer").PerformClick();
                Assert.IsType<SchedulerTimescaleHour>(form.schedulerControl.TimelineView.GetBaseTimeScale());
                Knapp(form, "Mine avtaler").PerformClick();
                Assert.Equal(SchedulerViewType.Month, form.schedulerControl.ActiveViewType);
                // Only Befaring remains. Service was deleted, and Montering belongs to the
                // employee who quit, not to the first, logged-in employee.
                Assert.Equal(new[] { "Befaring" }, form.schedulerControl.Storage.Appointments.Items.Select(a => a.Subject));
            });
        }

        [Fact]
        public void Grovplan_viser_aktivitetene_under_sine_eiere_og_legger_til_en_ny()
        {
            var form = new SchedulerForm();
            var plan = new Grovplan(form);
            DateTime start = new DateTime(2026, 3, 2);
            // Each tuple holds an id, an owner id (null at the top level), a subject, a start and
            // a number. Graving has owner 1 and so is expected as resource 1:2.
            plan.Aktiviteter.Add(Tuple.Create("1", (string)null, "Grunnarbeid", start, 10));
            plan.Aktiviteter.Add(Tuple.Create("2", "1", "Graving", start, 4));
            plan.Aktiviteter.Add(Tuple.Create("3", (string)null, "Muring", start.AddDays(10), 5));
            Vis(form, plan, () =>
            {
                Assert.Equal(SchedulerViewType.Gantt, form.schedulerControl.ActiveViewType);
                Assert.Equal("1", form.FindResource("1:2").ParentId);
                Assert.Equal("1:2", Avtale(form, "Graving").ResourceId);
                Assert.Equal(start, form.schedulerControl.Start);

                Flytt(Avtale(form, "Muring"), TimeSpan.FromDays(7), "3");
                // Muring starts 10 days after start. Moved 7 more days, its Start Dato field must
                // show the date of day 17.
                Assert.Equal(start.AddDays(17).ToShortDateString(), form.FindResource("3").CustomFields["Start Dato"]);

                // Typed staffing goes to the plan's own check: a number is saved, text is not.
                Skriv(form, "Muring", "Bemanning", "4");
                Skriv(form, "Muring", "Bemanning", "tre");
                Assert.Equal(4, form.FindResource("3").CustomFields["Bemanning"]);
                Skriv(form, "Muring", "AntTimer", "8");
                Assert.Equal(4, form.FindResource("3").CustomFields["Bemanning"]);

                // The focused node decides where the new subactivity goes: under 1, as resource
                // 1:4.
                form.SetFocusedNode(form.FindResource("1"));
                var meny = (PopupMenu)((BarButtonItem)Knapp(form, "Ny")).DropDownControl;
                meny.ShowPopup(Point.Empty);
                meny.ItemLinks.Single(l => l.Item.Caption == "Ny underaktivitet").Item.PerformClick();
                Assert.Equal("1", form.FindResource("1:4").ParentId);
                Assert.Equal("1:4", Avtale(form, "Ny").ResourceId);
            });
        }

        [Fact]
        public void Grovplan_viser_underaktivitetene_til_en_eier_uten_avtale()
        {
            var form = new SchedulerForm();
            var plan = new Grovplan(form);
            // The owner has a null subject and a zero number. Its child is still expected as
            // resource 1:2 under it.
            plan.Aktiviteter.Add(Tuple.Create("1", (string)null, (string)null, new DateTime(2026, 3, 2), 0));
            plan.Aktiviteter.Add(Tuple.Create("2", "1", "Graving", new DateTime(2026, 3, 2), 4));
            Vis(form, plan, () =>
            {
                Assert.Equal("1", form.FindResource("1:2").ParentId);
                Assert.Equal("1:2", Avtale(form, "Graving").ResourceId);
            });
        }

        /// <summary>
        /// Scales as a user's setup gives them: the day from 07:00 with no end, Saturdays and Sundays hidden.
        /// </summary>
        [Fact]
        public void Tidsskalaen_runder_skjulte_timer_og_helgen_ned_til_dagen_foer()
        {
            var dager = new SchedulerTimescaleDay(new SchedulerTimescaleSetup(TimescaleDetailLevel.Dag) { hideWeekends = true, hideHolidays = true });
            // With weekends hidden, noon on a Sunday floors to the Friday before.
            Assert.Equal(new DateTime(2026, 3, 6), dager.Floor(new DateTime(2026, 3, 8, 12, 0, 0)));
            // The hour scale hides the hours before 07:00 and the weekends. A Tuesday at 06:30
            // floors to 23:00 on the Monday before, and a Saturday at 10:00 floors to 23:00 on the
            // Friday.
            var timer = new SchedulerTimescaleHour(new SchedulerTimescaleSetup(TimescaleDetailLevel.Time) { CompressedBefore = new DateTime(1, 1, 1, 7, 0, 0), hideWeekends = true, hideHolidays = true });
            Assert.Equal(new DateTime(2026, 3, 2, 23, 0, 0), timer.Floor(new DateTime(2026, 3, 3, 6, 30, 0)));
            Assert.Equal(new DateTime(2026, 3, 6, 23, 0, 0), timer.Floor(new DateTime(2026, 3, 7, 10, 0, 0)));
        }

        [Fact]
        public void Fremdriftsplan_viser_ordrens_jobber_med_avhengigheter()
        {
            var form = new SchedulerForm();
            var plan = new Fremdriftsplan(form);
            DateTime start = new DateTime(2026, 4, 6);
            var ordre = new Ordre { OrdreNummer = 42, KundeNavn = "Hansen" };
            var rør = new Jobb(ordre) { JobbNummer = "1", KalkulertTimeAntall = 20 };
            var bad = new Jobb(ordre) { JobbNummer = "2" };
            rør.underJobber.Add(new Jobb(ordre) { JobbNummer = "1.1" });
            rør.avtaler.Add(new Avtale { avtaleId = 7, avtaleType = 1100, OrdreNummer = 42, JobbNummer = "1", Beskrivelse = "Rør", start = start, slutt = start.AddDays(3) });
            bad.avtaler.Add(new Avtale { avtaleId = 8, avtaleType = 1100, OrdreNummer = 42, JobbNummer = "2", Beskrivelse = "Bad", start = start.AddDays(3), slutt = start.AddDays(8) });
            ordre.jobbListe.Add(rør);
            ordre.jobbListe.Add(bad);
            // A dependency from appointment 7, Rør, to appointment 8, Bad, which starts when Rør
            // ends.
            ordre.avhengigheter.Add(new Avhengighet(7, 8));
            plan.Ordre = ordre;
            Vis(form, plan, () =>
            {
                Assert.Equal(SchedulerViewType.Gantt, form.schedulerControl.ActiveViewType);
                // Resource ids are expected as O, the order number, a colon and the job number.
                // The sub-job follows its parent job in the list.
                Assert.Equal(new object[] { "O42:1", "O42:1.1", "O42:2" }, form.ResourceList.Items.Select(r => r.Id));
                Assert.Equal("O42:1", form.FindResource("O42:1.1").ParentId);
                // The job's KalkulertTimeAntall of 20 is expected in the KalkTimer field as the
                // decimal 20m.
                Assert.Equal(20m, form.FindResource("O42:1").CustomFields["KalkTimer"]);
                Assert.Equal("O42:2", Avtale(form, "Bad").ResourceId);
                var avhengighet = form.schedulerControl.Storage.AppointmentDependencies.Items.Single();
                Assert.Equal(new object[] { 7, 8 }, new[] { avhengighet.ParentId, avhengighet.DependentId });
                // The view is expected to begin at start, which is the first appointment's start.
                Assert.Equal(start, form.schedulerControl.Start);
                Knapp(form, "Måneder").PerformClick();
                // The Måneder button is expected to give the Gantt view a week base scale.
                Assert.IsType<TimeScaleWeek>(form.schedulerControl.GanttView.GetBaseTimeScale());
            });
        }
    }
}
