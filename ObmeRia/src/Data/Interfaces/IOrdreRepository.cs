/*
 * Repository for Ordre: lookup by order number with flags for notes, officer and participants;
 * listings by active state with optional dates, paging and lastUpdated, returned as List<Ordre>;
 * and Task-based saves of bemanning, of a new order together with a StdOrdreMetode, and of a Jobb.
 */
using SelviVio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IOrdreRepository : IRepository<Ordre>
    {
        Ordre GetOrder(int orderNumber, bool includeNotes = false, bool includeOfficer = false, bool includeParticipants = false);
        Task<Ordre> GetOrderAsync(int orderNumber, bool includeNotes = false, bool includeOfficer = false, bool includeParticipants = false);

        List<Ordre> GetOrders(bool? active, DateTime? fromDate = null, DateTime? toDate = null, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false);
        Task<List<Ordre>> GetOrdersAsync(bool? active, DateTime? fromDate = null, DateTime? toDate = null, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false);

        /// <summary>
        /// Overload without the date range; only its Task form also takes includeOfficer and
        /// includeNotes.
        /// </summary>
        List<Ordre> GetOrders(bool? active, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false);
        Task<List<Ordre>> GetOrdersAsync(bool? active, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false, bool includeOfficer = false, bool includeNotes = false);
        Task<Ordre> SaveOrdreBemanning(Ordre data);
        Task<Ordre> SaveNewOrderAsync(Ordre ordre, StdOrdreMetode stdOrdreMetode);
        Task<Jobb> SaveJobb(Jobb jobb);
    }
}
