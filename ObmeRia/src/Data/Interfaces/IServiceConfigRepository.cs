using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Generic form of the single-configuration repositories, limited to MelrefenObject types.
    /// </summary>
    public interface IServiceConfigRepository<T> : IRepository<T> where T : MelrefenObject
    {
        /// <summary>
        /// Returns the one configuration of type T.
        /// </summary>
        T GetConfig();

        Task<T> GetConfigAsync();
    }
}
