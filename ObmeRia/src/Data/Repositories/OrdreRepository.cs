using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Implements functions specific for orders
    /// </summary>
    public class OrdreRepository : Repository<Ordre>, IOrdreRepository
    {
        #region Construction

        /// <summary>
        /// Every read of an order goes through this data access object, and it is also the one that
        /// saves orders; jobs are saved through one of their own on the same pool.
        /// </summary>
        public OrdreRepository(IDataAccess<Ordre> dataAccess) : base(dataAccess) { }

        #endregion

        protected override TypeId TypeId => TypeId.ORDRE;

        /// <summary>
        /// Orders are identified through OrdreId.Create with an int order number, so the base
        /// GetById, GetByIds and their async forms throw here for this repository.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This getter builds a new read-params object on each access, so callers can set its flags
        /// without changing the defaults for other calls. By default the customer is read, but not
        /// staffing, officer or notes.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new OrdreReadParams { LesKunde = true, LesBemanning = false, LesSaksbehandler = false, LesNotat = false};

        /// <summary>
        /// Fetches the order with the specified order number
        /// </summary>
        /// <param name="orderNumber">The unique Melrefen id of the order</param>
        /// <param name="includeNotes">Include Melrefen-notes for the order if true</param>
        /// <param name="includeOfficer">Include data about the officer in the Order if true</param>
        /// <returns>The Order with the given ordernumber</returns>
        public Ordre GetOrder(int orderNumber, bool includeNotes = false, bool includeOfficer = false, bool includeParticipants = false)
        {
            // The cast matches the type built by DefaultReadParams, so readParams is a fresh
            // OrdreReadParams object that only this call changes.
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesNotat = includeNotes;
            readParams.LesSaksbehandler = includeOfficer;
            readParams.LesBemanning = includeParticipants;

            // The order number is wrapped as an OrdreId, and only the number is passed on to the
            // data access layer.
            var id = OrdreId.Create(orderNumber);

            return _dataAccess.FetchOneObject(id, readParams);
        }

        /// <summary>
        /// Async method for fetching the order with the specified order number
        /// </summary>
        /// <param name="orderNumber">The unique Melrefen id of the order</param>
        /// <param name="includeNotes">Include Melrefen-notes for the order if true</param>
        /// <param name="includeOfficer">Include data about the officer in the Order if true</param>
        /// <returns>The Order with the given ordernumber</returns>
        public async Task<Ordre> GetOrderAsync(int orderNumber, bool includeNotes = false, bool includeOfficer = false, bool includeParticipants = false)
        { 
            // This is the same flag setup as in GetOrder, so the blocking and async reads return
            // the same related data.
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesNotat = includeNotes;
            readParams.LesSaksbehandler = includeOfficer;
            readParams.LesBemanning = includeParticipants;

            var id = OrdreId.Create(orderNumber);
            
            return await _dataAccess.FetchOneObjectAsync(id, readParams);
        }

        /// <summary>
        /// Creates a filter that matches the given filter-criteria onto the orders in the database
        /// </summary>
        /// <param name="active">If given, only orders with this active state are included</param>
        /// <returns>A list of Orders matching the criteria</returns>
        public List<Ordre> GetOrders(bool? active, DateTime? fromDate = null, DateTime? toDate = null,
            int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false)
        {
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesBemanning = includeParticipants;

            // Each criterion that is given is added to this AND group, and a criterion left null
            // adds no filter at all.
            var combinedFilter = new AndGroup();

            if (active != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Aktiv, FilterOperator.EQUAL, new FilterValue(active)));

            if (fromDate != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_OrdreDato, FilterOperator.LARGER_EQUAL, new FilterValue(fromDate)));

            // The from date is inclusive and the to date is exclusive. For example, from 1 March
            // to 1 April gives every order dated in March and none dated 1 April.
            if (toDate != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_OrdreDato, FilterOperator.LESS, new FilterValue(toDate)));

            // Add criteria for last updated (if given)
            if (lastUpdated != null)
            {
                // An order matches if Sist_Endret is later than lastUpdated, or if Sist_Endret
                // equals it and JobbLastEdit is on or after it. A job edit can therefore bring in
                // an order whose own change time is exactly the cutoff.
                combinedFilter.Add(new OrGroup()
                {
                    new AndGroup()
                    {
                        new OperatorFilter(FeltId.ORDRE_Sist_Endret, FilterOperator.EQUAL, new FilterValue(lastUpdated)),
                        new OperatorFilter(FeltId.ORDRE_JobbLastEdit, FilterOperator.LARGER_EQUAL, new FilterValue(lastUpdated))
                    },
                    new OperatorFilter(FeltId.ORDRE_Sist_Endret, FilterOperator.LARGER, new FilterValue(lastUpdated))
                });
            }

            // Ready to fetch!
            var rc = new ReadCommand(TypeId.ORDRE, combinedFilter.Count() > 0 ? combinedFilter : null, null, readParams)
            {
                Pagination = (pageNumber != null || pageSize != null) ? new Pagination(pageNumber, pageSize) : null,
                SortOptions = new SortOptionCollection() { new SortOption() { FeltId = FeltId.ORDRE_Ordrenr, Order = SortOrder.DESCENDING } }
            };

            // Each returned object is cast to Ordre, so an object of another type makes this throw
            // InvalidCastException.
            return _dataAccess.FetchObjectsByReadCommands(new ReadCommandCollection() { rc }).ConvertAll(x => (Ordre)x);
        }

        /// <summary>
        /// Async method, creates a filter that matches the given filter-criteria onto the orders in the database
        /// </summary>
        /// <param name="activeOnly">If true, only active orders are included</param>
        /// <returns>A list of Orders matching the criteria</returns>
        public async Task<List<Ordre>> GetOrdersAsync(bool? activeOnly, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false, bool includeOfficer = false, bool includeNotes = false)
        {
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesBemanning = includeParticipants;
            readParams.LesSaksbehandler = includeOfficer;
            readParams.LesNotat = includeNotes;

            var combinedFilter = new AndGroup();

            // Only true adds a filter. Passing false gives the same result as null, which is all
            // orders, not just inactive ones.
            if (activeOnly != null)
                if (activeOnly == true)
                    combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Aktiv, FilterOperator.EQUAL, new FilterValue(activeOnly)));

            if (lastUpdated != null)
            {
                // This overload filters on Sist_Oppdatert with an inclusive bound, while the
                // date-range overloads use the Sist_Endret and JobbLastEdit rule.
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Sist_Oppdatert, FilterOperator.LARGER_EQUAL, new FilterValue(lastUpdated)));
            }

            // Ready to fetch!
            var rc = new ReadCommand(TypeId.ORDRE, combinedFilter.Count() > 0 ? combinedFilter : null, null, readParams)
            {
                Pagination = (pageNumber != null || pageSize != null) ? new Pagination(pageNumber, pageSize) : null,
                SortOptions = new SortOptionCollection() { new SortOption() { FeltId = FeltId.ORDRE_Ordrenr, Order = SortOrder.DESCENDING } }
            };

            var ordrer = (await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection() { rc })).ConvertAll(x => (Ordre)x);

            return ordrer;
        }

        /// <summary>
        /// Async method, filter out orders matching the given criteria.
        /// </summary>
        /// <param name="active">If given, only orders with this active state are returned</param>
        /// <returns>A list of orders matching the criteria.</returns>
        public async Task<List<Ordre>> GetOrdersAsync(bool? active, DateTime? fromDate = null, DateTime? toDate = null,
            int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false)
        {
            // This async overload builds the same filter as the blocking GetOrders that takes a
            // date range, so both return the same orders for the same arguments.
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesBemanning = includeParticipants;

            var combinedFilter = new AndGroup();

            if (active != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Aktiv, FilterOperator.EQUAL, new FilterValue(active)));

            if (fromDate != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_OrdreDato, FilterOperator.LARGER_EQUAL, new FilterValue(fromDate)));

            if (toDate != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_OrdreDato, FilterOperator.LESS, new FilterValue(toDate)));

            // Add criteria for last updated (if given)
            if (lastUpdated != null)
            {
                combinedFilter.Add(new OrGroup()
                {
                    new AndGroup()
                    {
                        new OperatorFilter(FeltId.ORDRE_Sist_Endret, FilterOperator.EQUAL, new FilterValue(lastUpdated)),
                        new OperatorFilter(FeltId.ORDRE_JobbLastEdit, FilterOperator.LARGER_EQUAL, new FilterValue(lastUpdated))
                    },
                    new OperatorFilter(FeltId.ORDRE_Sist_Endret, FilterOperator.LARGER, new FilterValue(lastUpdated))
                });
            }

            // Ready to fetch!
            var rc = new ReadCommand(TypeId.ORDRE, combinedFilter.Count() > 0 ? combinedFilter : null, null, readParams)
            {
                Pagination = (pageNumber != null || pageSize != null) ? new Pagination(pageNumber, pageSize) : null,
                SortOptions = new SortOptionCollection() { new SortOption() { FeltId = FeltId.ORDRE_Ordrenr, Order = SortOrder.DESCENDING } }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(
                new ReadCommandCollection() { rc })).ConvertAll(x => (Ordre)x);
        }

        /// <summary>
        /// Filter out orders matching the given criteria.
        /// </summary>
        /// <param name="active">If given, only orders with this active state are returned</param>
        /// <returns>A list of orders matching the criteria.</returns>
        public List<Ordre> GetOrders(bool? active, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeParticipants = false)
        {
            var readParams = DefaultReadParams as OrdreReadParams;
            readParams.LesBemanning = includeParticipants;

            var combinedFilter = new AndGroup();

            if (active != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Aktiv, FilterOperator.EQUAL, new FilterValue(active)));

            // This is an exclusive bound on Sist_Oppdatert. The async overload without a date
            // range uses an inclusive bound on the same field, so an order updated exactly at
            // lastUpdated is returned there but not here.
            if (lastUpdated != null)
                combinedFilter.Add(new OperatorFilter(FeltId.ORDRE_Sist_Oppdatert, FilterOperator.LARGER, new FilterValue(lastUpdated)));

            // Ready to fetch!
            var rc = new ReadCommand(TypeId.ORDRE, combinedFilter.Count() > 0 ? combinedFilter : null, null, readParams)
            {
                Pagination = (pageNumber != null || pageSize != null) ? new Pagination(pageNumber, pageSize) : null,
                SortOptions = new SortOptionCollection() { new SortOption() { FeltId = FeltId.ORDRE_Ordrenr, Order = SortOrder.DESCENDING } }
            };

            return _dataAccess.FetchObjectsByReadCommands(new ReadCommandCollection() { rc }).ConvertAll(x => (Ordre)x);
        }

        /// <summary>
        /// Saves a new order and returns the saved (with order number) order
        /// </summary>
        /// <param name="ordre">The order to save</param>
        /// <returns>The saved order</returns>
        public async Task<Ordre> SaveNewOrderAsync(Ordre ordre, StdOrdreMetode stdOrdreMetode)
        {
            // A new order is saved with its staffing, using the given standard order method, and
            // is read back with staffing, customer and officer. The returned object carries the
            // order number that the save assigned.
            var osp = new OrdreSaveParams { NyFraMelrefenUte = true, StdOrdreMetode = StdOrdreMetodeId.Create(stdOrdreMetode.DatabaseTag), LagreBemanning = true };
            var orp = new OrdreReadParams { LesBemanning = true, LesKunde = true, LesSaksbehandler = true };

            var savedOrder = await _dataAccess.SaveOneObjectAsync(ordre, osp, orp);

            return savedOrder;
        }

        /// <summary>
        /// Saves an order
        /// </summary>
        /// <param name="data">The order to be saved</param>
        /// <returns>The saved order</returns>
        public async Task<Ordre> SaveOrdreBemanning(Ordre data)
        {
            // Only staffing is written and read back, so the returned order has staffing but not
            // the customer from the default read.
            var osp = new OrdreSaveParams { LagreBemanning = true };
            var orp = new OrdreReadParams { LesBemanning = true };

            var savedOrder = await _dataAccess.SaveOneObjectAsync(data, osp, orp);

            return savedOrder;
        }

        /// <summary>
        /// Saves a job
        /// </summary>
        /// <param name="jobb">The job to save</param>
        /// <returns>The saved job</returns>
        public async Task<Jobb> SaveJobb(Jobb jobb)
        {
            return await new DataAccess<Jobb>(_dataAccess.clientPool).SaveOneObjectAsync(jobb);
        }
    }
}
