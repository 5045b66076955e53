/*
 * Declares queries, updates and saves for OrdreTimereg registrations, plus a single lookup by
 * object id. It does not derive from IRepository, so it has none of the generic paging or id
 * members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IOrdreTimeregRepository
    {
        /// <summary>
        /// All four filters are optional and default to null. The result is a sequence of
        /// OrdreTimereg, while the object-id lookup returns a TimeRegistrering.
        /// </summary>
        Task<IEnumerable<OrdreTimereg>> GetOrdreTimeregAsync(
            int? orderNumber = null,
            int? employeeNumber = null,
            DateTime? fromDate = null,
            DateTime? toDate = null);

        Task<OrdreTimereg> UpdateOrdreTimeregAsync(OrdreTimereg data);

        Task<OrdreTimereg> SaveOrdreTimeregAsync(OrdreTimereg data);

        /// <summary>
        /// Returner en enkelt TimeRegistrering over objektId
        /// </summary>
        Task<TimeRegistrering> GetOrdreTimeregByObjectId(MelrefenObjectId<TimeRegistreringId> melrefenObjectId);
    }
}
