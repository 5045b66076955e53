/*
 * Pairs a SelviVio.MelrefenTcpClient with settable Active and Dead flags and a LastUsed time that
 * starts at the local time the object is created.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IntegrationTests")]

namespace ObmeRia.Data.Factories
{
    public class MelrefenTcpClientConnection
    {
        public bool Active { get; set; }
        public bool Dead;
        public SelviVio.MelrefenTcpClient Client { get; set; }
        public DateTime LastUsed { get; set; } = DateTime.Now;
    }
}
