/*
 * Reads the checklist configuration, stored as a SkjemabankConfig object, through the shared data
 * access layer. TypeId, DefaultReadParams and both read methods all use the SkjemabankConfig type,
 * despite the class name. GetConfig and GetConfigAsync send one read command with fresh default
 * parameters and return the first object, or a new SkjemabankConfig when nothing is found.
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
    /// Repository for checklist config
    /// </summary>
    public class SjekklisteConfigRepository : Repository<SkjemabankConfig>, ISjekklisteConfigRepository
    {
        public SjekklisteConfigRepository(IDataAccess<SkjemabankConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.SkjemabankConfig; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // This repository never addresses the config by id, so id creation throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new SkjemabankConfigReadParam();
            }
        }


        public SkjemabankConfig GetConfig()
        {
            // DefaultReadParams builds a new SkjemabankConfigReadParam on each access, so this
            // cast always succeeds.
            var param = DefaultReadParams as SkjemabankConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.SkjemabankConfig, params_: param)
                  };

            // An empty fetch becomes a default SkjemabankConfig through DefaultIfEmpty, so First
            // never throws here. The as cast returns null only for a first object of another type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new SkjemabankConfig()).First() as SkjemabankConfig;
        }


        public async Task<SkjemabankConfig> GetConfigAsync()
        {
            var param = DefaultReadParams as SkjemabankConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.SkjemabankConfig, params_: param)
                  };

            // This is the same request as GetConfig, but awaited on the asynchronous fetch.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).DefaultIfEmpty(new SkjemabankConfig()).First() as SkjemabankConfig;
        }
    }
}
