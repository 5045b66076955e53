/*
 * Looks up the one service-selector configuration for a pair of service type and request type. It
 * reads the configuration by an object id built from the names of the two enum values.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using ObmeRia.Helpers.ServiceSelector;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
	public class ServiceSelectorConfigRepository : Repository<ServiceSelectorConfig>, IServiceSelectorConfigRepository
	{
		public ServiceSelectorConfigRepository(IDataAccess<ServiceSelectorConfig> dataAccess) : base(dataAccess)
		{
		}

		protected override TypeId TypeId => TypeId.ServiceSelectorConfig;

		protected override MelrefenObjectId CreateObjectId(object id)
		{
			// No single-value id exists for this type, so this override throws; GetConfigAsync
			// builds its two-part id itself.
			throw new System.NotSupportedException();
		}

		protected override ExtraReadParams DefaultReadParams => new ServiceSelectorConfigReadParam();

		public ServiceSelectorConfig GetConfig(ServiceType serviceType, RequestType requestType)
		{
			// Blocks on the async lookup, so a failure surfaces wrapped in an AggregateException.
			return GetConfigAsync(serviceType, requestType).Result;
		}

		public async Task<ServiceSelectorConfig> GetConfigAsync(ServiceType serviceType, RequestType requestType)
		{
			// Set up read command for the appropriate config (uses id because there can only be one config per service+request type)
			var filter = new ObjectIdFilter(ServiceSelectorConfigId.Create(serviceType.ToString(), requestType.ToString()));
			var RCs = new ReadCommandCollection
			{
				new ReadCommand(TypeId.ServiceSelectorConfig, filter)
				{
					Params = (DefaultReadParams as ServiceSelectorConfigReadParam)
				},
			};
			var collection = await _dataAccess.FetchObjectsByReadCommandsAsync(RCs).ConfigureAwait(false);
			// Yields null when no configuration matches the id or when the result is of another
			// type.
			return collection.FirstOrDefault() as ServiceSelectorConfig;
		}
	}

}
