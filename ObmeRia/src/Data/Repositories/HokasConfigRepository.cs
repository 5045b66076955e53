/*
 * Reads the HokasConfig stored under an argument-free id. It falls back to a newly constructed
 * HokasConfig when the server returns nothing.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class HokasConfigRepository : Repository<HokasConfig>, IHokasConfigRepository
    {
        public HokasConfigRepository(IDataAccess<HokasConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.HokasConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored because HokasConfigId.Create takes no value, so all id
            // lookups hit one object.
            return HokasConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new HokasConfigReadParam();

        public HokasConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // An empty result becomes a new HokasConfig through DefaultIfEmpty; otherwise the
            // first object is taken, or null if the as cast fails.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new HokasConfig()).First() as HokasConfig;
        }

        public async Task<HokasConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new HokasConfig()).First() as HokasConfig;
        }
    }
}
