/*
 * Reads the single SMS configuration object through the shared data access layer, with matching
 * blocking and awaitable methods. Both build one read command for TypeId.SMSConfig using a new
 * SMSConfigReadParam and return the first object fetched. An empty result gives a newly
 * constructed SMSConfig, so callers always receive an instance unless the first object is of
 * another type.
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
    /// Repository for SMS config
    /// </summary>
    public class SMSConfigRepository : Repository<SMSConfig>, ISMSConfigRepository
    {
        public SMSConfigRepository(IDataAccess<SMSConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.SMSConfig; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The SMS config is read by type alone, so creating an id from a value is rejected
            // with NotSupportedException.
            throw new NotSupportedException();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new SMSConfigReadParam();
            }
        }


        public SMSConfig GetConfig()
        {
            var param = DefaultReadParams as SMSConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.SMSConfig, params_: param)
                  };

            // With no stored config, DefaultIfEmpty yields a new SMSConfig and First returns it.
            // With several stored configs, only the first in fetch order is used.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).DefaultIfEmpty(new SMSConfig()).First() as SMSConfig;
        }


        public async Task<SMSConfig> GetConfigAsync()
        {
            var param = DefaultReadParams as SMSConfigReadParam;
            var readCommands = new ReadCommandCollection()
                  {
                      new ReadCommand(TypeId.SMSConfig, params_: param)
                  };

            // The awaited fetch goes through the same empty-result fallback as the blocking read.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).DefaultIfEmpty(new SMSConfig()).First() as SMSConfig;
        }
    }
}
