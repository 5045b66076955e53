/*
 * Reads the eFakturaConfig stored under an argument-free id, substituting a newly constructed
 * eFakturaConfig when the server has none, in sync and async versions.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class eFakturaConfigRepository : Repository<eFakturaConfig>, IeFakturaConfigRepository
    {
        public eFakturaConfigRepository(IDataAccess<eFakturaConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.eFakturaConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; eFakturaConfigId.Create takes no value, so every lookup
            // names the same object.
            return eFakturaConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new eFakturaConfigReadParam();

        public eFakturaConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // An empty read yields a new eFakturaConfig through DefaultIfEmpty; otherwise the
            // first object is used, or null if the as cast fails.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new eFakturaConfig()).First() as eFakturaConfig;
        }

        public async Task<eFakturaConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new eFakturaConfig()).First() as eFakturaConfig;
        }
    }
}
