/*
 * Copies appointments between the scheduler storage and Outlook, export in one class and import in
 * the other, using DevExpress synchronizers. Both classes accept only new appointments and skip
 * any that ended before today. Every other operation is cancelled. Each Export or Import call
 * starts a new list and collects into it the appointments synchronized during that run.
 */
using System.Collections.Generic;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraScheduler.Exchange;

namespace Melrefen.CustomForms.Scheduler
{
    /// <summary>
    /// Eksporterer avtaler som ikke er passert til kalenderen i Outlook
    /// </summary>
    internal class OutlookExporter
    {
        private readonly AppointmentExportSynchronizer synchronizer;
        private List<DevExpress.XtraScheduler.Appointment> _eksporterteAvtaler;

        internal OutlookExporter(DevExpress.XtraScheduler.SchedulerStorage storage)
        {
            synchronizer = storage.CreateOutlookExportSynchronizer();
            // Names the custom field that holds the linked Outlook item's id, so the storage can
            // match appointments to their Outlook counterparts.
            synchronizer.ForeignIdFieldName = "OutlookId";
            synchronizer.AppointmentSynchronizing += AppointmentSynchronizing;
            synchronizer.AppointmentSynchronized += AppointmentSynchronized;
        }

        private void AppointmentSynchronizing(object sender, DevExpress.XtraScheduler.AppointmentSynchronizingEventArgs e)
        {
            if (e.Operation == DevExpress.XtraScheduler.SynchronizeOperation.Create && e.Appointment != null)
            {
                //Filtrere bort alle planlagte avtaler som allerede er passert
                if (e.Appointment.End < System.DateTime.Today)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Disallow any other synchronization operation
                e.Cancel = true;
            }
        }

        private void AppointmentSynchronized(object sender, DevExpress.XtraScheduler.AppointmentSynchronizedEventArgs e)
        {
            if (e.Appointment != null)
            {
                _eksporterteAvtaler.Add(e.Appointment);
            }
        }

        internal List<DevExpress.XtraScheduler.Appointment> Export()
        {
            // A new list for each call, so the result holds only this run's appointments.
            _eksporterteAvtaler = new List<DevExpress.XtraScheduler.Appointment>();
            synchronizer.Synchronize();
            return _eksporterteAvtaler;
        }
    }

    /// <summary>
    /// Importerer avtaler fra Outlook som ikke er passert
    /// </summary>
    internal class OutlookImporter
    {
        private readonly AppointmentImportSynchronizer synchronizer;
        private List<DevExpress.XtraScheduler.Appointment> _importerteAvtaler;

        internal OutlookImporter(DevExpress.XtraScheduler.SchedulerStorage storage)
        {
            synchronizer = storage.CreateOutlookImportSynchronizer();
            synchronizer.ForeignIdFieldName = "OutlookId";
            synchronizer.AppointmentSynchronizing += AppointmentSynchronizing;
            synchronizer.AppointmentSynchronized += AppointmentSynchronized;
        }

        private void AppointmentSynchronizing(object sender, DevExpress.XtraScheduler.AppointmentSynchronizingEventArgs e)
        {
            if (e.Operation == DevExpress.XtraScheduler.SynchronizeOperation.Create && e.Appointment != null)
            {
                //Filtrere bort alle planlagte avtaler som allerede er passert
                if (e.Appointment.End < System.DateTime.Today)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Disallow any other synchronization operation
                e.Cancel = true;
            }
        }

        private void AppointmentSynchronized(object sender, DevExpress.XtraScheduler.AppointmentSynchronizedEventArgs e)
        {
            if (e.Appointment != null)
            {
                _importerteAvtaler.Add(e.Appointment);
            }
        }

        internal List<DevExpress.XtraScheduler.Appointment> Import()
        {
            // A new list for each call, so the result holds only this run's appointments.
            _importerteAvtaler = new List<DevExpress.XtraScheduler.Appointment>();
            synchronizer.Synchronize();
            return _importerteAvtaler;
        }
    }
}
