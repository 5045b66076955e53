/*
 * Hosts a DevExpress scheduler whose contents come from a SchedulerDataSource. On load the source
 * reads its data and adds its ribbon buttons, then fills the form through the public resource and
 * appointment methods. The avtaleListe map ties each calendar Appointment to its Avtale, and
 * OppdaterAppointment rewrites the appointment from that Avtale. Only start and end flow the other
 * way, through HentAvtale. User edits, deletions, key presses and tree changes go back to the
 * source through control and storage events, so DataSource must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Melrefen.CustomForms.Scheduler;

namespace Melrefen.CustomForms
{
    /// <summary>
    /// Vinduet for planene (personalplan, grovplan, fremdriftsplan): kalenderen med ressursene til venstre og
    /// båndet med knappene datakilden legger til. Datakilden leser og lagrer; vinduet holder avtalene den gir
    /// det, og sender brukerens endringer tilbake til den.
    /// </summary>
    public partial class SchedulerForm : XtraForm
    {
        /// <summary>
        /// Handlers that do not check for null assume this has been set.
        /// </summary>
        private SchedulerDataSource dataSource;
        /// <summary>
        /// Keyed by Appointment. Finding an entry by Avtale or by avtaleId scans every entry.
        /// </summary>
        private readonly Dictionary<Appointment, Avtale> avtaleListe = new Dictionary<Appointment, Avtale>();
        /// <summary>
        /// Null until ActivateTimeScaleSetup runs. SettGantTidsSkala does not change it for the
        /// year, month and week levels.
        /// </summary>
        private SchedulerTimescaleSetup aktivTidsSkala;

        public SchedulerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Datakilden som fyller planen. Settes før vinduet vises.
        /// </summary>
        public SchedulerDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        /// Hands out the storage's resource collection itself, so changes made through it bypass
        /// the form's methods.
        /// </summary>
        public ResourceStorage ResourceList
        {
            get { return schedulerStorage.Resources; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no data source the form shows empty: no view type, columns, labels or data.
            if (dataSource == null)
                return;
            // A GanttDataSource gets the Gantt view; any other source gets the timeline.
            schedulerControl.ActiveViewType = dataSource is GanttDataSource ? SchedulerViewType.Gantt : SchedulerViewType.Timeline;
            // Columns and labels are set up before InitialRead fills in resources and
            // appointments.
            LeggTilKolonner();
            SettAvtaleTyper(false);
            dataSource.InitialRead(dataSource.GetStartDate());
            dataSource.ButtonSetup(ribbonPageGroup1);
            // Redraw once after the reads and button setup. A null or unknown first resource
            // leaves the focus unchanged.
            schedulerControl.RefreshData();
            SetFocusedNode(dataSource.GetFirstAssignedResource());
            ButtonsEnable();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Runs only if no handler cancelled the close. The timer stops first so no refresh
            // starts while the user setup is saved.
            if (!e.Cancel && dataSource != null)
            {
                SetAutoRefresh(0);
                dataSource.LagreBrukerOppsett();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The source is told after the form has closed, not while closing can still be
            // cancelled.
            if (dataSource != null)
                dataSource.CloseParentPage();
        }

        /// <summary>
        /// Kolonnene i ressurslisten, etter feltene datakilden fyller for sin visning.
        /// </summary>
        private void LeggTilKolonner()
        {
            // Any view mode not listed keeps only the designer's caption column.
            switch (dataSource.aktivVisning)
            {
                case SchedulerVisModus.tilbudGrovPlan:
                    LeggTilKolonne("Beskrivelse", true);
                    LeggTilKolonne("Varighet", true);
                    LeggTilKolonne("AntTimer", false);
                    LeggTilKolonne("Bemanning", false);
                    LeggTilKolonne("Start Dato", true);
                    LeggTilKolonne("Slutt Dato", true);
                    break;
                case SchedulerVisModus.ordreFremdriftsPlan:
                    LeggTilKolonne("KalkTimer", true);
                    LeggTilKolonne("TimerHittil", true);
                    break;
                case SchedulerVisModus.bemannOrdre:
                    // One check-box editor is shared by both columns.
                    RepositoryItemCheckEdit avkrysning = new RepositoryItemCheckEdit();
                    TreeListColumn hovedAnsvarlig = LeggTilKolonne("HovedAnsvarlig", false);
                    hovedAnsvarlig.Caption = "Hovedansvarlig";
                    hovedAnsvarlig.Width = 90;
                    hovedAnsvarlig.ColumnEdit = avkrysning;
                    TreeListColumn ferdig = LeggTilKolonne("Ferdig", false);
                    ferdig.Width = 50;
                    ferdig.ColumnEdit = avkrysning;
                    break;
            }
        }

        /// <summary>
        /// En kolonne bundet til ressursenes egendefinerte felt med samme navn.
        /// </summary>
        private TreeListColumn LeggTilKolonne(string felt, bool lesebeskyttet)
        {
            // AddVisible binds the column to the resource field named felt. With felt "Varighet"
            // and lesebeskyttet true, the column is headed "Varighet", is 70 wide, and cannot be
            // edited.
            TreeListColumn kolonne = resourcesTree.Columns.AddVisible(felt);
            kolonne.Caption = felt;
            kolonne.OptionsColumn.AllowEdit = !lesebeskyttet;
            kolonne.Width = 70;
            return kolonne;
        }

        #region Ressurser
        /// <summary>
        /// Builds a resource without adding it to the storage; parentId is kept as its ParentId.
        /// </summary>
        public Resource CreateResource(string id, string caption, string parentId)
        {
            Resource resource = new Resource(id, caption);
            resource.ParentId = parentId;
            return resource;
        }

        public void AddResource(Resource resource)
        {
            schedulerStorage.Resources.Add(resource);
        }

        public Resource AddResource(string id, string caption, string parentId = null)
        {
            Resource resource = CreateResource(id, caption, parentId);
            AddResource(resource);
            return resource;
        }

        public void RemoveResource(string id)
        {
            // An unknown id does nothing.
            Resource resource = FindResource(id);
            if (resource != null)
                schedulerStorage.Resources.Remove(resource);
        }

        public Resource FindResource(string id)
        {
            return schedulerStorage.Resources.Items.GetResourceById(id);
        }

        /// <summary>
        /// Same lookup as FindResource under a second name.
        /// </summary>
        public Resource GetResourceFromId(string id)
        {
            return FindResource(id);
        }

        /// <summary>
        /// Id-en til ressursen som er valgt i ressurslisten, eller null.
        /// </summary>
        public string GetSelectedResourceString()
        {
            // The focused node's data record is the resource. No focus, or a record that is not a
            // Resource, gives null.
            Resource resource = NodeRessurs(resourcesTree.FocusedNode);
            // An id that is not a string also gives null.
            return resource != null ? resource.Id as string : null;
        }

        public void SetFocusedNode(Resource resource)
        {
            // A null resource, or one without a node in the tree, leaves the focus where it was.
            TreeListNode node = resource != null ? resourcesTree.FindNode(n => NodeRessurs(n) == resource) : null;
            if (node != null)
                resourcesTree.FocusedNode = node;
        }

        private Resource NodeRessurs(TreeListNode node)
        {
            return node != null ? resourcesTree.GetDataRecordByNode(node) as Resource : null;
        }
        #endregion

        #region Avtaler
        /// <summary>
        /// Legger avtalen inn i kalenderen på ressursen i resourceString. Med erstattEksisterende blir en avtale
        /// med samme id som alt står der oppdatert i stedet for lagt inn to ganger.
        /// </summary>
        public void LeggTilAvtale(Avtale avtale, bool erstattEksisterende = true)
        {
            Appointment appointment = null;
            // An avtaleId of 0 never matches, so each such avtale gets a new appointment even with
            // erstattEksisterende.
            if (erstattEksisterende && avtale.avtaleId != 0)
                appointment = avtaleListe.Where(a => a.Value.avtaleId == avtale.avtaleId).Select(a => a.Key).FirstOrDefault();
            if (appointment == null)
            {
                appointment = new Appointment();
                schedulerStorage.Appointments.Add(appointment);
            }
            // The indexer replaces the old Avtale of a reused appointment where Add would throw.
            avtaleListe[appointment] = avtale;
            OppdaterAppointment(appointment, avtale);
        }

        /// <summary>
        /// Overwrites every shown field with the Avtale's values, discarding calendar-side changes
        /// not read back first. The avtaleId becomes the appointment Id that dependencies refer to.
        /// </summary>
        private void OppdaterAppointment(Appointment appointment, Avtale avtale)
        {
            appointment.Id = avtale.avtaleId;
            appointment.Start = avtale.start;
            appointment.End = avtale.slutt;
            appointment.Subject = avtale.Tittel;
            appointment.Description = avtale.Beskrivelse;
            appointment.Location = avtale.Sted;
            // avtaleType must match a label TypeId loaded by SettAvtaleTyper for the appointment
            // to get that label.
            appointment.LabelKey = avtale.avtaleType;
            appointment.PercentComplete = avtale.PercentComplete;
            // resourceString is the id of the resource the appointment is shown on.
            appointment.ResourceId = avtale.resourceString;
            appointment.CustomFields["OutlookId"] = avtale.OutlookId;
        }

        private Appointment FinnAppointment(Avtale avtale)
        {
            // Finds the appointment stored for this Avtale by scanning the map; null if it is not
            // shown.
            return avtaleListe.Where(a => a.Value == avtale).Select(a => a.Key).FirstOrDefault();
        }

        /// <summary>
        /// Avtalen bak en avtale i kalenderen, med tidene slik kalenderen har dem nå; null for en ny avtale.
        /// </summary>
        public Avtale HentAvtale(Appointment appointment)
        {
            Avtale avtale;
            if (appointment == null || !avtaleListe.TryGetValue(appointment, out avtale))
                return null;
            // Writes the calendar times into the Avtale object itself, so after a drag the caller
            // sees the new times; other fields keep the Avtale's values.
            avtale.start = appointment.Start;
            avtale.slutt = appointment.End;
            return avtale;
        }

        public int LesAvtaleId(Appointment appointment)
        {
            Avtale avtale;
            if (appointment != null && avtaleListe.TryGetValue(appointment, out avtale))
                return avtale.avtaleId;
            // Both a null appointment and one not in the map give 0.
            return 0;
        }

        public Avtale HentValgtAvtale()
        {
            // Only the first selected appointment counts; no selection gives null.
            return HentAvtale(schedulerControl.SelectedAppointments.FirstOrDefault());
        }

        public List<Avtale> HentAvtaler(Predicate<Avtale> filter)
        {
            // Returns a new list, so callers can remove appointments while looping over it, as
            // FjernAvtaler does.
            return avtaleListe.Values.Where(a => filter(a)).ToList();
        }

        public void AvtaleOppdatert(Avtale avtale)
        {
            // An avtale that is not shown is ignored; otherwise its changed fields are pushed to
            // the appointment and redrawn.
            Appointment appointment = FinnAppointment(avtale);
            if (appointment != null)
            {
                OppdaterAppointment(appointment, avtale);
                schedulerControl.RefreshData();
            }
        }

        /// <summary>
        /// Tar avtalen ut av kalenderen (uten å slette den hos datakilden).
        /// </summary>
        public void FjernAvtale(Avtale avtale)
        {
            Appointment appointment = FinnAppointment(avtale);
            if (appointment != null)
            {
                avtaleListe.Remove(appointment);
                schedulerStorage.Appointments.Remove(appointment);
            }
        }

        public void SlettAvtale(Avtale avtale)
        {
            // Only takes the avtale out of the calendar, exactly like FjernAvtale.
            FjernAvtale(avtale);
        }

        public void FjernAvtaler(Predicate<Avtale> filter)
        {
            foreach (Avtale avtale in HentAvtaler(filter))
                FjernAvtale(avtale);
        }

        public void NullstillAvtaleListe()
        {
            // Map, appointments and dependencies are cleared together, so no dependency is left
            // pointing at a removed appointment.
            avtaleListe.Clear();
            schedulerStorage.Appointments.Clear();
            schedulerStorage.AppointmentDependencies.Clear();
        }

        public void TømKalender()
        {
            // The update bracket lets the storage apply the clearing as one change.
            BeginStorageUpdate();
            NullstillAvtaleListe();
            schedulerStorage.Resources.Clear();
            EndStorageUpdate();
        }

        /// <summary>
        /// Viser avtalene på nytt fra avtaleobjektene; med refriskHver leser datakilden hver avtale på nytt først.
        /// </summary>
        public void RefriskAvtaler(bool refriskHver)
        {
            BeginStorageUpdate();
            // ToList iterates a copy, so a change to avtaleListe during the loop does not break
            // it.
            foreach (KeyValuePair<Appointment, Avtale> avtale in avtaleListe.ToList())
            {
                // With refriskHver, the source re-reads each Avtale before it is copied onto its
                // appointment.
                if (refriskHver)
                    dataSource.RefriskAvtale(avtale.Value);
                OppdaterAppointment(avtale.Key, avtale.Value);
            }
            EndStorageUpdate();
        }

        public void LeggTilAvhengigheter(List<Avhengighet> avhengigheter)
        {
            // A null list means no dependencies.
            if (avhengigheter == null)
                return;
            foreach (Avhengighet avhengighet in avhengigheter)
            {
                // Both ends are looked up by avtaleId. A dependency whose prev or next avtale is
                // not shown is skipped.
                Appointment forrige = avtaleListe.Where(a => a.Value.avtaleId == avhengighet.prev).Select(a => a.Key).FirstOrDefault();
                Appointment neste = avtaleListe.Where(a => a.Value.avtaleId == avhengighet.next).Select(a => a.Key).FirstOrDefault();
                if (forrige != null && neste != null)
                    schedulerStorage.AppointmentDependencies.Add(new AppointmentDependency(forrige.Id, neste.Id));
            }
        }

        public void SettStartDatoFraTidligsteAvtale()
        {
            // With no appointments the calendar does not move. Otherwise it goes to the earliest
            // start among the Avtale objects.
            if (avtaleListe.Count > 0)
                schedulerControl.GoToDate(avtaleListe.Values.Min(a => a.start));
        }

        /// <summary>
        /// Avtaletypene blir etikettene (farge og navn) avtalene vises med.
        /// </summary>
        public void SettAvtaleTyper(bool refresh)
        {
            // The source loads its types first, with refresh passed through. The labels are then
            // rebuilt from empty, fixed types before custom ones, skipping a null list.
            dataSource.HentAvtaleTyper(refresh);
            schedulerStorage.Appointments.Labels.Clear();
            foreach (List<AvtaleType> typer in new[] { dataSource.fasteAvtaleTyper, dataSource.egendefinerteAvtaleTyper })
                if (typer != null)
                    foreach (AvtaleType type in typer)
                        schedulerStorage.Appointments.Labels.Add(new AppointmentLabel(type.TypeId, type.Farge, type.Beskrivelse));
            schedulerControl.RefreshData();
        }

        internal OutlookExporter CreateOutlookExporter()
        {
            // Both work on the same storage the form shows.
            return new OutlookExporter(schedulerStorage);
        }

        internal OutlookImporter CreateOutlookImporter()
        {
            return new OutlookImporter(schedulerStorage);
        }
        #endregion

        #region Visning
        /// <summary>
        /// Each Begin must be paired with its End. They pass straight through to the control and
        /// the storage.
        /// </summary>
        public void BeginSchedulerUpdate()
        {
            schedulerControl.BeginUpdate();
        }

        public void EndSchedulerUpdate()
        {
            schedulerControl.EndUpdate();
        }

        public void BeginStorageUpdate()
        {
            schedulerStorage.BeginUpdate();
        }

        public void EndStorageUpdate()
        {
            schedulerStorage.EndUpdate();
        }

        public void SetMonthWiew()
        {
            schedulerControl.ActiveViewType = SchedulerViewType.Month;
        }

        public void ButtonsEnable()
        {
            dataSource.ButtonsEnable();
        }

        public SchedulerTimescaleSetup GetActiveTimeScaleSetup()
        {
            // Null until ActivateTimeScaleSetup has run once.
            return aktivTidsSkala;
        }

        /// <summary>
        /// Tidslinjen får oppsettets skala, med dagene (eller månedene for en dagskala) over.
        /// </summary>
        public void ActivateTimeScaleSetup(SchedulerTimescaleSetup setup)
        {
            // Saved before the switch, so it is also kept when the level falls through to
            // SettGantTidsSkala.
            aktivTidsSkala = setup;
            TimeScale skala;
            switch (setup.scaleType)
            {
                case TimescaleDetailLevel.Dag:
                    skala = new SchedulerTimescaleDay(setup);
                    break;
                case TimescaleDetailLevel.Time:
                    skala = new SchedulerTimescaleHour(setup);
                    break;
                case TimescaleDetailLevel.HalvTime:
                    // Half hour and quarter use the minute scale with a step of 30 and 15.
                    skala = new SchedulerTimescaleMinutes(setup, 30);
                    break;
                case TimescaleDetailLevel.Kvarter:
                    skala = new SchedulerTimescaleMinutes(setup, 15);
                    break;
                default:
                    // Any other level uses the Gantt scales and returns before SettSkalaer below.
                    SettGantTidsSkala(setup.scaleType);
                    return;
            }
            // A day scale is paired with months, every other scale with days. Kvarter gives days
            // plus 15-minute units.
            SettSkalaer(skala is SchedulerTimescaleDay ? (TimeScale)new TimeScaleMonth() : new TimeScaleDay(), skala);
        }

        public void SettGantTidsSkala(TimescaleDetailLevel level)
        {
            // Year, month and week each pair a coarser unit with a finer one: Mnd gives months
            // with weeks.
            switch (level)
            {
                case TimescaleDetailLevel.Aar:
                    SettSkalaer(new TimeScaleYear(), new TimeScaleMonth());
                    break;
                case TimescaleDetailLevel.Mnd:
                    SettSkalaer(new TimeScaleMonth(), new TimeScaleWeek());
                    break;
                case TimescaleDetailLevel.Uke:
                    SettSkalaer(new TimeScaleWeek(), new TimeScaleDay());
                    break;
                default:
                    // Any other level goes back through ActivateTimeScaleSetup with a new setup,
                    // which also becomes the active one.
                    ActivateTimeScaleSetup(new SchedulerTimescaleSetup(level));
                    break;
            }
        }

        private void SettSkalaer(params TimeScale[] skalaer)
        {
            // The timeline and Gantt views get the same scales, so switching views keeps the
            // scale.
            foreach (TimelineView view in new TimelineView[] { schedulerControl.TimelineView, schedulerControl.GanttView })
            {
                // Each view's list is rebuilt inside its own update bracket, so it redraws once
                // per view.
                schedulerControl.BeginUpdate();
                view.Scales.Clear();
                foreach (TimeScale skala in skalaer)
                    view.Scales.Add(skala);
                schedulerControl.EndUpdate();
            }
        }

        /// <summary>
        /// Leser avtalene på nytt hvert ms millisekund; 0 slår det av.
        /// </summary>
        public void SetAutoRefresh(int ms)
        {
            // The timer always stops first. A new interval counts from now, and 0 or a negative
            // value leaves it off; 60000 re-reads every minute.
            autoRefreshTimer.Enabled = false;
            if (ms > 0)
            {
                autoRefreshTimer.Interval = ms;
                autoRefreshTimer.Enabled = true;
            }
        }

        private void autoRefreshTimer_Tick(object sender, EventArgs e)
        {
            // While the source holds its read lock the tick is skipped, not queued; the next tick
            // tries again.
            if (!dataSource.databaseReadLockActive)
                dataSource.RefriskAvtaler();
        }
        #endregion

        #region Hendelser
        private void schedulerControl_VisibleIntervalChanged(object sender, EventArgs e)
        {
            // Skipped with no source or during a read lock; otherwise the source gets the new
            // visible range.
            if (dataSource != null && !dataSource.databaseReadLockActive)
            {
                TimeInterval interval = schedulerControl.GetVisibleInterval();
                dataSource.VisibleIntervalChanged(interval.Start, interval.End);
            }
        }

        private void schedulerControl_SelectionChanged(object sender, EventArgs e)
        {
            // Selecting calendar cells focuses the matching resource in the tree.
            SetFocusedNode(schedulerControl.ActiveView.SelectedResource);
        }

        private void schedulerControl_EditAppointmentFormShowing(object sender, AppointmentFormEventArgs e)
        {
            // Handled suppresses the control's own edit form; the source edits instead, read-only
            // when the control says so.
            e.Handled = true;
            dataSource.RedigerAvtale(e.Appointment, e.ReadOnly);
        }

        private void schedulerStorage_AppointmentChanging(object sender, PersistentObjectCancelEventArgs e)
        {
            // The change stands only when LagreAvtale returns true; false cancels it and the old
            // values stay.
            e.Cancel = !dataSource.LagreAvtale((Appointment)e.Object);
        }

        private void schedulerStorage_AppointmentDeleting(object sender, PersistentObjectCancelEventArgs e)
        {
            Appointment appointment = (Appointment)e.Object;
            // The source is told first, then the appointment leaves the map. The deletion itself
            // is never cancelled here.
            dataSource.SlettAvtale(appointment);
            avtaleListe.Remove(appointment);
        }

        /// <summary>
        /// Ved bemanning av en ordre merker mellomrom, +, D og - medarbeideren på ordren.
        /// </summary>
        private void schedulerControl_KeyDown(object sender, KeyEventArgs e)
        {
            PersonalPlanDataSource personalPlan = dataSource as PersonalPlanDataSource;
            // Only a PersonalPlanDataSource in the bemannOrdre view reacts; other keys and sources
            // reach the control as usual.
            if (personalPlan != null && personalPlan.aktivVisning == SchedulerVisModus.bemannOrdre
                && (e.KeyCode == Keys.Space || e.KeyCode == Keys.Add || e.KeyCode == Keys.D || e.KeyCode == Keys.Subtract))
            {
                personalPlan.MerkOrdreDeltaker(e.KeyCode);
                // Handled keeps the control from also acting on the key.
                e.Handled = true;
            }
        }

        private void resourcesTree_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Passes the value being edited, with the column's field name, while the cell is still
            // changing.
            dataSource.CellValueChanging(e.Column.FieldName, e.Value);
        }

        private void resourcesTree_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Passes the value after the edit is done, again keyed by field name.
            dataSource.CellValueChanged(e.Column.FieldName, e.Value);
        }

        /// <summary>
        /// En ressurs som får underressurser, slås sammen eller vises utvidet slik datakilden har lagret det.
        /// </summary>
        private void resourcesTree_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Acts only when a node gains children: it is expanded unless the source says it
            // starts collapsed.
            if (dataSource != null && e.ChangeType == NodeChangeTypeEnum.HasChildren && e.Node.HasChildren)
                e.Node.Expanded = !dataSource.GetInitialCollapseSetup(NodeRessurs(e.Node));
        }

        private void resourcesTree_AfterExpandCollapse(object sender, NodeEventArgs e)
        {
            // Every expand or collapse is saved at once, with collapsed as the opposite of
            // Expanded.
            dataSource.SaveCollapsedStatus(NodeRessurs(e.Node), !e.Node.Expanded);
        }
        #endregion
    }
}
