using SelviVio;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// A repository that holds orderMethods from the Classifications. Noe: Despite the fact that you can create Methods for all kinds of objects, this repository is only for orderMethods
    /// </summary>
    public class OrdreMetodeRepository : Repository<StdOrdreMetode>, IOrdreMetodeRepository
    {
        public OrdreMetodeRepository(IDataAccess<StdOrdreMetode> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.StdOrdreMetode;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return StdOrdreMetodeId.Create((string)id);
        }

        public async Task<IEnumerable<StdOrdreMetode>> GetOrdreMetoderAsync()
        {
            var readCommands = new ReadCommandCollection {
                new ReadCommand(
                    TypeId.StdOrdreMetode,
                    FeltId.StdOrdreMetodeStdBrukGruppe,
                    FilterOperator.Equals,
                    new FilterValue(OrdreType.Orders))
            };

            // Read them.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).OfType<StdOrdreMetode>();
        }

        /// <summary>
        /// Gets the OrderMethods
        /// </summary>
        public IEnumerable<StdOrdreMetode> GetOrdreMetoder()
        {
            // Lets first fetch the objects from the server.
            var readCommands = new ReadCommandCollection {
                new ReadCommand(
                    TypeId.StdOrdreMetode,
                    FeltId.StdOrdreMetodeStdBrukGruppe,
                    FilterOperator.Equals,
                    new FilterValue(OrdreType.Orders))
            };

            // Read them.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).OfType<StdOrdreMetode>();
        }

    }
}
