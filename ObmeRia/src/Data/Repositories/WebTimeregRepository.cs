/*
 * Reads, saves and deletes web time registrations through the inherited data access.
 * GetWebTimeregAsync sends each request to an order search or an employee search. Each search is
 * an AND filter on TimeReg fields, with a date range only when both bounds are given. The search
 * reads with default params that include time category, external references and customer. A read
 * by object id returns the first match or null, and deletion checks that the object exists first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

[assembly: InternalsVisibleTo("IntegrationTests")]

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for time registrations
    /// </summary>
	public class WebTimeregRepository : Repository<WebTimereg>, IWebTimeregRepository
    {
        public WebTimeregRepository(IDataAccess<WebTimereg> dataAccess) : base(dataAccess)
        { }

        protected override TypeId TypeId => TypeId.WebTimereg;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Expects a boxed int, which is combined with TypeId into a TimeRegistreringId; any
            // other type makes the cast throw.
            return TimeRegistreringId.Create(TypeId, (int)id);
        }

        /// <summary>
        /// Unlike the hour bank reads, these params read time category and customer too. LesOrdre
        /// is not set here.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new TimeRegistreringReadParams()
        {
            LesTimeKategori = true,
            LesEksterneReferanser = true,
            LesKunde = true
        };

        /// <summary>
        /// Get a work registration by employeenumber or a order number for a given timespan
        /// </summary>
        public async Task<IEnumerable<WebTimereg>> GetWebTimeregAsync(int? orderNumber = null, int? employeeNumber = null, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            // orderNumber takes precedence, so if both numbers are given only the order search
            // runs. For example, orderNumber 10 with employeeNumber 5 returns registrations for
            // order 10 from any employee.
            if (orderNumber.HasValue)
            {
                return await GetWebTimeregForOrder((int)orderNumber, fromDate, toDate);
            }

            if (employeeNumber.HasValue)
            {
                return await GetWebTimeregForEmployee((int)employeeNumber, fromDate, toDate);
            }

            // Reached only when neither number is given; dates alone are not enough to search.
            throw new ArgumentException("Must specify either order number of employee number");
        }


        /// <summary>
        /// Saves a timeregistration 
        /// </summary>
        public async Task<WebTimereg> SaveWebTimeregAsync(WebTimereg data)
        {
            // Returns the object the data access hands back after saving.
            return await _dataAccess.SaveOneObjectAsync(data);
        }

        /// <summary>
        /// Get a work registration by order
        /// </summary>
        private async Task<IEnumerable<WebTimereg>> GetWebTimeregForOrder(int orderNumber, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            var searchByOrder = new AndGroup();
            searchByOrder.Add(new OperatorFilter(FeltId.TimeReg_Ordrenr, FilterOperator.Equal, new FilterValue(orderNumber)));
            // Both dates are needed for the range. With only one, the search covers every date for
            // the order. The bounds are inclusive.
            if (fromDate.HasValue && toDate.HasValue)
            {
                searchByOrder.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.GreaterOrEqual, new FilterValue(fromDate)));
                searchByOrder.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.LessOrEqual, new FilterValue(toDate)));   
            }

            var readCommand = new ReadCommandCollection();
            readCommand.Add(new ReadCommand(TypeId.WebTimereg, searchByOrder) { Params = DefaultReadParams });
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebTimereg>();
        }

        /// <summary>
        /// Gets time registrations by employeenumber
        /// </summary>
        private async Task<IEnumerable<WebTimereg>> GetWebTimeregForEmployee(int employeeNumber, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            var searchByEmployeeNumber = new AndGroup();
            searchByEmployeeNumber.Add(new OperatorFilter(FeltId.TimeReg_Medarbeidernr, FilterOperator.Equal, new FilterValue(employeeNumber)));
            // Same rule as the order search: a single date bound is dropped, so all of the
            // employee's registrations are returned.
            if (fromDate.HasValue && toDate.HasValue)
            {
                searchByEmployeeNumber.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.GreaterOrEqual, new FilterValue(fromDate)));
                searchByEmployeeNumber.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.LessOrEqual, new FilterValue(toDate)));
            }
            
            var readCommand = new ReadCommandCollection();
            readCommand.Add(new ReadCommand(TypeId.WebTimereg, searchByEmployeeNumber) { Params = DefaultReadParams });
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebTimereg>();
        }

        public async Task<WebTimereg> GetWebTimeregByObjectId(MelrefenObjectId<TimeRegistreringId> id)
        {
            var readCommand = new ReadCommandCollection();
            // Uses an ObjectIdFilter with the default read params. The method returns the first
            // match, or null when none is found.
            readCommand.Add(new ReadCommand(TypeId.WebTimereg, new ObjectIdFilter(id)) { Params = DefaultReadParams });
            var items = (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebTimereg>();
            if (items.Count() > 0)
            {
                return items.First();
            }
            return null;
        }

        public async Task<bool> DeleteWebTimeregAsync(MelrefenObjectId<TimeRegistreringId> id)
        {
            // If the fetch returns null, DataAccessException is thrown and nothing is deleted.
            // Otherwise DataAccessHelper deletes by id and its bool result is returned.
            var obj = await _dataAccess.FetchOneObjectAsync(id, DefaultReadParams);
            if (obj == null)
            {
                throw new DataAccessException("Unknown id provided");
            }

            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, id);
        }
    }
}
