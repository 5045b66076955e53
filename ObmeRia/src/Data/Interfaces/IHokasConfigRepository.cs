/*
 * Adds a parameterless GetConfig for HokasConfig, blocking and Task-returning, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IHokasConfigRepository : IRepository<HokasConfig>
    {
        HokasConfig GetConfig();
        Task<HokasConfig> GetConfigAsync();
    }
}
