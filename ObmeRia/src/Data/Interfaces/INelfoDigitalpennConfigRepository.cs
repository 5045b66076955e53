/*
 * Adds a parameterless GetConfig for NelfoDigitalpennConfig, in blocking and Task forms, to
 * IRepository.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface INelfoDigitalpennConfigRepository : IRepository<NelfoDigitalpennConfig>
    {
        NelfoDigitalpennConfig GetConfig();
        Task<NelfoDigitalpennConfig> GetConfigAsync();
    }
}
