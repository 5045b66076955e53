/*
 * Repository for Bruker objects keyed by a string id, read with BrukerReadParams by default, with
 * GetBrukereAsync returning all users.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class BrukerRepository : Repository<Bruker>, IBrukerRepository
    {
        public BrukerRepository(IDataAccess<Bruker> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.Bruker;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id object must be a string, or the cast throws InvalidCastException.
            return BrukerId.Create((string)id);
        }

        protected override ExtraReadParams DefaultReadParams => new BrukerReadParams();

        public async Task<IEnumerable<Bruker>> GetBrukereAsync()
        {
            return await GetAllAsync(null, null).ConfigureAwait(false);
        }
    }
}
