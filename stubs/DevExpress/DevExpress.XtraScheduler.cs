// Stand-in for the DevExpress.XtraScheduler namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraScheduler.Exchange;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler
{
    public class Appointment
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Subject { get; set; }
        public object LabelKey { get; set; }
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

    public class SchedulerStorage : Component
    {
        public List<Appointment> Appointments { get; } = new List<Appointment>();

        public AppointmentExportSynchronizer CreateOutlookExportSynchronizer()
        {
            return new AppointmentExportSynchronizer(this);
        }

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
}
