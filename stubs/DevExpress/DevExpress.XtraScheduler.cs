// Stand-in for the DevExpress.XtraScheduler namespace.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler.Exchange;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// An appointment. Changes made between BeginUpdate and EndUpdate (the control makes its drags so) go to the
    /// storage as one change, which AppointmentChanging may cancel; Delete asks AppointmentDeleting first.
    /// </summary>
    public class Appointment
    {
        private int updating;
        private DateTime oldStart, oldEnd;
        private object[] oldResourceIds;

        internal SchedulerStorage Storage;

        public object Id { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public object LabelKey { get; set; }
        public int PercentComplete { get; set; }
        public AppointmentResourceIdCollection ResourceIds { get; } = new AppointmentResourceIdCollection();
        public CustomFieldCollection CustomFields { get; } = new CustomFieldCollection();

        public object ResourceId
        {
            get { return ResourceIds.Count > 0 ? ResourceIds[0] : null; }
            set
            {
                ResourceIds.Clear();
                if (value != null) ResourceIds.Add(value);
            }
        }

        public void BeginUpdate()
        {
            if (updating++ == 0)
            {
                oldStart = Start;
                oldEnd = End;
                oldResourceIds = ResourceIds.ToArray();
            }
        }

        public void EndUpdate()
        {
            if (--updating == 0 && Storage != null && !Storage.CommitChange(this))
            {
                Start = oldStart;
                End = oldEnd;
                ResourceIds.Clear();
                ResourceIds.AddRange(oldResourceIds);
            }
        }

        public void Delete()
        {
            if (Storage != null)
                Storage.Appointments.Delete(this);
        }
    }

    public class AppointmentResourceIdCollection : List<object>
    {
    }

    /// <summary>Named values kept beside an appointment or a resource; a name never set reads null.</summary>
    public class CustomFieldCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object value; return values.TryGetValue(name, out value) ? value : null; }
            set { values[name] = value; }
        }
    }

    public class Resource
    {
        public Resource()
        {
        }

        public Resource(object id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public object Id { get; set; }
        public string Caption { get; set; }
        public object ParentId { get; set; }
        public bool Visible { get; set; } = true;
        public CustomFieldCollection CustomFields { get; } = new CustomFieldCollection();

        internal bool Collapsed;
    }

    /// <summary>The dependent appointment follows the parent appointment (ids are the appointments' Id).</summary>
    public class AppointmentDependency
    {
        public AppointmentDependency(object parentId, object dependentId)
        {
            ParentId = parentId;
            DependentId = dependentId;
        }

        public object ParentId { get; private set; }
        public object DependentId { get; private set; }
    }

    public class AppointmentLabel
    {
        public AppointmentLabel(object id, Color color, string displayName)
        {
            Id = id;
            Color = color;
            DisplayName = displayName;
        }

        public object Id { get; private set; }
        public Color Color { get; set; }
        public string DisplayName { get; set; }
    }

    public class AppointmentLabelCollection : List<AppointmentLabel>
    {
        public AppointmentLabel GetById(object id)
        {
            return this.FirstOrDefault(l => Equals(l.Id, id));
        }
    }

    public class PersistentObjectCancelEventArgs : CancelEventArgs
    {
        public PersistentObjectCancelEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; private set; }
    }

    public delegate void PersistentObjectCancelEventHandler(object sender, PersistentObjectCancelEventArgs e);

    public class AppointmentFormEventArgs : EventArgs
    {
        public AppointmentFormEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
        public bool ReadOnly { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void AppointmentFormEventHandler(object sender, AppointmentFormEventArgs e);

    public class TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration { get { return End - Start; } }
    }

    public class WorkDay
    {
    }

    public class Holiday : WorkDay
    {
        public Holiday(DateTime date, string displayName)
        {
            Date = date.Date;
            DisplayName = displayName;
        }

        public DateTime Date { get; private set; }
        public string DisplayName { get; private set; }
    }

    /// <summary>The holidays the control shades beside the weekends.</summary>
    public class WorkDaysCollection : List<WorkDay>
    {
        internal bool IsHoliday(DateTime date)
        {
            return this.OfType<Holiday>().Any(h => h.Date == date.Date);
        }
    }

    public enum SynchronizeOperation
    {
        Create,
        Replace,
        Delete
    }

    public class AppointmentSynchronizingEventArgs : CancelEventArgs
    {
        public SynchronizeOperation Operation { get; set; }
        public Appointment Appointment { get; set; }
    }

    public class AppointmentSynchronizedEventArgs : EventArgs
    {
        public Appointment Appointment { get; set; }
    }

    /// <summary>Keeps the appointments, resources and dependencies; Changed tells the controls showing them.</summary>
    public class SchedulerStorage : Component
    {
        private int updating;

        public SchedulerStorage()
        {
            Appointments = new AppointmentStorage(this);
            Resources = new ResourceStorage(this);
            AppointmentDependencies = new AppointmentDependencyStorage(this);
        }

        public AppointmentStorage Appointments { get; private set; }
        public ResourceStorage Resources { get; private set; }
        public AppointmentDependencyStorage AppointmentDependencies { get; private set; }

        public event PersistentObjectCancelEventHandler AppointmentChanging;
        public event PersistentObjectCancelEventHandler AppointmentDeleting;
        internal event EventHandler Changed;

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
                OnChanged();
        }

        internal void OnChanged()
        {
            if (updating == 0)
                Changed?.Invoke(this, EventArgs.Empty);
        }

        internal bool CommitChange(Appointment appointment)
        {
            PersistentObjectCancelEventArgs e = new PersistentObjectCancelEventArgs(appointment);
            AppointmentChanging?.Invoke(this, e);
            OnChanged();
            return !e.Cancel;
        }

        internal bool RaiseDeleting(Appointment appointment)
        {
            PersistentObjectCancelEventArgs e = new PersistentObjectCancelEventArgs(appointment);
            AppointmentDeleting?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Synchronize on the returned object has an empty body in this stub, so no appointment
        /// reaches Outlook, unlike DevExpress, whose export synchronizer writes the storage's
        /// appointments to the Outlook calendar.
        /// </summary>
        public AppointmentExportSynchronizer CreateOutlookExportSynchronizer()
        {
            return new AppointmentExportSynchronizer(this);
        }

        /// <summary>
        /// Synchronize on the returned object has an empty body in this stub, so nothing is read,
        /// unlike DevExpress, whose import synchronizer brings Outlook calendar items into the
        /// storage.
        /// </summary>
        public AppointmentImportSynchronizer CreateOutlookImportSynchronizer()
        {
            return new AppointmentImportSynchronizer(this);
        }
    }

    /// <summary>A time scale: Floor gives the start of the slot a date falls in, GetNextDate the start of the next.</summary>
    public abstract class TimeScale : INotifyPropertyChanged
    {
        private int width = 50;
        private bool visible = true;

        public int Width
        {
            get { return width; }
            set { if (width != value) { width = value; OnPropertyChanged("Width"); } }
        }

        public bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; OnPropertyChanged("Visible"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public abstract DateTime Floor(DateTime date);

        public virtual DateTime GetNextDate(DateTime date)
        {
            return date;
        }

        protected virtual bool HasNextDate(DateTime date)
        {
            return true;
        }

        protected abstract TimeSpan SortingWeight { get; }

        protected virtual string DefaultDisplayFormat
        {
            get { return "g"; }
        }

        protected virtual string DefaultMenuCaption
        {
            get { return ""; }
        }

        public virtual string MenuCaption
        {
            get { return DefaultMenuCaption; }
        }

        internal TimeSpan Weight
        {
            get { return SortingWeight; }
        }

        internal string GetCaption(DateTime date)
        {
            return date.ToString(DefaultDisplayFormat);
        }
    }

    public class TimeScaleFixedInterval : TimeScale
    {
        public TimeSpan Value { get; set; } = TimeSpan.FromHours(1);

        public override DateTime Floor(DateTime date)
        {
            return DateTimeHelper.Floor(date, Value, date.Date);
        }

        public override DateTime GetNextDate(DateTime date)
        {
            return HasNextDate(date) ? date + Value : date;
        }

        protected override TimeSpan SortingWeight
        {
            get { return Value; }
        }
    }

    public class AppointmentStorage
    {
        private readonly SchedulerStorage storage;

        internal AppointmentStorage(SchedulerStorage storage)
        {
            this.storage = storage;
        }

        public List<Appointment> Items { get; } = new List<Appointment>();
        public AppointmentLabelCollection Labels { get; } = new AppointmentLabelCollection();

        public void Add(Appointment appointment)
        {
            appointment.Storage = storage;
            Items.Add(appointment);
            storage.OnChanged();
        }

        public void Remove(Appointment appointment)
        {
            appointment.Storage = null;
            Items.Remove(appointment);
            storage.OnChanged();
        }

        public void Clear()
        {
            foreach (Appointment appointment in Items)
                appointment.Storage = null;
            Items.Clear();
            storage.OnChanged();
        }

        internal void Delete(Appointment appointment)
        {
            if (storage.RaiseDeleting(appointment))
                Remove(appointment);
        }
    }

    public class ResourceCollection : List<Resource>
    {
        public Resource GetResourceById(object id)
        {
            return this.FirstOrDefault(r => Equals(r.Id, id));
        }
    }

    public class ResourceStorage
    {
        private readonly SchedulerStorage storage;

        internal ResourceStorage(SchedulerStorage storage)
        {
            this.storage = storage;
        }

        public ResourceCollection Items { get; } = new ResourceCollection();

        public void Add(Resource resource)
        {
            Items.Add(resource);
            storage.OnChanged();
        }

        public void Remove(Resource resource)
        {
            Items.Remove(resource);
            storage.OnChanged();
        }

        public void Clear()
        {
            Items.Clear();
            storage.OnChanged();
        }

        /// <summary>The visible resources as rows, each under its parent (depth first, in the order added); a collapsed resource hides its children.</summary>
        internal List<ResourceRow> GetRows()
        {
            List<ResourceRow> rows = new List<ResourceRow>();
            AddRows(rows, Items.Where(r => r.ParentId == null || Items.GetResourceById(r.ParentId) == null), 0);
            return rows;
        }

        private void AddRows(List<ResourceRow> rows, IEnumerable<Resource> resources, int level)
        {
            foreach (Resource resource in resources.Where(r => r.Visible).ToList())
            {
                List<Resource> children = Items.Where(r => r.ParentId != null && Equals(r.ParentId, resource.Id) && r != resource).ToList();
                rows.Add(new ResourceRow(resource, level, children.Count > 0));
                if (!resource.Collapsed)
                    AddRows(rows, children, level + 1);
            }
        }
    }

    internal class ResourceRow
    {
        internal ResourceRow(Resource resource, int level, bool hasChildren)
        {
            Resource = resource;
            Level = level;
            HasChildren = hasChildren;
        }

        internal Resource Resource;
        internal int Level;
        internal bool HasChildren;
    }

    public class AppointmentDependencyStorage
    {
        private readonly SchedulerStorage storage;

        internal AppointmentDependencyStorage(SchedulerStorage storage)
        {
            this.storage = storage;
        }

        public List<AppointmentDependency> Items { get; } = new List<AppointmentDependency>();

        public void Add(AppointmentDependency dependency)
        {
            Items.Add(dependency);
            storage.OnChanged();
        }

        public void Clear()
        {
            Items.Clear();
            storage.OnChanged();
        }
    }

    public class TimeScaleYear : TimeScale
    {
        public override DateTime Floor(DateTime date) { return new DateTime(date.Year, 1, 1); }
        public override DateTime GetNextDate(DateTime date) { return Floor(date).AddYears(1); }
        protected override TimeSpan SortingWeight { get { return TimeSpan.FromDays(365); } }
        protected override string DefaultDisplayFormat { get { return "yyyy"; } }
    }

    public class TimeScaleMonth : TimeScale
    {
        public override DateTime Floor(DateTime date) { return new DateTime(date.Year, date.Month, 1); }
        public override DateTime GetNextDate(DateTime date) { return Floor(date).AddMonths(1); }
        protected override TimeSpan SortingWeight { get { return TimeSpan.FromDays(30); } }
        protected override string DefaultDisplayFormat { get { return "MMMM yyyy"; } }
    }

    public class TimeScaleWeek : TimeScale
    {
        public override DateTime Floor(DateTime date) { return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7)); }
        public override DateTime GetNextDate(DateTime date) { return Floor(date).AddDays(7); }
        protected override TimeSpan SortingWeight { get { return TimeSpan.FromDays(7); } }
        protected override string DefaultDisplayFormat { get { return "d. MMM"; } }
    }

    public class TimeScaleDay : TimeScaleFixedInterval
    {
        public TimeScaleDay() { Value = TimeSpan.FromDays(1); }
        protected override string DefaultDisplayFormat { get { return "ddd d"; } }
    }

    public class TimeScaleHour : TimeScaleFixedInterval
    {
        public TimeScaleHour() { Value = TimeSpan.FromHours(1); }
        protected override string DefaultDisplayFormat { get { return "HH"; } }
    }

    public class TimeScaleCollection : Collection<TimeScale>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, TimeScale item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void SetItem(int index, TimeScale item) { base.SetItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public enum SchedulerViewType
    {
        Day,
        Week,
        Month,
        Timeline,
        Gantt
    }

    public abstract class SchedulerViewBase
    {
        internal readonly SchedulerControl Control;

        internal SchedulerViewBase(SchedulerControl control)
        {
            Control = control;
        }

        public Resource SelectedResource { get { return Control.selectedResource; } }
        public TimeInterval SelectedInterval { get { return Control.selectedInterval; } }
    }

    /// <summary>Rows of resources against the cells of the finest visible scale; the coarser visible scales head it.</summary>
    public class TimelineView : SchedulerViewBase
    {
        internal TimelineView(SchedulerControl control) : base(control)
        {
            Scales.Add(new TimeScaleMonth());
            Scales.Add(new TimeScaleDay());
            Scales.Changed += (s, e) => control.LayoutView();
        }

        public TimeScaleCollection Scales { get; } = new TimeScaleCollection();

        public TimeScale GetBaseTimeScale()
        {
            return Scales.Where(t => t.Visible).OrderBy(t => t.Weight).FirstOrDefault() ?? Scales.FirstOrDefault();
        }
    }

    /// <summary>A timeline that also draws the dependencies and each appointment's PercentComplete.</summary>
    public class GanttView : TimelineView
    {
        internal GanttView(SchedulerControl control) : base(control)
        {
        }
    }

    /// <summary>Six weeks of days from the week the month of the start date begins in.</summary>
    public class MonthView : SchedulerViewBase
    {
        internal MonthView(SchedulerControl control) : base(control)
        {
        }
    }

    /// <summary>
    /// Shows the storage's appointments: in a timeline or Gantt view one row per visible resource (one row for
    /// all when no resource is visible) against the cells of the base time scale, or a month of days. A click
    /// selects an appointment, or a cell (dragging selects more); dragging an appointment moves it in time and
    /// to another row; a double click edits the appointment, or a new one for the selection; Delete deletes the
    /// selected appointment. The mouse wheel and the arrow and page keys scroll.
    /// </summary>
    public class SchedulerControl : Control
    {
        internal const int RowHeight = 28;
        internal const int ScaleHeight = 20;
        private const int ResourceWidth = 140;

        private SchedulerStorage storage;
        private SchedulerViewType activeViewType = SchedulerViewType.Day;
        private DateTime start = DateTime.Today;
        private int updating;
        private readonly List<DateTime> cells = new List<DateTime>();
        private TimeInterval visibleInterval;
        private readonly List<KeyValuePair<Rectangle, Appointment>> shownAppointments = new List<KeyValuePair<Rectangle, Appointment>>();
        private Appointment dragged;
        private Point dragFrom, dragTo;
        private DateTime? selectFrom;
        internal Resource selectedResource;
        internal TimeInterval selectedInterval;
        internal int TopRow;

        public SchedulerControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            WorkDays = new WorkDaysCollection();
            TimelineView = new TimelineView(this);
            GanttView = new GanttView(this);
            MonthView = new MonthView(this);
            SelectedAppointments = new List<Appointment>();
        }

        public SchedulerStorage Storage
        {
            get { return storage; }
            set
            {
                if (storage != null) storage.Changed -= StorageChanged;
                storage = value;
                if (storage != null) storage.Changed += StorageChanged;
                RefreshData();
            }
        }

        public WorkDaysCollection WorkDays { get; private set; }
        public TimelineView TimelineView { get; private set; }
        public GanttView GanttView { get; private set; }
        public MonthView MonthView { get; private set; }
        public List<Appointment> SelectedAppointments { get; private set; }

        public SchedulerViewType ActiveViewType
        {
            get { return activeViewType; }
            set { activeViewType = value; LayoutView(); }
        }

        /// <summary>
        /// Day and Week give the TimelineView here, and IsMonth lays them out as the month grid,
        /// while DevExpress shows separate day and week views with time slots.
        /// </summary>
        public SchedulerViewBase ActiveView
        {
            get
            {
                if (activeViewType == SchedulerViewType.Gantt) return GanttView;
                if (activeViewType == SchedulerViewType.Month) return MonthView;
                return TimelineView;
            }
        }

        public DateTime Start
        {
            get { return start; }
            set { start = value; LayoutView(); }
        }

        public event EventHandler VisibleIntervalChanged;
        public event EventHandler SelectionChanged;
        public event AppointmentFormEventHandler EditAppointmentFormShowing;
        internal event EventHandler DataRefreshed;

        public void GoToDate(DateTime date)
        {
            Start = date;
        }

        public TimeInterval GetVisibleInterval()
        {
            return visibleInterval;
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0)
            {
                LayoutView();
                RefreshData();
            }
        }

        public void RefreshData()
        {
            if (updating > 0) return;
            DataRefreshed?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// This only raises EditAppointmentFormShowing, and no form opens afterwards whatever
        /// Handled or ReadOnly hold, whereas DevExpress shows its own appointment form when no
        /// handler set Handled.
        /// </summary>
        public void ShowEditAppointmentForm(Appointment appointment)
        {
            EditAppointmentFormShowing?.Invoke(this, new AppointmentFormEventArgs(appointment));
        }

        private void StorageChanged(object sender, EventArgs e)
        {
            SelectedAppointments.RemoveAll(a => a.Storage != storage);
            RefreshData();
        }

        private bool IsMonth
        {
            get { return activeViewType == SchedulerViewType.Month || activeViewType == SchedulerViewType.Day || activeViewType == SchedulerViewType.Week; }
        }

        private TimelineView Timeline
        {
            get { return activeViewType == SchedulerViewType.Gantt ? GanttView : TimelineView; }
        }

        internal int HeaderHeight
        {
            get { return IsMonth ? ScaleHeight : ScaleHeight * Math.Max(1, Timeline.Scales.Count(t => t.Visible)); }
        }

        /// <summary>Works out the cells that fit the width from the start date, and tells when that changes the visible interval.</summary>
        internal void LayoutView()
        {
            if (updating > 0) return;
            cells.Clear();
            if (IsMonth)
            {
                DateTime first = new DateTime(start.Year, start.Month, 1);
                first = first.AddDays(-(((int)first.DayOfWeek + 6) % 7));
                for (int i = 0; i <= 42; i++) cells.Add(first.AddDays(i));
            }
            else
            {
                TimeScale scale = Timeline.GetBaseTimeScale();
                DateTime date = scale.Floor(start);
                cells.Add(date);
                int count = Math.Max(1, (Width - ResourceWidth) / Math.Max(1, scale.Width) + 1);
                for (int i = 0; i < count; i++)
                {
                    DateTime next = scale.GetNextDate(date);
                    if (next <= date) break;
                    cells.Add(next);
                    date = next;
                }
                if (cells.Count == 1) cells.Add(date.AddDays(1));
            }
            TimeInterval interval = new TimeInterval(cells[0], cells[cells.Count - 1]);
            bool changed = visibleInterval == null || visibleInterval.Start != interval.Start || visibleInterval.End != interval.End;
            visibleInterval = interval;
            Invalidate();
            if (changed) VisibleIntervalChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutView();
        }

        private int CellWidth
        {
            get { return IsMonth ? Math.Max(1, Width / 7) : Math.Max(1, Timeline.GetBaseTimeScale().Width); }
        }

        private int X(DateTime date)
        {
            int last = cells.Count - 1;
            if (date <= cells[0]) return ResourceWidth;
            for (int i = 0; i < last; i++)
                if (date < cells[i + 1])
                    return ResourceWidth + i * CellWidth + (int)(CellWidth * (date - cells[i]).Ticks / (double)(cells[i + 1] - cells[i]).Ticks);
            return ResourceWidth + last * CellWidth;
        }

        private DateTime DateAt(int x)
        {
            double position = Math.Max(0, (x - ResourceWidth) / (double)CellWidth);
            int i = Math.Min(cells.Count - 2, (int)position);
            return cells[i] + TimeSpan.FromTicks((long)((cells[i + 1] - cells[i]).Ticks * Math.Min(1, position - i)));
        }

        private List<Resource> Rows()
        {
            List<Resource> rows = storage == null ? new List<Resource>() : storage.Resources.GetRows().Select(r => r.Resource).Skip(TopRow).ToList();
            if (rows.Count == 0) rows.Add(null);
            return rows;
        }

        private Resource RowAt(int y)
        {
            List<Resource> rows = Rows();
            return rows[Math.Max(0, Math.Min(rows.Count - 1, (y - HeaderHeight) / RowHeight))];
        }

        private static bool InRow(Appointment appointment, Resource row)
        {
            return row == null || appointment.ResourceIds.Any(id => Equals(id, row.Id));
        }

        private Color LabelColor(Appointment appointment)
        {
            AppointmentLabel label = storage.Appointments.Labels.GetById(appointment.LabelKey);
            return label != null ? label.Color : Color.LightSteelBlue;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            shownAppointments.Clear();
            if (storage == null || cells.Count < 2) return;
            if (IsMonth) PaintMonth(e.Graphics);
            else PaintTimeline(e.Graphics);
            foreach (Appointment appointment in SelectedAppointments)
                foreach (KeyValuePair<Rectangle, Appointment> shown in shownAppointments.Where(a => a.Value == appointment))
                    using (Pen pen = new Pen(Color.Black, 2)) e.Graphics.DrawRectangle(pen, shown.Key);
            if (dragged != null && dragFrom != dragTo)
                foreach (KeyValuePair<Rectangle, Appointment> shown in shownAppointments.Where(a => a.Value == dragged))
                    using (Pen pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                        e.Graphics.DrawRectangle(pen, new Rectangle(shown.Key.X + dragTo.X - dragFrom.X, shown.Key.Y + dragTo.Y - dragFrom.Y, shown.Key.Width, shown.Key.Height));
        }

        private void PaintAppointment(Graphics g, Appointment appointment, Rectangle bounds)
        {
            using (Brush brush = new SolidBrush(LabelColor(appointment))) g.FillRectangle(brush, bounds);
            if (activeViewType == SchedulerViewType.Gantt && appointment.PercentComplete > 0)
                g.FillRectangle(Brushes.SteelBlue, bounds.X, bounds.Bottom - 4, bounds.Width * Math.Min(100, appointment.PercentComplete) / 100, 4);
            g.DrawRectangle(Pens.DimGray, bounds);
            TextRenderer.DrawText(g, appointment.Subject, Font, bounds, Color.Black, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            shownAppointments.Add(new KeyValuePair<Rectangle, Appointment>(bounds, appointment));
        }

        private void PaintTimeline(Graphics g)
        {
            int header = HeaderHeight, width = CellWidth, last = cells.Count - 1;
            TimeScale baseScale = Timeline.GetBaseTimeScale();
            for (int i = 0; i < last; i++)
            {
                int x = ResourceWidth + i * width;
                if (baseScale.Weight <= TimeSpan.FromDays(1) && (WorkDays.IsHoliday(cells[i]) || cells[i].DayOfWeek == DayOfWeek.Saturday || cells[i].DayOfWeek == DayOfWeek.Sunday))
                    g.FillRectangle(Brushes.WhiteSmoke, x, header, width, Height - header);
                g.DrawLine(Pens.Gainsboro, x, header, x, Height);
            }
            int y = 0;
            foreach (TimeScale scale in Timeline.Scales.Where(t => t.Visible).OrderByDescending(t => t.Weight))
            {
                for (DateTime date = scale.Floor(cells[0]); date < cells[last];)
                {
                    DateTime next = scale.GetNextDate(date);
                    if (next <= date) break;
                    int x1 = X(date), x2 = X(next);
                    if (x2 > x1)
                    {
                        Rectangle cell = new Rectangle(x1, y, x2 - x1, ScaleHeight);
                        g.FillRectangle(SystemBrushes.Control, cell);
                        g.DrawRectangle(SystemPens.ControlDark, cell);
                        TextRenderer.DrawText(g, scale.GetCaption(date), Font, cell, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    }
                    date = next;
                }
                y += ScaleHeight;
            }
            List<Resource> rows = Rows();
            Dictionary<Resource, int> levels = storage.Resources.GetRows().ToDictionary(r => r.Resource, r => r.Level);
            for (int r = 0; r < rows.Count; r++)
            {
                Rectangle row = new Rectangle(0, header + r * RowHeight, Width, RowHeight);
                if (selectedInterval != null && selectedResource == rows[r])
                    g.FillRectangle(Brushes.LightBlue, X(selectedInterval.Start), row.Y, X(selectedInterval.End) - X(selectedInterval.Start), RowHeight);
                g.DrawLine(Pens.Gainsboro, 0, row.Bottom, Width, row.Bottom);
                if (rows[r] != null)
                    TextRenderer.DrawText(g, rows[r].Caption, Font, new Rectangle(4 + 12 * (levels.ContainsKey(rows[r]) ? levels[rows[r]] : 0), row.Y, ResourceWidth, RowHeight), Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                List<Appointment> appointments = storage.Appointments.Items.Where(a => InRow(a, rows[r]) && a.End >= cells[0] && a.Start < cells[last]).OrderBy(a => a.Start).ToList();
                List<DateTime> lanes = new List<DateTime>();
                List<int> laneOf = new List<int>();
                foreach (Appointment appointment in appointments)
                {
                    int lane = lanes.FindIndex(end => end <= appointment.Start);
                    if (lane < 0) { lanes.Add(appointment.End); lane = lanes.Count - 1; } else lanes[lane] = appointment.End;
                    laneOf.Add(lane);
                }
                for (int i = 0; i < appointments.Count; i++)
                {
                    int height = (RowHeight - 4) / Math.Max(1, lanes.Count);
                    int x1 = X(appointments[i].Start), x2 = Math.Max(X(appointments[i].End), x1 + 6);
                    PaintAppointment(g, appointments[i], new Rectangle(x1, row.Y + 2 + laneOf[i] * height, x2 - x1, height));
                }
            }
            g.DrawLine(SystemPens.ControlDark, ResourceWidth - 1, 0, ResourceWidth - 1, Height);
            if (activeViewType == SchedulerViewType.Gantt)
                foreach (AppointmentDependency dependency in storage.AppointmentDependencies.Items)
                {
                    Rectangle[] from = shownAppointments.Where(a => Equals(a.Value.Id, dependency.ParentId)).Select(a => a.Key).Take(1).ToArray();
                    Rectangle[] to = shownAppointments.Where(a => Equals(a.Value.Id, dependency.DependentId)).Select(a => a.Key).Take(1).ToArray();
                    if (from.Length == 0 || to.Length == 0) continue;
                    Point p1 = new Point(from[0].Right, from[0].Y + from[0].Height / 2), p2 = new Point(to[0].X, to[0].Y + to[0].Height / 2);
                    g.DrawLines(Pens.DarkBlue, new[] { p1, new Point(p1.X + 6, p1.Y), new Point(p1.X + 6, p2.Y), p2 });
                    g.FillPolygon(Brushes.DarkBlue, new[] { p2, new Point(p2.X - 5, p2.Y - 4), new Point(p2.X - 5, p2.Y + 4) });
                }
        }

        private void PaintMonth(Graphics g)
        {
            int width = CellWidth, height = Math.Max(RowHeight, (Height - ScaleHeight) / 6);
            for (int d = 0; d < 7; d++)
                TextRenderer.DrawText(g, cells[d].ToString("ddd"), Font, new Rectangle(d * width, 0, width, ScaleHeight), Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            for (int i = 0; i < 42; i++)
            {
                Rectangle day = new Rectangle(i % 7 * width, ScaleHeight + i / 7 * height, width, height);
                if (selectedInterval != null && cells[i] >= selectedInterval.Start && cells[i] < selectedInterval.End)
                    g.FillRectangle(Brushes.LightBlue, day);
                else if (WorkDays.IsHoliday(cells[i]) || i % 7 >= 5)
                    g.FillRectangle(Brushes.WhiteSmoke, day);
                g.DrawRectangle(Pens.Gainsboro, day);
                TextRenderer.DrawText(g, cells[i].Day == 1 ? cells[i].ToString("d. MMM") : cells[i].Day.ToString(), Font, new Point(day.X + 2, day.Y + 2), cells[i].Month == start.Month ? Color.Black : Color.Gray);
                int y = day.Y + 18;
                foreach (Appointment appointment in storage.Appointments.Items.Where(a => a.Start < cells[i + 1] && a.End > cells[i]).OrderBy(a => a.Start))
                {
                    if (y + 16 > day.Bottom) break;
                    PaintAppointment(g, appointment, new Rectangle(day.X + 2, y, width - 4, 16));
                    y += 18;
                }
            }
        }

        private Appointment AppointmentAt(Point point)
        {
            return shownAppointments.Where(a => a.Key.Contains(point)).Select(a => a.Value).LastOrDefault();
        }

        private int MonthCell(Point point)
        {
            int height = Math.Max(RowHeight, (Height - ScaleHeight) / 6);
            return Math.Max(0, Math.Min(41, Math.Max(0, point.Y - ScaleHeight) / height * 7 + Math.Min(6, point.X / CellWidth)));
        }

        private TimeInterval CellAt(Point point)
        {
            if (IsMonth)
            {
                int i = MonthCell(point);
                return new TimeInterval(cells[i], cells[i + 1]);
            }
            int c = Math.Max(0, Math.Min(cells.Count - 2, (point.X - ResourceWidth) / CellWidth));
            return new TimeInterval(cells[c], cells[c + 1]);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left || cells.Count < 2 || e.Y < HeaderHeight) return;
            dragged = AppointmentAt(e.Location);
            dragFrom = dragTo = e.Location;
            SelectedAppointments.Clear();
            if (dragged != null)
                SelectedAppointments.Add(dragged);
            else if (IsMonth || e.X >= ResourceWidth)
            {
                selectedInterval = CellAt(e.Location);
                selectFrom = selectedInterval.Start;
                selectedResource = IsMonth ? null : RowAt(e.Y);
            }
            else
                selectedResource = RowAt(e.Y);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged != null)
            {
                dragTo = e.Location;
                Invalidate();
            }
            else if (selectFrom.HasValue && e.Button == MouseButtons.Left)
            {
                TimeInterval cell = CellAt(e.Location);
                selectedInterval = cell.Start < selectFrom.Value ? new TimeInterval(cell.Start, selectedInterval.End) : new TimeInterval(selectFrom.Value, cell.End);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Appointment appointment = dragged;
            dragged = null;
            selectFrom = null;
            if (appointment == null || Math.Abs(e.X - dragFrom.X) + Math.Abs(e.Y - dragFrom.Y) < 4)
            {
                Invalidate();
                return;
            }
            TimeSpan move;
            Resource from = null, to = null;
            if (IsMonth)
                move = TimeSpan.FromDays(MonthCell(e.Location) - MonthCell(dragFrom));
            else
            {
                TimeSpan cell = cells[1] - cells[0];
                move = TimeSpan.FromTicks((long)Math.Round((DateAt(e.X) - DateAt(dragFrom.X)).Ticks / (double)cell.Ticks) * cell.Ticks);
                from = RowAt(dragFrom.Y);
                to = RowAt(e.Y);
            }
            appointment.BeginUpdate();
            appointment.Start += move;
            appointment.End += move;
            if (from != null && to != null && from != to)
            {
                appointment.ResourceIds.Remove(from.Id);
                appointment.ResourceIds.Add(to.Id);
            }
            appointment.EndUpdate();
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (SelectedAppointments.Count > 0)
                ShowEditAppointmentForm(SelectedAppointments[0]);
            else if (selectedInterval != null)
                ShowEditAppointmentForm(new Appointment { Start = selectedInterval.Start, End = selectedInterval.End, ResourceId = selectedResource != null ? selectedResource.Id : null });
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Delete && SelectedAppointments.Count > 0)
                SelectedAppointments[0].Delete();
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                Scroll(e.KeyCode == Keys.Left ? -1 : 1);
            else if (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
                Scroll((e.KeyCode == Keys.PageUp ? -1 : 1) * Math.Max(1, IsMonth ? 28 : (cells.Count - 1) / 2));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Scroll(e.Delta > 0 ? -1 : 1);
        }

        private void Scroll(int steps)
        {
            if (IsMonth)
            {
                Start = new DateTime(start.Year, start.Month, 1).AddMonths(Math.Sign(steps));
                return;
            }
            TimeScale scale = Timeline.GetBaseTimeScale();
            DateTime date = cells[0];
            for (int i = 0; i < Math.Abs(steps); i++)
                date = steps > 0 ? scale.GetNextDate(date) : scale.Floor(date.AddTicks(-1));
            Start = date;
        }
    }
}
