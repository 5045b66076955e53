/*
 * Declares access to SMSConfig, adding GetConfig in synchronous and asynchronous form to
 * IRepository.
 */
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface ISMSConfigRepository : IRepository<SMSConfig>
    {
        SMSConfig GetConfig();

        Task<SMSConfig> GetConfigAsync();
    }
}
