/*
 * Runs outside programs as loopback servers for the tests. It picks a free port, starts the
 * process with arguments built from that port, and waits until a TCP connection succeeds. Dispose
 * stops the process again. It also gives unique temp folders and paths relative to the repository
 * root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Melrefen.Tests.ObmeRiaTests
{
    /// <summary>
    /// Starts the loopback servers the tests talk to, each on a free port, and stops them again.
    /// </summary>
    public sealed class Tjener : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the port is known when the
        /// arguments are built.
        /// </summary>
        public readonly int Port = FriPort();
        private readonly Process prosess;

        public Tjener(string program, Func<int, string> argumenter)
        {
            // Standard error is redirected so it can be read into the exception if the server
            // never answers.
            prosess = Process.Start(new ProcessStartInfo(program, argumenter(Port)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Up to 100 tries 100 ms apart, about ten seconds. The first successful connection
            // returns.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // The process is stopped before throwing, so a failed start leaves nothing running.
            Dispose();
            throw new InvalidOperationException(program + " svarer ikke: " + prosess.StandardError.ReadToEnd());
        }

        /// <summary>
        /// Goes five folders up from the base directory, then down into the given path.
        /// </summary>
        public static string Rot(string sti) => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..", sti));

        public static string NyMappe()
        {
            // A new GUID gives every call its own folder.
            string mappe = Path.Combine(Path.GetTempPath(), "obmeria-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mappe);
            return mappe;
        }

        static int FriPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill only while the process runs. WaitForExit makes sure the process is gone before
            // the port is used again.
            if (!prosess.HasExited) prosess.Kill();
            prosess.WaitForExit();
        }
    }
}
