/*
 * Declares a single asynchronous read of the KjørebokConfig record.
 */
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface ITransportConfigRepository
    {
        Task<KjørebokConfig> GetTransportConfigAsync();
    }
}
