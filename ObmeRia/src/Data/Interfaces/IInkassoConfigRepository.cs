/*
 * Adds a parameterless GetConfig for InkassoConfig, blocking and Task-returning, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IInkassoConfigRepository : IRepository<InkassoConfig>
    {
        InkassoConfig GetConfig();
        Task<InkassoConfig> GetConfigAsync();
    }
}
