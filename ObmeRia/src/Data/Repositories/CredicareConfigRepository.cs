/*
 * Reads the CredicareConfig stored under an argument-free id, and gives a newly constructed
 * CredicareConfig when the server returns none.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class CredicareConfigRepository : Repository<CredicareConfig>, ICredicareConfigRepository
    {
        public CredicareConfigRepository(IDataAccess<CredicareConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.CredicareConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; CredicareConfigId.Create takes no value, so every id
            // lookup aims at the same object.
            return CredicareConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new CredicareConfigReadParam();

        public CredicareConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // With no rows, DefaultIfEmpty supplies a new CredicareConfig; with several, the first
            // wins. The as cast gives null if that first object is another type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new CredicareConfig()).First() as CredicareConfig;
        }

        public async Task<CredicareConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new CredicareConfig()).First() as CredicareConfig;
        }
    }
}
