/*
 * Reads hour bank registrations of type TimebankTimereg through the data access inherited from
 * Repository. Its one query builds an AND filter on employee number and a date range. It wraps
 * that filter in a read command that carries the default read params. It then keeps only the
 * TimebankTimereg objects from what the fetch returns.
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
   public class TimebankTimeregRepository : Repository<SelviVio.TimebankTimereg>, ITimebankTimeregRepository
    {
        public TimebankTimeregRepository(IDataAccess<TimebankTimereg> dataAccess) : base(dataAccess)
        {
        }

        protected override TypeId TypeId => TypeId.TimebankTimereg;

        /// <summary>
        /// This type does not support building an object id from a plain id, so this override
        /// always throws NotSupportedException.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reads external references but not time category, customer or order data. Each access
        /// creates a new params object.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new TimeRegistreringReadParams
        {
            LesTimeKategori = false,
            LesEksterneReferanser = true,
            LesKunde = false,
            LesOrdre = false
        };

        /// <summary>
        /// Get all hour bank registrations for an employee for a given time span.
        /// </summary>
        /// <param name="employeeNumber">Employee number to get registrations for.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns>Return all hour bank registrations for a given employee</returns>
        public async Task<IEnumerable<object>> GetEmployeeHourbankRegistrations(int employeeNumber, DateTime fromDate, DateTime toDate)
        {
            // All three conditions must hold. Both date bounds are inclusive and always applied;
            // unlike the web registration searches, they are not optional.
            var searchByEmployee = new AndGroup();
            searchByEmployee.Add(new OperatorFilter(FeltId.TimeReg_Medarbeidernr, FilterOperator.Equal, new FilterValue(employeeNumber)));
            searchByEmployee.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.GreaterOrEqual, new FilterValue(fromDate)));
            searchByEmployee.Add(new OperatorFilter(FeltId.TimeReg_Dato, FilterOperator.LessOrEqual, new FilterValue(toDate)));

            var readCommand = new ReadCommandCollection();
            readCommand.Add(new ReadCommand(TypeId.TimebankTimereg, searchByEmployee) {Params = DefaultReadParams});

            // OfType drops any returned object that is not a TimebankTimereg, though the declared
            // element type stays object. ConfigureAwait(true) resumes on the captured context.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand).ConfigureAwait(true)).OfType<SelviVio.TimebankTimereg>();
        }
    }
}
