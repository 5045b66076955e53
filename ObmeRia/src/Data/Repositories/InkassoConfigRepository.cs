/*
 * Reads the single Inkasso configuration object through the shared data access layer. GetConfig
 * blocks and GetConfigAsync awaits, but both send one read command for TypeId.InkassoConfig with
 * fresh default read parameters and keep only the first object returned. When nothing is stored,
 * callers get a default-constructed InkassoConfig instead of null or an exception.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for Inkasso config
    /// </summary>
    public class InkassoConfigRepository : Repository<InkassoConfig>, IInkassoConfigRepository
    {
        public InkassoConfigRepository(IDataAccess<InkassoConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.InkassoConfig; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Inkasso config has no id in this repository, so building an object id always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new InkassoConfigReadParam();
            }
        }


        public InkassoConfig GetConfig()
        {
            var param = DefaultReadParams as InkassoConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.InkassoConfig, params_: param)
                  };

            // The fallback InkassoConfig is built on every call, even when the fetch finds a
            // stored config. If several objects come back, all but the first are ignored.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new InkassoConfig()).First() as InkassoConfig;
        }


        public async Task<InkassoConfig> GetConfigAsync()
        {
            var param = DefaultReadParams as InkassoConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.InkassoConfig, params_: param)
                  };

            // This is the same request as GetConfig. The fetch is awaited before DefaultIfEmpty
            // and First run, so the fallback applies to the completed result.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).DefaultIfEmpty(new InkassoConfig()).First() as InkassoConfig;
        }
    }
}
