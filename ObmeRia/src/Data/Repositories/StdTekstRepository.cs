/*
 * Reads standard texts keyed by a string id. GetByIdAsync overrides the base version so that notes
 * are read, because DefaultReadParams stays null in this class.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class StdTekstRepository : Repository<StdTekst>, IStdTekstRepository
    {
        protected override TypeId TypeId => TypeId.STDTXT;

        public StdTekstRepository(IDataAccess<StdTekst> dataAccess) : base(dataAccess) { }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            if (id is string)
                return StdTekstId.Create((string)id);

            // Any non-string id, such as an int, yields a null identifier. That null is passed on
            // to the data access.
            return null;
        }

        public override async Task<StdTekst> GetByIdAsync(object id)
        {
            var extraReadParams = new StdTekstReadParam() { LesNotat = true };
            return await _dataAccess.FetchOneObjectAsync(CreateObjectId(id), extraReadParams).ConfigureAwait(false);
        }
    }
}
