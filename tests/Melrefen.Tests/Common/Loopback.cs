using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Melrefen.Tests.CommonTests
{
    /// <summary>
    /// A server run by Debian's python3 on a free loopback port, with a folder of its own; stopped
    /// and removed on Dispose. Arguments: {0} port, {1} folder, {2} the repository's root.
    /// </summary>
    sealed class Loopback : IDisposable
    {
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        readonly Process m_Process;

        public Loopback(string arguments)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Folder = Path.Combine(Path.GetTempPath(), "melrefen-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            m_Process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format(arguments, Port, Folder, Root)) { UseShellExecute = false });
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("localhost", Port))
                        return;
                }
                catch (SocketException) when (i < 100 && !m_Process.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public int Port { get; }
        public string Folder { get; }

        static string FindRoot(string dir)
        {
            return File.Exists(Path.Combine(dir, "Melrefen.sln")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/', '\\')));
        }

        public void Dispose()
        {
            m_Process.Kill();
            m_Process.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
