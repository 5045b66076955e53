/*
 * Runs the rough-plan Gantt window. The subclass supplies a tree of activities through
 * LesAktiviteter. InitialRead walks that tree and adds a row for each activity and, where an
 * activity has an appointment, that appointment. It also fills _aktivitetPerAvtaleId, which the
 * lookups, the grid cell edits, refreshes and deletes rely on afterwards. The "Ny" menu is rebuilt
 * from the subclass's commands each time it opens, and a command that succeeds causes a full
 * rebuild: the calendar is cleared and InitialRead runs again. Saving data, printing and the extra
 * views are left to the subclass.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraScheduler;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace Melrefen.CustomForms.Scheduler
{
    /// <summary>
    /// Håndterer GrovPlan vinduet
    /// </summary>
    public abstract class GrovPlanDataSource : GanttDataSource
    {
        /// <summary>
        /// Maps appointment id to its activity. Only activities that have an appointment are
        /// stored, so every activity found through this map has a non-null avtale.
        /// </summary>
        private Dictionary<int, GrovPlanAktivitet> _aktivitetPerAvtaleId = new Dictionary<int, GrovPlanAktivitet>();

        protected GrovPlanDataSource(SchedulerForm form, SvgImageCollection images) : base(form, images) { }

        public override SchedulerVisModus aktivVisning { get { return SchedulerVisModus.tilbudGrovPlan; } }

        protected GrovPlanAktivitet FinnAktivitet(int avtaleId)
        {
            GrovPlanAktivitet aktivitet = null;
            if (_aktivitetPerAvtaleId.TryGetValue(avtaleId, out aktivitet)) return aktivitet;
            return null;
        }

        /// <summary>
        /// Finds an activity by its row id with a linear scan of the map values. Activities without
        /// an appointment are never found here.
        /// </summary>
        private GrovPlanAktivitet FinnAktivitet(string resourceString)
        {
            foreach (var a in _aktivitetPerAvtaleId.Values)
            {
                if (a.referanse == resourceString) return a;
            }
            return null;
        }

        protected GrovPlanAktivitet FinnAktivitet(Avtale avtale)
        {
            if (avtale != null) return FinnAktivitet(avtale.avtaleId);
            return null;
        }

        /// <summary>
        /// Returns the activity on the row selected in the form, or null when no row is selected.
        /// </summary>
        private GrovPlanAktivitet FinnValgtAktivitet()
        {
            string resStr = form.GetSelectedResourceString();
            if (!string.IsNullOrEmpty(resStr)) return FinnAktivitet(resStr);
            return null;
        }

        public override void HentAvtaleTyper(bool refresh = false)
        {
            // Built once; the four types give each kind of row its own colour.
            if (fasteAvtaleTyper == null)
            {
                fasteAvtaleTyper = new List<AvtaleType>();
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Grovplan_Aktivitet, Color.Cyan, "Aktivitet"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Grovplan_EierAktivitet, Color.LightGreen, "Eier-aktivitet"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Grovplan_Avdeling, Color.Green, "Avdeling"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Grovplan_Milepæl, Color.White, "Milepæl"));
            }
        }

        public override void ButtonSetup(RibbonPageGroup group)
        {
            AddDropdownButton(group, "Ny", IMG_NY, NyMenu_BeforePopup);
            AddButton(group, "Slett", IMG_SLETT, SlettAktivitet);
            AddButton(group, "Utskrift", IMG_PRINT, Utskrift);
            AddButton(group, "Arbeidsdager", IMG_KALENDERDAG, RedigerArbeidsdager);
            AddButton(group, "Jobber", IMG_GROVPLAN, VisStandardAktiviteter);
            AddButton(group, "Avdelinger", IMG_AVDELING, VisAvdelinger);
            AddButton(group, "Ressursplan", IMG_BARCHART, VisRessursPlan);
            AddButton(group, "Sett utstrekning", IMG_UTSTREKNING, SettUtstrekning_BtnFunc);
            AddTimeLineButton(group);
        }

        private GrovPlanAktivitet FinnAktivAktivitet()
        {
            string resStr = form.GetSelectedResourceString();
            if (!string.IsNullOrEmpty(resStr)) return FinnAktivitet(resStr);
            return null;
        }

        /// <summary>
        /// Runs each time the "Ny" dropdown opens. The commands offered depend on the selected
        /// activity, which may be null. An empty or null command list cancels the popup, so no
        /// empty menu is shown.
        /// </summary>
        private void NyMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            PopupMenu popup = sender as PopupMenu;
            if (popup == null) return;
            var res = FinnAktivAktivitet();
            var cmds = GetNyCommands(res);
            if (cmds == null || cmds.Count == 0)
            {
                e.Cancel = true;
            }
            else
            {
                popup.BeginUpdate();
                // Old links are cleared, because the menu is rebuilt on every opening.
                popup.ClearLinks();
                foreach (GrovPlanNyCmd cmd in cmds)
                {
                    BarButtonItem button = new BarButtonItem(popup.Manager, cmd.tekst);
                    button.Tag = cmd;
                    button.ItemClick += NyMeny_ItemClick;
                    BarItemLink link = popup.AddItem(button);
                    // A command with cmdId 100 starts a new group, which draws a separator above
                    // it.
                    if (cmd.cmdId == 100)
                    {
                        link.BeginGroup = true;
                    }
                }
                popup.EndUpdate();
            }
        }

        private void NyMeny_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item != null && e.Item.Tag != null)
            {
                GrovPlanNyCmd cmd = e.Item.Tag as GrovPlanNyCmd;
                // After a successful Ny the whole plan is reread, so new rows and appointments
                // appear.
                if (cmd != null && Ny(cmd))
                {
                    FullRefresh();
                }
            }
        }

        /// <summary>
        /// Prefers the appointment of the selected row's activity and falls back to the appointment
        /// selected in the form. Returns null if neither exists.
        /// </summary>
        protected Avtale FinnValgtAvtale()
        {
            GrovPlanAktivitet aktivitet = FinnAktivAktivitet();
            if (aktivitet != null && aktivitet.avtale != null) return aktivitet.avtale;
            Avtale valgtAvtale = form.HentValgtAvtale();
            if (valgtAvtale != null) return valgtAvtale;
            return null;
        }

        protected void SlettAktivitet()
        {
            Avtale avtale = FinnValgtAvtale();
            if (avtale != null)
            {
                // The appointment is removed from the form first, then deleted by its id.
                form.SlettAvtale(avtale);
                SlettAvtale(avtale.avtaleId);
            }
        }

        protected abstract List<GrovPlanNyCmd> GetNyCommands(GrovPlanAktivitet aktivitet);

        protected abstract bool Ny(GrovPlanNyCmd cmd);

        public override bool LagreAvtale(Appointment appointment)
        {
            var avtale = form.HentAvtale(appointment);
            // Looks up the Avtale behind the DevExpress appointment and saves it through the
            // Avtale overload. Appointments are redrawn only when that save succeeds.
            if (avtale != null && LagreAvtale(avtale))
            {
                form.RefriskAvtaler(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skal vanligvis kalles etter Lagre avtale med et enkelt avtaleobjekt
        /// </summary>
        public override void RefriskAvtale(Avtale avtale)
        {
            // Appointments that belong to no activity are ignored.
            GrovPlanAktivitet eier = FinnAktivitet(avtale.avtaleId);
            if (eier != null)
            {
                RefriskAktivitet(eier);
                // Runs after the subclass refresh, so the grid columns show the refreshed values.
                SetResourceCustomFields(eier);
            }
        }

        /// <summary>
        /// Removes both the row and the map entry. An unknown id does nothing.
        /// </summary>
        protected void FjernAktivitet(int avtaleId)
        {
            GrovPlanAktivitet aktivitet = FinnAktivitet(avtaleId);
            if (aktivitet != null)
            {
                form.RemoveResource(aktivitet.referanse);
                _aktivitetPerAvtaleId.Remove(avtaleId);
            }
        }

        private void SetResourceCustomFields(GrovPlanAktivitet aktivitet)
        {
            // Finds the row through the appointment's resource string, which LeggTilAktivitet set
            // to the activity's reference.
            Resource res = form.FindResource(aktivitet.avtale.resourceString);
            if (res != null)
            {
                SetResourceCustomFields(res, aktivitet);
            }
        }

        private void SetResourceCustomFields(Resource res, GrovPlanAktivitet aktivitet)
        {
            if (aktivitet.avtale != null)
            {
                res.CustomFields["Beskrivelse"] = aktivitet.avtale.Beskrivelse;
                // Only ordinary and owner activities get duration, hours, staffing and dates.
                // Department and milestone rows show only the description.
                if (aktivitet.avtale.avtaleType == AvtaleType.Grovplan_Aktivitet
                    || aktivitet.avtale.avtaleType == AvtaleType.Grovplan_EierAktivitet)
                {
                    res.CustomFields["Varighet"] = aktivitet.varighet;
                    res.CustomFields["AntTimer"] = aktivitet.antTimer;
                    res.CustomFields["Bemanning"] = aktivitet.StdBemanning;
                    // ToShortDateString follows the current culture.
                    res.CustomFields["Start Dato"] = aktivitet.avtale.start.ToShortDateString();
                    res.CustomFields["Slutt Dato"] = aktivitet.avtale.slutt.ToShortDateString();
                }
            }
        }

        /// <summary>
        /// Pads the chart to eight rows with empty "dummyN" rows. For example, 3 activities with
        /// appointments give 5 rows, "dummy0" to "dummy4". A count of 0, or of 8 or more, adds
        /// none. The count covers only activities that have an appointment.
        /// </summary>
        private void AddDummyResources()
        {
            int aktiviteter = _aktivitetPerAvtaleId.Count;
            if (aktiviteter > 0 && aktiviteter < 8)
            {
                int nr = 8 - aktiviteter;
                for (int i = 0; i < nr; i++)
                {
                    string dummyResId = string.Format("dummy{0}", i);
                    Resource res = form.CreateResource(dummyResId, "", null);
                    form.AddResource(res);
                }
            }
        }

        private void LeggTilRessurs(GrovPlanAktivitet aktivitet)
        {
            string eierId = null;
            string title = aktivitet.refNr;
            // When the reference number equals the row id, the title falls back to the appointment
            // description, or to an empty string if there is no appointment.
            if (title.Equals(aktivitet.referanse) && eierId == null)
            {
                if (aktivitet.avtale != null)
                    title = aktivitet.avtale.Beskrivelse;
                else
                    title = "";
            }

            // Child rows name their owner activity's reference as owner, which nests them under
            // that row.
            if (aktivitet.eierAktivitet != null) eierId = aktivitet.eierAktivitet.referanse;
            Resource res = form.CreateResource(aktivitet.referanse, title, eierId);
            if (res != null)
            {
                SetResourceCustomFields(res, aktivitet);
                form.AddResource(res);
            }
        }

        private void LeggTilAktivitet(GrovPlanAktivitet aktivitet)
        {
            // The row is created before the appointment, so the appointment has a row to land on.
            LeggTilRessurs(aktivitet);

            //Ev avtale
            if (aktivitet.avtale != null)
            {
                // Only here is the map filled, which is why only activities with appointments can
                // be looked up later.
                _aktivitetPerAvtaleId[aktivitet.avtale.avtaleId] = aktivitet;
                aktivitet.avtale.resourceString = aktivitet.referanse;
                form.LeggTilAvtale(aktivitet.avtale, false);
            }

            //Under aktiviteter:
            if (aktivitet.underAktiviteter != null && aktivitet.underAktiviteter.Count > 0)
            {
                // Depth-first: a parent's row is added before its children's rows, so each child's
                // owner id refers to a row that already exists.
                LeggTilAktiviteter(aktivitet.underAktiviteter);
            }
        }

        private void LeggTilAktiviteter(List<GrovPlanAktivitet> aktiviteter)
        {
            foreach (var a in aktiviteter)
            {
                LeggTilAktivitet(a);
            }
        }

        /// <summary>
        /// Initiell innlesning der aktivitets avtaler vil bli ikke bli registrert av SchedulerForm
        /// </summary>
        public override void InitialRead(DateTime startDato)
        {
            // Cleared first, so a rebuild through FullRefresh does not keep entries for deleted
            // activities.
            _aktivitetPerAvtaleId.Clear();
            List<GrovPlanAktivitet> aktiviteter = LesAktiviteter();
            // An empty or null activity list leaves the calendar untouched and begins no update.
            if (aktiviteter != null && aktiviteter.Count > 0)
            {
                form.BeginSchedulerUpdate();
                form.BeginStorageUpdate();
                LeggTilAktiviteter(aktiviteter);
                // Runs after all activities are added, so the map count is final.
                AddDummyResources();
                form.SettStartDatoFraTidligsteAvtale();
                form.EndStorageUpdate();
                form.EndSchedulerUpdate();
            }
        }

        private void FullRefresh()
        {
            // The calendar is emptied before rereading; otherwise the rows would be added a second
            // time.
            form.TømKalender();
            InitialRead(System.DateTime.Now);
        }

        protected abstract bool SettUtstrekning();

        protected abstract List<GrovPlanAktivitet> LesAktiviteter();

        protected abstract void VisStandardAktiviteter();

        protected abstract void VisAvdelinger();

        protected abstract void VisRessursPlan();

        protected abstract void Utskrift();

        protected abstract void RefriskAktivitet(GrovPlanAktivitet aktivitet);

        protected abstract bool LagreAktivitetsData(GrovPlanAktivitet aktivitet);

        public override void CellValueChanged(string FieldName, object Value)
        {
            // Edits apply to the activity on the selected row. Fields other than "Bemanning" and
            // "AntTimer" are ignored.
            var aktivitet = FinnValgtAktivitet();
            if (aktivitet != null)
            {
                bool cellChanged = false;
                if (FieldName == "Bemanning")
                {
                    // TryParse writes into a local, so the field keeps its value on failure.
                    int bemanning;
                    if (int.TryParse(Value.ToString(), out bemanning)) { aktivitet.StdBemanning = bemanning; cellChanged = true; }
                }
                else if (FieldName == "AntTimer")
                {
                    decimal antTimer;
                    // decimal.TryParse uses the current culture, so the decimal separator must
                    // match it; text that does not parse leaves antTimer unchanged.
                    if (decimal.TryParse(Value.ToString(), out antTimer)) { aktivitet.antTimer = antTimer; cellChanged = true; }
                }

                if (cellChanged)
                {
                    // The grid columns are refreshed only when the subclass reports a successful
                    // save.
                    if (LagreAktivitetsData(aktivitet)) SetResourceCustomFields(aktivitet);
                }
            }
        }

        private void SettUtstrekning_BtnFunc()
        {
            // The appointments are redrawn only when the subclass reports that the span was set.
            if (SettUtstrekning()) form.RefriskAvtaler(true);
        }
    }
}
