/*
 * GetClient hands out an IMelrefenClient, FreeClient takes one back; the pool is disposable.
 */
using SelviVio;
using System;

namespace ObmeRia.Data.Factories
{
    public interface IClientPool : IDisposable
    {
        IMelrefenClient GetClient();
        void FreeClient(IMelrefenClient client);
    }
}
