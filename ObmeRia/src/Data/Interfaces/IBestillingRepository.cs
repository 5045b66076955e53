/*
 * Repository for Bestilling adding two Task-based GetAllAsync overloads, one also taking a
 * lastUpdated DateTime; lesSpesifikasjon defaults to true and paging to null.
 */
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IBestillingRepository : IRepository<Bestilling>
    {
        Task<IEnumerable<Bestilling>> GetAllAsync(bool lesSpesifikasjon = true, int? pageNumber = null, int? pageSize = null);
        Task<IEnumerable<Bestilling>> GetAllAsync(System.DateTime lastUpdated, bool lesSpesifikasjon = true, int? pageNumber = null, int? pageSize = null);
    }
}
