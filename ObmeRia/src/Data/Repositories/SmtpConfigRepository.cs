/*
 * Reads a single SMTP configuration record. CreateObjectId ignores its argument and always builds
 * the same fixed identifier, so GetConfig and GetConfigAsync pass null as the id. Both read with
 * no extra read params.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class SmtpConfigRepository : Repository<SmtpConfig>, IServiceConfigRepository<SmtpConfig>
    {
        public SmtpConfigRepository(IDataAccess<SmtpConfig> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.SMTP_CFG;

        public SmtpConfig GetConfig()
        {
            return _dataAccess.FetchOneObject(CreateObjectId(null), null);
        }

        public async Task<SmtpConfig> GetConfigAsync()
        {
            return await _dataAccess.FetchOneObjectAsync(CreateObjectId(null), null).ConfigureAwait(false);
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return SmtpConfigId.Create();
        }
    }
}
