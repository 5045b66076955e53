using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for the driving-log configuration, of which a single instance is read.
    /// </summary>
    public class TransportConfigRepository : Repository<KjørebokConfig>, ITransportConfigRepository
    {
        public TransportConfigRepository(IDataAccess<KjørebokConfig> dataAccess) : base(dataAccess) { }

        /// <summary>
        /// Type id.
        /// </summary>
        protected override TypeId TypeId => TypeId.KjørebokConfig;

        /// <summary>
        /// Creates an object id for item of type KjørebokConfig.
        /// </summary>
        /// <param name="id">Serialized id.</param>
        /// <returns>Typed object id.</returns>
        protected override SelviVio.MelrefenObjectId CreateObjectId(object id)
        {
            // The id must be a boxed int; any other type throws an invalid cast.
            return AvtaleId.Create((int)id);
        }

        /// <summary>
        /// Get the KjørebokConfig from Melrefen.
        /// </summary>
        /// <returns>KjørebokConfig from Melrefen</returns>
        public async Task<KjørebokConfig> GetTransportConfigAsync()
        {
            // The config is read with an empty object id, so no key is needed; intervals and login
            // data are loaded as well.
            return await _dataAccess.FetchOneObjectAsync(new EmptyObjectId(TypeId.KjørebokConfig), new KjørebokConfigReadParams { LesIntervaller = true, LesLogin = true });
        }
    }
}
