/*
 * Reads the MultiscanConfig kept under an argument-free id, giving a new MultiscanConfig in place
 * of a missing one, in sync and async versions.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class MultiscanConfigRepository : Repository<MultiscanConfig>, IMultiscanConfigRepository
    {
        public MultiscanConfigRepository(IDataAccess<MultiscanConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.MultiscanConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; MultiscanConfigId.Create takes no value, so each lookup
            // names the same object.
            return MultiscanConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new MultiscanConfigReadParam();

        public MultiscanConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // If nothing is read, DefaultIfEmpty supplies a new MultiscanConfig. If several are
            // read, the first is used, and the as cast returns null when its type differs.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new MultiscanConfig()).First() as MultiscanConfig;
        }

        public async Task<MultiscanConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new MultiscanConfig()).First() as MultiscanConfig;
        }
    }
}
