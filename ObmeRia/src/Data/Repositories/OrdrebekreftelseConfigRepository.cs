/*
 * Reads the OrdrebekreftelseConfig kept under an argument-free id. It returns a newly constructed
 * OrdrebekreftelseConfig when the server returns nothing, with matching sync and async methods.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class OrdrebekreftelseConfigRepository : Repository<OrdrebekreftelseConfig>, IOrdrebekreftelseConfigRepository
    {
        public OrdrebekreftelseConfigRepository(IDataAccess<OrdrebekreftelseConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.OrdrebekreftelseConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; OrdrebekreftelseConfigId.Create takes no value, so
            // lookups by id always name one object.
            return OrdrebekreftelseConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new OrdrebekreftelseConfigReadParam();

        public OrdrebekreftelseConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // With zero rows, DefaultIfEmpty yields a new OrdrebekreftelseConfig; with more, the
            // first is taken, and the as cast gives null if it is of another type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new OrdrebekreftelseConfig()).First() as OrdrebekreftelseConfig;
        }

        public async Task<OrdrebekreftelseConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new OrdrebekreftelseConfig()).First() as OrdrebekreftelseConfig;
        }
    }
}
