/*
 * Reads the StdOrdreMetode list in blocking and Task forms; it does not extend IRepository.
 */
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IOrdreMetodeRepository
    {
        Task<IEnumerable<StdOrdreMetode>> GetOrdreMetoderAsync();
        IEnumerable<StdOrdreMetode> GetOrdreMetoder();
    }
}
