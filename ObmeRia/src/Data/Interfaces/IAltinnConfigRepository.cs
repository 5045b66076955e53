/*
 * Adds a parameterless GetConfig for AltinnConfig, blocking and Task-returning, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IAltinnConfigRepository : IRepository<AltinnConfig>
    {
        AltinnConfig GetConfig();
        Task<AltinnConfig> GetConfigAsync();
    }
}
