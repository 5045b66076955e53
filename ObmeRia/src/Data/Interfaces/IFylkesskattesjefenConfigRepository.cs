/*
 * Adds a parameterless GetConfig for FylkesskattesjefenConfig, in blocking and Task forms, to
 * IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IFylkesskattesjefenConfigRepository : IRepository<FylkesskattesjefenConfig>
    {
        FylkesskattesjefenConfig GetConfig();
        Task<FylkesskattesjefenConfig> GetConfigAsync();
    }
}
