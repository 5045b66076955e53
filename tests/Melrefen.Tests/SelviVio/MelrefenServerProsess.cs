/*
 * Runs the MelrefenServer program under mono as a child process for tests, on its own loopback
 * port and with its own temporary data folder. The constructor picks the port and then calls
 * Start, which launches the process and polls until it accepts TCP connections. Omstart stops the
 * process and starts it again on the same port and folder. Dispose stops it and deletes the
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Melrefen.Tests.SelviVioTests
{
    /// <summary>
    /// Starts stubs/MelrefenServer with mono on a free loopback port and a data folder of its own.
    /// </summary>
    public sealed class MelrefenServerProsess : IDisposable
    {
        private Process _prosess;
        private readonly string _versjon;

        public MelrefenServerProsess() : this(null) { }

        internal MelrefenServerProsess(string versjon)
        {
            _versjon = versjon;
            DataMappe = Path.Combine(Path.GetTempPath(), "melrefenserver-" + Guid.NewGuid().ToString("N"));
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so the server can bind that port itself.
            var lytter = new TcpListener(IPAddress.Loopback, 0);
            lytter.Start();
            Port = ((IPEndPoint)lytter.LocalEndpoint).Port;
            lytter.Stop();
            Start();
        }

        public int Port { get; private set; }
        public string DataMappe { get; private set; }

        private void Start()
        {
            string exe = new Uri(typeof(MelrefenServer.Program).Assembly.CodeBase).LocalPath;
            // The version comes last among the arguments. With the public constructor it is null,
            // which interpolates as an empty string.
            _prosess = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" 127.0.0.1 {Port} \"{DataMappe}\" {_versjon}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Polls up to 200 times with 100 ms pauses, about 20 seconds in all, and returns on
            // the first connection that succeeds.
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // If the process has already exited, its redirected standard error is added to the
            // message to show why it stopped.
            throw new TimeoutException("MelrefenServer svarer ikke på port " + Port + (_prosess.HasExited ? ": " + _prosess.StandardError.ReadToEnd() : ""));
        }

        private void Stopp()
        {
            // Only a process that is still running is killed. WaitForExit makes sure it has ended
            // before the handle is disposed or the same port is reused by Start.
            if (!_prosess.HasExited)
                _prosess.Kill();
            _prosess.WaitForExit();
            _prosess.Dispose();
        }

        public void Omstart()
        {
            Stopp();
            Start();
        }

        public void Dispose()
        {
            Stopp();
            Directory.Delete(DataMappe, true);
        }
    }
}
