/*
 * Declares access to ServiceSelectorConfig records. Unlike the other config repositories, its
 * GetConfig takes a ServiceType and a RequestType as arguments.
 */
using System.Threading.Tasks;
using SelviVio;
using ObmeRia.Helpers.ServiceSelector;

namespace ObmeRia.Data.Interfaces
{
    public interface IServiceSelectorConfigRepository : IRepository<ServiceSelectorConfig>
    {
        ServiceSelectorConfig GetConfig(ServiceType serviceType, RequestType requestType);

        Task<ServiceSelectorConfig> GetConfigAsync(ServiceType serviceType, RequestType requestType);
      
    }
}
