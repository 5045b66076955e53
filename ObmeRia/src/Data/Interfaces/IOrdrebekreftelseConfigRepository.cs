/*
 * Declares access to OrdrebekreftelseConfig, adding GetConfig in synchronous and asynchronous form
 * to the IRepository members.
 */
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IOrdrebekreftelseConfigRepository : IRepository<OrdrebekreftelseConfig>
    {
        OrdrebekreftelseConfig GetConfig();

        Task<OrdrebekreftelseConfig> GetConfigAsync();
    }
}
