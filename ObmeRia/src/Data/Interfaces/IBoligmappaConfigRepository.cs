/*
 * Adds a parameterless GetConfig for BoligmappaConfig, in blocking and Task forms, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IBoligmappaConfigRepository : IRepository<BoligmappaConfig>
    {
        BoligmappaConfig GetConfig();
        Task<BoligmappaConfig> GetConfigAsync();
    }
}
