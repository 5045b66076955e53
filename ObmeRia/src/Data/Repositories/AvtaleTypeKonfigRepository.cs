/*
 * Reads AvtaleTypeKonfig objects, all of them in one call through the data access for this TypeId,
 * with ids built from boxed ints.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class AvtaleTypeKonfigRepository : Repository<AvtaleTypeKonfig>, IAvtaleTypeKonfigRepository
    {
        public AvtaleTypeKonfigRepository(IDataAccess<AvtaleTypeKonfig> dataAccess) : base(dataAccess)
        {
        }
        protected override TypeId TypeId => TypeId.AvtaleTypeKonfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Any id that is not a boxed int, such as a string, throws InvalidCastException from
            // the cast.
            return AvtaleTypeId.Create((int)id);
        }

        public async Task<IEnumerable<AvtaleTypeKonfig>> GetAvtaleTyperAsync()
        {
            return await _dataAccess.FetchAllObjectsAsync(TypeId);
        }
    }

}
