using System;
using Melrefen.Tests.SelviVioTests;
using ObmeRia.Data.Factories;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    [CollectionDefinition("Melrefen-server")]
    public class MelrefenServerSamling : ICollectionFixture<MedMelrefenServer> { }

    /// <summary>
    /// One Melrefen server stand-in for the tests in the collection, with a pool to it registered
    /// in RepositoryFactory, as the program does at its start.
    /// </summary>
    public sealed class MedMelrefenServer : IDisposable
    {
        public readonly MelrefenServerProsess Server = new MelrefenServerProsess();
        public readonly TCPClientPool Pool;

        public MedMelrefenServer()
        {
            Pool = new TCPClientPool("127.0.0.1", Server.Port);
            RepositoryFactory.RegisterPool(Pool);
        }

        /// <summary>
        /// Puts objects on the server that the program only reads.
        /// </summary>
        public void Lagre(params MelrefenObject[] objekter)
        {
            var klient = Pool.GetClient();
            var transaksjon = new Transaction();
            foreach (var obj in objekter)
                transaksjon.Save(obj);
            Assert.True(klient.Commit(transaksjon).Committed);
            Pool.FreeClient(klient);
        }

        public void Dispose()
        {
            Pool.Dispose();
            Server.Dispose();
        }
    }
}
