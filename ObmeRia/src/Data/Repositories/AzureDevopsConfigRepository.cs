using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Security.Cryptography;
using System;
using System.Threading.Tasks;
using ObmeRia.Helpers.Crypto;

namespace ObmeRia.Data.Repositories
{
    // This is a repository only for one item, hence a not "normal" repository
    // because the entity object ID is always the same
	internal class AzureDevopsConfigRepository : Repository<AzureDevopsConfig>, IServiceConfigRepository<AzureDevopsConfig>
	{
		public AzureDevopsConfigRepository(IDataAccess<AzureDevopsConfig> dataAccess) : base(dataAccess)
		{
		}

		protected override TypeId TypeId => TypeId.AzureDevopsConfig;

		public AzureDevopsConfig GetConfig()
		{
			return _dataAccess.FetchOneObject(CreateObjectId(null));
		}

		public async Task<AzureDevopsConfig> GetConfigAsync()
		{
			return await _dataAccess.FetchOneObjectAsync(CreateObjectId(null)).ConfigureAwait(false);
		}

		protected override MelrefenObjectId CreateObjectId(object id)
		{
			return AzureDevopsConfigId.Create();
		}
	}
}
