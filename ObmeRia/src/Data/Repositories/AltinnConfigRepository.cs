/*
 * Reads the single AltinnConfig object through the shared data access, in a blocking or an
 * awaitable form. Both readers build one unfiltered ReadCommand for TypeId.AltinnConfig that
 * carries a fresh AltinnConfigReadParam. When the fetch yields nothing, both substitute a newly
 * built AltinnConfig, so a missing config gives callers a default object instead of null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class AltinnConfigRepository : Repository<AltinnConfig>, IAltinnConfigRepository
    {
        public AltinnConfigRepository(Data.DataAccess.IDataAccess<AltinnConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.AltinnConfig; }
        }

        /// <summary>
        /// Ignores its id argument and builds the id from AltinnConfigId.Create() with no input.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return AltinnConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new AltinnConfigReadParam();
            }
        }
        


        public AltinnConfig GetConfig()
        {
            var param = this.DefaultReadParams as AltinnConfigReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.AltinnConfig)
                {
                    Params = param
                }
            };

            // DefaultIfEmpty evaluates new AltinnConfig() on every call, even when rows exist. If
            // several objects come back, only the first is used.
            return _dataAccess.FetchObjectsByReadCommands(q).DefaultIfEmpty(new AltinnConfig()).First() as AltinnConfig;
        }

        public async Task<AltinnConfig> GetConfigAsync()
        {
            var param = this.DefaultReadParams as AltinnConfigReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.AltinnConfig)
                {
                    Params = param
                }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q)).DefaultIfEmpty(new AltinnConfig()).First() as AltinnConfig;
        }
    }
}
