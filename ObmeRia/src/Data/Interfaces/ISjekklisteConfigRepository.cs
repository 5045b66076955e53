/*
 * Declares access to SkjemabankConfig, adding GetConfig in synchronous and asynchronous form to
 * IRepository.
 */
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface ISjekklisteConfigRepository : IRepository<SkjemabankConfig>
    {
        SkjemabankConfig GetConfig();

        Task<SkjemabankConfig> GetConfigAsync();
    }
}
