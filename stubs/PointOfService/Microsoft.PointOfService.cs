// Stand-in for the Microsoft.PointOfService namespace: one cash drawer, "CashDrawer1", that opens on
// OpenDrawer, is pushed shut a moment later and reports both as status updates. No POS printer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Microsoft.PointOfService
{
    /// <summary>
    /// A device is found by type and logical name, and CreateInstance gives a new CashDrawer for
    /// any found device. OpenDrawer needs Open, Claim and DeviceEnabled = true in that order, each
    /// step checked by the next. DrawerOpened reads the reset event, which the one-shot 200 ms
    /// timer sets. Claim ignores its timeout, and WaitForDrawerClose ignores its beep arguments and
    /// just blocks until the drawer is closed.
    /// </summary>
    public class PosExplorer
    {
        private static readonly DeviceInfo[] s_Devices = { new DeviceInfo("CashDrawer", "CashDrawer1") };

        public List<DeviceInfo> GetDevices(string type)
        {
            return Array.FindAll(s_Devices, d => d.Type == type).ToList();
        }

        public DeviceInfo GetDevice(string type, string logicalName)
        {
            return Array.Find(s_Devices, d => d.Type == type && Array.IndexOf(d.LogicalNames, logicalName) >= 0);
        }

        public object CreateInstance(DeviceInfo device)
        {
            return device == null ? null : new CashDrawer();
        }
    }

    public class DeviceInfo
    {
        public DeviceInfo(string type, params string[] logicalNames)
        {
            Type = type;
            LogicalNames = logicalNames;
        }

        public string Type { get; }
        public string[] LogicalNames { get; }
    }

    public class PosControlException : Exception
    {
        public PosControlException(string message) : base(message)
        {
        }
    }

    public class StatusUpdateEventArgs : EventArgs
    {
        public StatusUpdateEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; }
    }

    public delegate void StatusUpdateEventHandler(object sender, StatusUpdateEventArgs e);

    public class CashDrawer
    {
        public const int StatusClosed = 0;
        public const int StatusOpen = 1;

        private const int OpenMilliseconds = 200;

        private readonly ManualResetEvent m_Closed = new ManualResetEvent(true);
        private Timer m_Shut;
        private bool m_Opened;
        private bool m_Enabled;

        public event StatusUpdateEventHandler StatusUpdateEvent;

        public bool Claimed { get; private set; }

        public bool DrawerOpened
        {
            get { return !m_Closed.WaitOne(0); }
        }

        public bool DeviceEnabled
        {
            get { return m_Enabled; }
            set
            {
                if (!Claimed)
                {
                    throw new PosControlException("The device is not claimed.");
                }
                m_Enabled = value;
            }
        }

        public void Open()
        {
            m_Opened = true;
        }

        public void Claim(int timeout)
        {
            if (!m_Opened)
            {
                throw new PosControlException("The device is not open.");
            }
            Claimed = true;
        }

        public void Release()
        {
            m_Enabled = false;
            Claimed = false;
        }

        public void Close()
        {
            Release();
            m_Opened = false;
        }

        public void OpenDrawer()
        {
            if (!m_Enabled)
            {
                throw new PosControlException("The device is not enabled.");
            }
            m_Closed.Reset();
            StatusUpdateEvent?.Invoke(this, new StatusUpdateEventArgs(StatusOpen));
            m_Shut = new Timer(_ =>
            {
                m_Closed.Set();
                StatusUpdateEvent?.Invoke(this, new StatusUpdateEventArgs(StatusClosed));
            }, null, OpenMilliseconds, Timeout.Infinite);
        }

        public void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay)
        {
            m_Closed.WaitOne();
        }
    }
}
