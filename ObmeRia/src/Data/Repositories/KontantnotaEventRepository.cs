/*
 * Repository for KontantnotaEvent objects, adding only the type id and id conversion to the base
 * Repository.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class KontantnotaEventRepository : Repository<KontantnotaEvent>, IKontantnotaEventRepository
    {
        public KontantnotaEventRepository(IDataAccess<KontantnotaEvent> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.KontantnotaEvent;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id object must be a boxed int, else unboxing throws InvalidCastException.
            return KontantnotaEventId.Create((int)id);
        }
    }
}
