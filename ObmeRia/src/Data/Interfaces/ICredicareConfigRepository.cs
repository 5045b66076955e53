/*
 * Adds a parameterless GetConfig for CredicareConfig, in blocking and Task forms, to IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface ICredicareConfigRepository : IRepository<CredicareConfig>
    {
        CredicareConfig GetConfig();
        Task<CredicareConfig> GetConfigAsync();
    }
}
