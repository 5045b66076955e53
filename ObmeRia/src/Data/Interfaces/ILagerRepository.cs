/*
 * Repository for Lager adding Task-based reads of LagerStatus and LagerBevegelse lists by lager
 * id, saving one LagerBevegelse, and listing all with an optional lastUpdated time.
 */
using SelviVio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface ILagerRepository : IRepository<Lager>
    {
        Task<IList<LagerStatus>> GetAllLagerVareByLagerIdAsync(int lagerId);
        Task<IEnumerable<LagerBevegelse>> GetAllLagerUttakByLagerIdAsync(int lagerId);
        Task<LagerBevegelse> SaveLagerUttakAsync(LagerBevegelse bevegelse);
        Task<IEnumerable<Lager>> GetAllAsync(DateTime? lastUpdated);
    }
}
