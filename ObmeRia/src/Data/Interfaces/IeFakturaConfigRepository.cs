/*
 * Declares access to eFakturaConfig, adding GetConfig in synchronous and asynchronous form to
 * IRepository.
 */
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IeFakturaConfigRepository : IRepository<eFakturaConfig>
    {
        eFakturaConfig GetConfig();

        Task<eFakturaConfig> GetConfigAsync();
    }
}
