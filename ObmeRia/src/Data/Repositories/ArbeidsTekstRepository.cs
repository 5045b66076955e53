/*
 * Repository for ArbeidsTekst objects keyed by int id. Texts can be read all at once or only those
 * whose ArbeidsTekst field equals a given group, with the filtered read offered in both sync and
 * async form.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class ArbeidsTekstRepository : Repository<ArbeidsTekst>, IArbeidsTekstRepository
    {
        public ArbeidsTekstRepository(IDataAccess<ArbeidsTekst> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.ArbeidsTekst;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id object must be a boxed int; any other type throws InvalidCastException on
            // unboxing.
            return ArbeidsTekstId.Create((int)id);
        }

        public async Task<IEnumerable<ArbeidsTekst>> GetArbeidsTeksterAsync(ArbeidsTekstGruppe gruppe)
        {
            // One read command comparing FeltId.ArbeidsTekst with the group, so only texts of that
            // group come back.
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId.ArbeidsTekst, FeltId.ArbeidsTekst, FilterOperator.Equals, new FilterValue(gruppe)) };
            // OfType drops returned objects that are not ArbeidsTekst instead of throwing.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).OfType<ArbeidsTekst>();
        }

        public IEnumerable<ArbeidsTekst> GetArbeidsTekster(ArbeidsTekstGruppe gruppe)
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId.ArbeidsTekst, FeltId.ArbeidsTekst, FilterOperator.Equals, new FilterValue(gruppe)) };
            return _dataAccess.FetchObjectsByReadCommands(readCommands).OfType<ArbeidsTekst>();
        }

        public async Task<IEnumerable<ArbeidsTekst>> GetArbeidsTeksterAsync()
        {
            return await GetAllAsync(null, null).ConfigureAwait(false);
        }
    }
}
