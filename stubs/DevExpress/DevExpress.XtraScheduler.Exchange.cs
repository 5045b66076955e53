// Stand-in for the DevExpress.XtraScheduler.Exchange namespace.
using System;

namespace DevExpress.XtraScheduler.Exchange
{
    /// <summary>Moves appointments between the storage and Outlook; there is no Outlook here, so a run finds nothing to move.</summary>
    public abstract class AppointmentSynchronizer
    {
        protected AppointmentSynchronizer(SchedulerStorage storage)
        {
            Storage = storage;
        }

        public SchedulerStorage Storage { get; private set; }
        public string ForeignIdFieldName { get; set; }

        public event EventHandler<AppointmentSynchronizingEventArgs> AppointmentSynchronizing;
        public event EventHandler<AppointmentSynchronizedEventArgs> AppointmentSynchronized;

        public void Synchronize()
        {
        }
    }

    public class AppointmentExportSynchronizer : AppointmentSynchronizer
    {
        internal AppointmentExportSynchronizer(SchedulerStorage storage) : base(storage)
        {
        }
    }

    public class AppointmentImportSynchronizer : AppointmentSynchronizer
    {
        internal AppointmentImportSynchronizer(SchedulerStorage storage) : base(storage)
        {
        }
    }
}
