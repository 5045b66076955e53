/*
 * Adds a parameterless GetConfig for MultiscanConfig, in blocking and Task forms, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IMultiscanConfigRepository : IRepository<MultiscanConfig>
    {
        MultiscanConfig GetConfig();
        Task<MultiscanConfig> GetConfigAsync();
    }
}
