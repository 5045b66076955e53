/*
 * Reads time registration records for one order or one employee through the injected data access
 * object. GetOrdreTimeregAsync picks a private helper based on which number is given. Each helper
 * builds an AND filter on that number plus an optional inclusive date range. It wraps the filter
 * in a single ReadCommand carrying DefaultReadParams, so time category, external references and
 * customer are read. Only OrdreTimereg results are kept. GetOrdreTimeregByObjectId follows the
 * same path but selects by identifier instead of by filter fields.
 */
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
    /// CreateObjectId throws, so the inherited GetById, GetByIds and their async forms throw
    /// NotSupportedException whenever they are called. Reading by identifier goes through
    /// GetOrdreTimeregByObjectId instead.
    /// </summary>
    public class OrdreTimeregRepository : Repository<OrdreTimereg>, IOrdreTimeregRepository
    {
        #region Absrtact overrides

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataAccess"></param>
        public OrdreTimeregRepository(IDataAccess<OrdreTimereg> dataAccess) : base(dataAccess) { }

        /// <summary>
        /// Type identifier
        /// </summary>
        protected override TypeId TypeId => TypeId.ORDRE_TIMEREG;

        /// <summary>
        /// Create an identifier
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Params to include when fetching data
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new TimeRegistreringReadParams
        {
            LesTimeKategori = true,
            LesEksterneReferanser = true,
            LesKunde = true
        };

        #endregion

        /// <summary>
        /// Get the order employeerelations, either for one order or for an employee
        /// </summary>
        /// <param name="orderNumber">Order number</param>
        /// <param name="employeeNumber">Employee number</param>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns></returns>
        public async Task<IEnumerable<OrdreTimereg>> GetOrdreTimeregAsync(int? orderNumber = null, int? employeeNumber = null, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Order number wins when both are given. For example, orderNumber 12 with
            // employeeNumber 7 reads by order only, and the employee number is ignored. With
            // neither number given, no read is made and the call fails with ArgumentException.
            if (orderNumber != null)
                return await GetWebTimeregApiForOrder(orderNumber.Value, fromDate, toDate);
            else if (employeeNumber != null)
                return await GetOrdreTimeregForEmployee(employeeNumber.Value, fromDate, toDate);
            else
                throw new ArgumentException("Must specify either order number of employee number");
        }

        /// <summary>
        /// Save a ordere-employee relation
        /// </summary>
        /// <param name="data">Ordere-employee relation</param>
        /// <returns></returns>
        public Task<OrdreTimereg> SaveOrdreTimeregAsync(OrdreTimereg data)
        {
            // Saving and updating are not available here. Callers always get
            // NotSupportedException, whatever they pass in.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Update a ordere-employee relation
        /// </summary>
        /// <param name="data">Ordere-employee relation</param>
        /// <returns></returns>
        public Task<OrdreTimereg> UpdateOrdreTimeregAsync(OrdreTimereg data)
        {
            throw new NotSupportedException();
        }

        private async Task<IEnumerable<OrdreTimereg>> GetWebTimeregApiForOrder(int orderNumber, DateTime? fromDate = null, DateTime? toDate = null)
        {
            var combinedFilter = new AndGroup();
            combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_Ordrenr, FilterOperator.EQUAL, new FilterValue(orderNumber)));
            // The date range is applied only when both bounds are present. A lone fromDate or
            // toDate adds no date criterion, so every registration on the order is returned.
            if (fromDate != null && toDate != null)
            {
                // Both bounds are inclusive (LARGER_EQUAL and LESS_EQUAL). Passing the same value
                // for fromDate and toDate therefore selects registrations dated exactly at that
                // value.
                combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_Dato, FilterOperator.LARGER_EQUAL, new FilterValue(fromDate)));
                combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_Dato, FilterOperator.LESS_EQUAL, new FilterValue(toDate)));
            }

            var command = new ReadCommandCollection();
            // DefaultReadParams builds a new params object on every access, so this command does
            // not share its params with any other read.
            command.Add(new ReadCommand(TypeId.ORDRE_TIMEREG, combinedFilter) { Params = DefaultReadParams });

            var orderEmployeeRelations = await _dataAccess.FetchObjectsByReadCommandsAsync(command);

            // OfType drops any returned object that is not an OrdreTimereg, and it drops nulls.
            // The result is evaluated lazily, each time the caller enumerates it.
            return orderEmployeeRelations.OfType<OrdreTimereg>();
        }

        /// <summary>
        /// Same as the order variant, except the fixed criterion matches TIMEREG_EmpId against the
        /// employee number.
        /// </summary>
        private async Task<IEnumerable<OrdreTimereg>> GetOrdreTimeregForEmployee(int employeeNumber, DateTime? fromDate = null, DateTime? toDate = null)
        {
            var combinedFilter = new AndGroup();
            combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_EmpId, FilterOperator.EQUAL, new FilterValue(employeeNumber)));
            if (fromDate != null && toDate != null)
            {
                combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_Dato, FilterOperator.LARGER_EQUAL, new FilterValue(fromDate)));
                combinedFilter.Add(new OperatorFilter(FeltId.TIMEREG_Dato, FilterOperator.LESS_EQUAL, new FilterValue(toDate)));
            }

            var command = new ReadCommandCollection();
            command.Add(new ReadCommand(TypeId.ORDRE_TIMEREG, combinedFilter) { Params = DefaultReadParams });

            var orderEmployeeRelations = await _dataAccess.FetchObjectsByReadCommandsAsync(command);

            return orderEmployeeRelations.OfType<OrdreTimereg>();
        }

        /// <summary>
        /// Fetch ordre/employee relations
        /// </summary>
        /// <param name="melrefenObjectId">Identifier of the time registration</param>
        /// <returns></returns>
        public async Task<TimeRegistrering> GetOrdreTimeregByObjectId (MelrefenObjectId<TimeRegistreringId> melrefenObjectId)
        {
            var command = new ReadCommandCollection();
            // ObjectIdFilter narrows the read to the registration with this identifier. No date or
            // number criteria are added.
            command.Add(new ReadCommand(TypeId.ORDRE_TIMEREG, new ObjectIdFilter(melrefenObjectId)) { Params = DefaultReadParams });

            var orderEmployeeRelations = (await _dataAccess.FetchObjectsByReadCommandsAsync(command)).OfType<OrdreTimereg>();

            // Count() and then First() each enumerate the filtered sequence. An empty result
            // returns null instead of throwing, so callers must check for null.
            if (orderEmployeeRelations.Count() > 0)
                return orderEmployeeRelations.First();

            return null;
        }
    }
}
