/*
 * Reads the NelfoDigitalpennConfig stored under an argument-free id. It returns a new
 * NelfoDigitalpennConfig when the server has none, so callers never see an empty result from the
 * read itself.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class NelfoDigitalpennConfigRepository : Repository<NelfoDigitalpennConfig>, INelfoDigitalpennConfigRepository
    {
        public NelfoDigitalpennConfigRepository(IDataAccess<NelfoDigitalpennConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.NelfoDigitalpennConfig;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is ignored; NelfoDigitalpennConfigId.Create takes no value, so every
            // id lookup targets the same object.
            return NelfoDigitalpennConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams => new NelfoDigitalpennConfigReadParam();

        public NelfoDigitalpennConfig GetConfig()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            // An empty read gives a new NelfoDigitalpennConfig through DefaultIfEmpty, and more
            // than one object keeps only the first. The as cast yields null if that object has
            // another type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new NelfoDigitalpennConfig()).First() as NelfoDigitalpennConfig;
        }

        public async Task<NelfoDigitalpennConfig> GetConfigAsync()
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId, params_: DefaultReadParams) };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).DefaultIfEmpty(new NelfoDigitalpennConfig()).First() as NelfoDigitalpennConfig;
        }
    }
}
