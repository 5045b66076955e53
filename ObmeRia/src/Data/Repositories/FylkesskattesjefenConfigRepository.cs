/*
 * Reads the FylkesskattesjefenConfig stored under an argument-free id. When nothing is stored, it
 * returns a new FylkesskattesjefenConfig instead of null, in sync and async versions.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class FylkesskattesjefenConfigRepository : Repository<FylkesskattesjefenConfig>, IFylkesskattesjefenConfigRepository
    {
        public FylkesskattesjefenConfigRepository(IDataAccess<FylkesskattesjefenConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.FylkesskattesjefenConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; FylkesskattesjefenConfigId.Create takes no value, so
            // every id names the same object.
            return FylkesskattesjefenConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new FylkesskattesjefenConfigReadParam();

        public FylkesskattesjefenConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // No rows means DefaultIfEmpty gives a new FylkesskattesjefenConfig; several rows
            // means only the first is used, and the as cast yields null if it has another type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new FylkesskattesjefenConfig()).First() as FylkesskattesjefenConfig;
        }

        public async Task<FylkesskattesjefenConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // Same read as GetConfig, awaited without resuming on the caller's synchronization
            // context.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new FylkesskattesjefenConfig()).First() as FylkesskattesjefenConfig;
        }
    }
}
