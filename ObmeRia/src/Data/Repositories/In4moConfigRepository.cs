/*
 * Reads the single In4mo configuration object through the shared data access layer, offering a
 * blocking and an awaitable read that build the same one-command request. Each read returns the
 * first object fetched, or a newly built default config when the fetch returns nothing.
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
    /// Repository for In4mo config
    /// </summary>
    public class In4moConfigRepository : Repository<In4moConfig>, IIn4moConfigRepository
    {
        public In4moConfigRepository(IDataAccess<In4moConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.In4moConfig; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // In4mo config is not addressed by id in this repository, so any request to build an
            // object id throws NotSupportedException.
            throw new NotSupportedException();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new In4moConfigReadParam();
            }
        }


        public In4moConfig GetConfig()
        {
            // The getter returns a new In4moConfigReadParam on every call, so this cast cannot
            // fail and no read shares parameter state with another.
            var param = DefaultReadParams as In4moConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.In4moConfig, params_: param)
                  };

            // DefaultIfEmpty makes an empty result give a fresh In4moConfig rather than throwing
            // from First. The as cast gives null only if the first fetched object is of some other
            // type.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new In4moConfig()).First() as In4moConfig;
        }


        public async Task<In4moConfig> GetConfigAsync()
        {
            var param = DefaultReadParams as In4moConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.In4moConfig, params_: param)
                  };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).DefaultIfEmpty(new In4moConfig()).First() as In4moConfig;
        }
    }
}
