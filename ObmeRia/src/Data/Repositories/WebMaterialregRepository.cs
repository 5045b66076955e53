/*
 * Reads, saves and deletes web material registrations through the inherited data access. The
 * public read chooses an order search or an employee search. Each is an AND filter with an
 * optional date range, run with the default read params. A single registration can be read by
 * object id. Deletion fetches the object first, so an unknown id raises DataAccessException before
 * any delete is tried.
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
    public class WebMaterialregRepository : Repository<WebMaterialReg>, IWebMaterialregRepository
    {
        public WebMaterialregRepository(IDataAccess<WebMaterialReg> dataAccess) : base(dataAccess) {  }

        protected override TypeId TypeId => TypeId.WebMaterialreg;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The plain id must be a boxed int. It is combined with this repository's TypeId into
            // a MaterialRegistreringId.
            return MaterialRegistreringId.Create(TypeId, (int)id);
        }

        /// <summary>
        /// Leaves out employee, product, order and customer data when reading.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new MaterialRegistreringReadParams()
        {
            LesMedarbeider = false,
            LesVare = false,
            LesOrdre = false,
            LesKunde = false
        };

        public async Task<IEnumerable<WebMaterialReg>> GetWebMaterialregAsync(int? orderNumber = null, int? employeeNumber = null, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            // Order number wins: if both orderNumber and employeeNumber are given, employeeNumber
            // is ignored. If neither is given, the method throws ArgumentException.
            if (orderNumber.HasValue)
            {
                return await GetWebMaterialregForOrder((int) orderNumber, fromDate, toDate);
            }

            if (employeeNumber.HasValue)
            {
                return await GetWebMaterialregForEmployee((int) employeeNumber, fromDate, toDate);
            }

            throw new ArgumentException("Must specify either order number of employee number");
        }

        public async Task<WebMaterialReg> SaveWebMaterialregAsync(WebMaterialReg data)
        {
            // Returns whatever object the data access hands back from saving this registration.
            return await _dataAccess.SaveOneObjectAsync(data);
        }

        public async Task<bool> SaveWebMaterialregAsync(IEnumerable<WebMaterialReg> data)
        {
            // Saves the whole batch in one call and returns the data access's bool result.
            return await _dataAccess.SaveObjectsAsync(data);
        }


        private async Task<IEnumerable<WebMaterialReg>> GetWebMaterialregForOrder(int orderNumber, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            var searchByOrder = new AndGroup();
            searchByOrder.Add(new OperatorFilter(FeltId.MaterialReg_OrdreNr, FilterOperator.Equal, new FilterValue(orderNumber)));
            // The date range applies only when both bounds are given; a fromDate or toDate on its
            // own is dropped. Both bounds are inclusive.
            if (fromDate.HasValue && toDate.HasValue)
            {
                searchByOrder.Add(new OperatorFilter(FeltId.MaterialReg_Dato, FilterOperator.GreaterOrEqual, new FilterValue(fromDate)));
                searchByOrder.Add(new OperatorFilter(FeltId.MaterialReg_Dato, FilterOperator.LessOrEqual, new FilterValue(toDate)));
            }

            var readCommand = new ReadCommandCollection();
            readCommand.Add(new ReadCommand(TypeId.WebMaterialreg, searchByOrder) {Params = DefaultReadParams});
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebMaterialReg>();
        }

        private async Task<IEnumerable<WebMaterialReg>> GetWebMaterialregForEmployee(int employeeNumber, DateTime? fromDate = null,
            DateTime? toDate = null)
        {
            var searchByEmployee = new AndGroup();
            searchByEmployee.Add(new OperatorFilter(FeltId.MaterialReg_Medarbeidernr, FilterOperator.Equal, new FilterValue(employeeNumber)));
            // Same rule as the order search: with only one date bound, all registrations of the
            // employee are returned.
            if (fromDate.HasValue && toDate.HasValue)
            {
                searchByEmployee.Add(new OperatorFilter(FeltId.MaterialReg_Dato, FilterOperator.GreaterOrEqual, new FilterValue(fromDate)));
                searchByEmployee.Add(new OperatorFilter(FeltId.MaterialReg_Dato, FilterOperator.LessOrEqual, new FilterValue(toDate)));
            }

            var readCommand = new ReadCommandCollection();
            readCommand.Add(new ReadCommand(TypeId.WebMaterialreg, searchByEmployee) { Params = DefaultReadParams });
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebMaterialReg>();
        }

        public async Task<WebMaterialReg> GetWebMaterialregByObjectId(MelrefenObjectId<MaterialRegistreringId> id)
        {
            var readCommand = new ReadCommandCollection();
            // Reads through an ObjectIdFilter with the default read params. It returns the first
            // match, or null when nothing comes back.
            readCommand.Add(new ReadCommand(TypeId.WebMaterialreg, new ObjectIdFilter(id)) { Params = DefaultReadParams });
            var items = (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)).OfType<WebMaterialReg>();
            if (items.Count() > 0)
            {
                return items.First();
            }
            return null;
        }

        public async Task<bool> DeleteWebMaterialregAsync(MelrefenObjectId<MaterialRegistreringId> id)
        {
            // The fetched object is used only for the null check. The delete itself goes through
            // DataAccessHelper by id, and its bool result is returned.
            var obj = await _dataAccess.FetchOneObjectAsync(id, DefaultReadParams);
            if (obj == null)
            {
                throw new DataAccessException("Unknown id provided");
            }

            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, id);
        }
    }
}
