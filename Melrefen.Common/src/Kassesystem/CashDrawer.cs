/*
 * Wraps a POS for .NET cash drawer. Setting LogicalName finds the device through PosExplorer, then
 * opens, claims and enables it and subscribes to its status updates. If one of those steps throws
 * PosControlException, the device is released and closed and no drawer is kept. Every later member
 * that goes through GetDrawerInstance then throws DeviceControlException. Device status updates
 * become CashDrawerStateChanged events carrying Open or Closed. Changing LogicalName shuts down
 * the current device before the new one is opened.
 */
using System;
using System.Threading;
using Microsoft.PointOfService;

namespace Melrefen.Common.Kassesystem
{
    public class DeviceControlException : Exception
    {
        public DeviceControlException(string message)
            : base(message)
        {
        }
    }

    public class CashDrawerStateChangedEventArgs
    {
        public CashDrawerState NewState { get; set; }
    }

    public class CashDrawer : ICashDrawer
    {
        /// <summary>
        /// Message for the DeviceControlException thrown by GetDrawerInstance when no device is
        /// held.
        /// </summary>
        private const string DEVICE_DISABLED_ERROR = "Kommunikasjon med kasseskuff er ikke opprettet";

        /// <summary>
        /// These are the only status codes Drawer_StatusUpdateEvent accepts; any other
        /// StatusUpdateEventArgs.Status makes it throw.
        /// </summary>
        private const int CASHDRAWER_STATUS_CLOSED = 0;
        private const int CASHDRAWER_STATUS_OPENED = 1;

        /// <summary>
        /// Null until OpenDevice fully succeeds, and null again after a failed open or while the
        /// name is being changed.
        /// </summary>
        private Microsoft.PointOfService.CashDrawer _drawer;
        private string _LogicalName = string.Empty;

        public CashDrawer(string logicalName)
        {
            LogicalName = logicalName;
        }

        /// <summary>
        /// Every device access goes through here, so a missing device surfaces as
        /// DeviceControlException rather than a NullReferenceException.
        /// </summary>
        private Microsoft.PointOfService.CashDrawer GetDrawerInstance()
        {
            if (_drawer == null)
            {
                throw new DeviceControlException(DEVICE_DISABLED_ERROR);
            }
            return _drawer;
        }

        private void OpenDevice(string logicalName)
        {
            var exp = new PosExplorer();
            var info = exp.GetDevice("CashDrawer", logicalName);

            var drawer = (Microsoft.PointOfService.CashDrawer)exp.CreateInstance(info);
            if (drawer != null)
            {
                try
                {
                    // Steps run in POS for .NET order: Open, Claim with a 1000 ms timeout for
                    // exclusive access, then enable. _drawer is assigned only after all of them
                    // succeed.
                    drawer.Open();
                    drawer.Claim(1000);
                    drawer.DeviceEnabled = true;
                    drawer.StatusUpdateEvent += Drawer_StatusUpdateEvent;
                    _drawer = drawer;
                }
                catch (PosControlException)
                {
                    // Undoes the partial setup: Release runs only if Claim got through, and Close
                    // always runs.
                    _drawer = null;
                    if (drawer.Claimed)
                    {
                        drawer.Release();
                    }
                    drawer.Close();
                }
            }
        }

        public event CashDrawerStateChangedEventHandler CashDrawerStateChanged;

        public string LogicalName
        {
            get
            {
                return _LogicalName;
            }
            set
            {
                // Only a different name reopens the device; assigning the current name keeps the
                // device as it is.
                if (_LogicalName != value)
                {
                    // Disables, releases and closes the old device, the reverse of OpenDevice's
                    // steps.
                    if (_drawer != null)
                    {
                        _drawer.DeviceEnabled = false;
                        _drawer.Release();
                        _drawer.Close();
                        _drawer = null;
                    }
                    OpenDevice(value);
                    // The name is stored even when OpenDevice swallowed a PosControlException, so
                    // a set name does not guarantee a held device.
                    _LogicalName = value;
                }
            }
        }

        public bool IsOpen
        {
            get
            {
                return GetDrawerInstance().DrawerOpened;
            }
        }

        public void Open()
        {
            GetDrawerInstance().OpenDrawer();
        }

        public void WaitForCashDrawerClosed()
        {
            // Blocks until the drawer reports closed; all four beep arguments are passed as 0.
            GetDrawerInstance().WaitForDrawerClose(0, 0, 0, 0);
        }

        public bool Enabled
        {
            get
            {
                return GetDrawerInstance().DeviceEnabled;
            }
            set
            {
                // Makes up to 11 attempts (i = 0 to 10) and sleeps 500 ms after each failed one
                // except the last, so the setter can block for about 5 seconds. If every attempt
                // fails, the setter returns without an exception. DeviceControlException from
                // GetDrawerInstance is not caught and escapes on the first attempt.
                for (int i = 0; i <= 10; ++i)
                {
                    try
                    {
                        GetDrawerInstance().DeviceEnabled = value;
                        break;
                    }
                    catch (PosControlException)
                    {
                        if (i < 10)
                        {
                            Thread.Sleep(500);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can hook in; the null-conditional call skips raising the event
        /// when no handler is attached.
        /// </summary>
        protected virtual void OnCashDrawerStateChanged(CashDrawerStateChangedEventArgs args)
        {
            CashDrawerStateChanged?.Invoke(this, args);
        }

        private void Drawer_StatusUpdateEvent(object sender, StatusUpdateEventArgs e)
        {
            var drawer = (Microsoft.PointOfService.CashDrawer)sender;
            var args = new CashDrawerStateChangedEventArgs();

            // Example: Status 1 raises the event with Open, while a status such as 2 throws
            // ArgumentException inside the device's event callback.
            if (e.Status == CASHDRAWER_STATUS_CLOSED)
            {
                args.NewState = CashDrawerState.Closed;
            }
            else if (e.Status == CASHDRAWER_STATUS_OPENED)
            {
                args.NewState = CashDrawerState.Open;
            }
            else
            {
                throw new ArgumentException(
                    string.Format("StatusUpdateEventArgs.Status må være {0} eller {1}",
                        CASHDRAWER_STATUS_CLOSED,
                        CASHDRAWER_STATUS_OPENED));
            }
            OnCashDrawerStateChanged(args);
        }
    }
}
