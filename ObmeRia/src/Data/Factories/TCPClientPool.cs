using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Factories {
    /// <summary>
    /// Pool of tcp client connections - re-using existing connections instead of closing and reopening connections continously
    /// </summary>
    public class TCPClientPool : IClientPool, IDisposable {
        private string host;
        private int port;
        private Timer cleanupTimer; //Timer for checking pool connedctions
        private bool disposedValue;

        private TimeSpan ttl = new TimeSpan (0, 10, 0); //consider a client dead after 10 minutes
        private TimeSpan cleanupPeriode = new TimeSpan (0, 0, 10); //clean up client pool every 10 seconds

        /// <summary>
        /// The client connections managed by this pool
        /// </summary>
        private List<MelrefenTcpClientConnection> connections = new List<MelrefenTcpClientConnection> ();
        /// <summary>
        /// The timer starts at once and first fires after cleanupPeriode, so every pool owns a
        /// running timer until Dispose is called.
        /// </summary>
        public TCPClientPool (string host, int port) {

            this.host = host;
            this.port = port;
            cleanupTimer = new Timer (CleanupConnections, null, cleanupPeriode, cleanupPeriode);
        }

        /// <summary>
        /// Cleanup and free clients every 10 seconds. 
        /// </summary>
        private void CleanupConnections (object state) {
            // The connections list is the lock for every pool operation, so cleanup never runs at
            // the same time as GetClient or FreeClient.
            lock (connections) {

                // An empty pool has nothing to expire, ping or remove.
                if (connections.Count == 0) return;

                //Expire old client connections, ie dispose and mark as dead
                var toBeDisposed = connections.Where (con => !con.Active && DateTime.Now - con.LastUsed > ttl);

                // The query is lazy and is read here under the lock. The dispose is never undone,
                // so a client left here is never handed out again once it is marked dead.
                foreach (var c in toBeDisposed) {
                    try {
                        c.Client.Dispose ();
                        c.Dead = true;
                    } catch {
                        // If the dispose throws, the connection is still marked dead so it is
                        // removed below and not handed out again.
                        c.Dead = true;
                    }
                }

                //Ping and possibly destroy inactive connections
                Parallel.ForEach (connections.Where (con => !con.Active && DateTime.Now - con.LastUsed < ttl), c => {
                    try {
                        c.Dead = !c.Client.Ping ();
                    } catch {
                        c.Dead = true;
                    }
                });

                // ToList takes a copy first, because removing items from a list while a query runs
                // over it throws.
                var remove = connections.Where (con => !con.Active && con.Dead).ToList ();
                foreach (var c in remove) {
                    connections.Remove (c);
                }
            }
        }

        /// <summary>
        /// Must free client when returning data requested with GetClient-method. If not, pool will continously create new connections
        /// </summary>
        public void FreeClient (IMelrefenClient client) {
            lock (connections) {
                // Only an active entry holding the same client instance is freed. A client the
                // pool does not know, or one freed twice, is ignored.
                var found = connections.Find (con => con.Active && con.Client == client);
                if (found != null) {
                    found.Active = false;
                    // LastUsed is set on return, so the ttl of ten minutes counts from the last
                    // release and not from creation.
                    found.LastUsed = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Try to parse IP address and if valid generate endpoint to pass to melrefen client
        /// </summary>
        public bool TryGetEndpoint (string host, int port, out IPEndPoint endpoint) {
            endpoint = null;
            IPAddress address;
            if (!IPAddress.TryParse (host, out address)) return false;

            endpoint = new IPEndPoint (address, port);
            return true;
        }

        /// <summary>
        /// Method for creating new client objects
        /// </summary>
        public MelrefenTcpClient CreateClient (string host, int port) {
            // A numeric address becomes an IPEndPoint. Anything else, such as a host name, goes to
            // the host and port constructor.
            if (TryGetEndpoint (host, port, out var endPoint)) {
                return new MelrefenTcpClient (endPoint);
            } else {
                return new MelrefenTcpClient (host, port);
            }
        }

        /// <summary>
        /// Get a client to be used by repositories. 
        /// </summary>
        public IMelrefenClient GetClient () {
            lock (connections) {
                // Any idle entry is reused, including one marked dead that has not been removed
                // yet. A new connection is made only when every entry is active.
                var not_active = connections.Where (con => !con.Active);
                var first = not_active.FirstOrDefault ();
                if (first == null) {
                    // The pool has no upper limit. Each client taken and never freed adds one more
                    // permanent connection.
                    first = new MelrefenTcpClientConnection () { Client = CreateClient (host, port) };
                    connections.Add (first);
                }
                first.Active = true;
                return first.Client;
            }
        }
        /// <summary>
        /// Only the timer is released here. The pooled client connections are left as they are.
        /// </summary>
        protected virtual void Dispose (bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    if (cleanupTimer != null)
                        cleanupTimer.Dispose ();
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose () {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose (true);
        }
    }
}
