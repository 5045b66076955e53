/*
 * Reads products (Vare) and their product info links through the inherited data access. Each query
 * builds a ReadCommandCollection holding one ReadCommand with a filter, optional paging and
 * sometimes the default read params. It then keeps only results of the expected type. The filters
 * cover change time and export flag, exact product number or EAN, description text, product number
 * with a trailing '*', and product catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

[assembly: InternalsVisibleTo("IntegrationTests")]

namespace ObmeRia.Data.Repositories
{
    public class VareRepository : Repository<Vare>, IVareRepository
    {
        public VareRepository(IDataAccess<Vare> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.Vare;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Building an object id from a plain id always throws NotSupportedException here;
            // single products are fetched through VareId.Create in GetVareAsync instead.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Turns off reading stock information. Only GetVareAsync and the filtered GetVarerAsync
        /// pass these params.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new VareReadParams { LesLagerInfo = false };

        public async Task<Vare> GetVareAsync(string vareNummer, int fagomr)
        {
            // A product is addressed by its number and fagomr together, combined into one VareId.
            return await _dataAccess.FetchOneObjectAsync(VareId.Create(vareNummer, fagomr), DefaultReadParams);
        }

        /// <summary>
        /// Gets all products (with last updated filter)
        /// </summary>
        /// <param name="lastUpdated">Last updated filter from which to synch. If null, all products are included</param>
        /// <param name="pageNumber">If paginated download then the page number to get ie: 0, 1, 2</param>
        /// <param name="pageSize">If paginated download, number of items per page</param>
        /// <param name="onlyEksporterTilHH">(ExportToMobile) Specifies whether only items where ExportToMobile is "Sjekket" should be included</param>
        /// <returns>List of products</returns>
        public async Task<IEnumerable<Vare>> GetVarerAsync(DateTime? lastUpdated = null, int? pageNumber = null, int? pageSize = null, bool onlyEksporterTilHH = false)
        {
            var command = new ReadCommandCollection();

            // There are four cases. With both lastUpdated and onlyEksporterTilHH, the filter is an
            // AND of both conditions. With lastUpdated alone, it is only the change-time filter.
            // With onlyEksporterTilHH alone, it is only the export flag filter. With neither, it
            // stays null. The export condition always compares with true, because it is built only
            // when the flag is true.
            BaseFilter filter;
            if (lastUpdated.HasValue)
            {
                if (onlyEksporterTilHH)
                {
                    var filter1 = new AndGroup();
                    filter1.Add(new OperatorFilter(FeltId.Vare_Endret, FilterOperator.GreaterOrEqual,
                        new FilterValue(lastUpdated)));
                    filter1.Add(new OperatorFilter(FeltId.Vare_Eksporter_til_hh, FilterOperator.Equal,
                        new FilterValue(onlyEksporterTilHH)));
                    filter = filter1;
                }
                else
                {
                    filter = new OperatorFilter(FeltId.Vare_Endret, FilterOperator.GreaterOrEqual, new FilterValue(lastUpdated));
                }
            }
            else
            {
                filter = onlyEksporterTilHH ? new OperatorFilter(FeltId.Vare_Eksporter_til_hh, FilterOperator.Equal, new FilterValue(onlyEksporterTilHH)) : null;
            }

            // Paging is attached only when pageNumber has a value, for example page 2 with size
            // 50. A pageSize given without a pageNumber is ignored.
            command.Add(
                new ReadCommand(TypeId.Vare, filter) { Params = DefaultReadParams, Pagination = pageNumber.HasValue ? new Pagination(pageNumber, pageSize) : null });

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command)).OfType<Vare>();
        }

        public async Task<IEnumerable<SelviVio.ProduktInfoLenke>> GetProduktInfoLenke(string productNumber, int productCatalogId)
        {
            var command = new ReadCommandCollection();
            // Links are read by product number and product catalog id together. The filter uses
            // the Vare field ids on the ProduktInfoLenke type, and no read params are set.
            command.Add(new ReadCommand(TypeId.ProduktInfoLenke,
                new AndGroup {
                    new OperatorFilter(FeltId.Vare_VareNr, FilterOperator.Equal,
                        new FilterValue(productNumber)),
                    new OperatorFilter(FeltId.Vare_VareGruppe,
                    FilterOperator.Equal, new FilterValue(productCatalogId))}));

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command).ConfigureAwait(false)).OfType<ProduktInfoLenke>();
        }

        #region Non Paginated

        public async Task<IEnumerable<Vare>> GetVarerAsync(string vareNummer)
        {
            var command = new ReadCommandCollection();
            // Matches the product number exactly and returns all hits as a list, without paging or
            // read params.
            command.Add(new ReadCommand(TypeId.Vare,
                new OperatorFilter(FeltId.Vare_VareNr, FilterOperator.Equal,
                    new FilterValue(vareNummer))));

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command).ConfigureAwait(false)).OfType<Vare>();
        }

        public async Task<IEnumerable<Vare>> GetVarerByEanAsync(string ean)
        {
            var command = new ReadCommandCollection();
            // Matches the EAN exactly and returns all hits as a list, without paging or read
            // params.
            command.Add(new ReadCommand(TypeId.Vare,
                new OperatorFilter(FeltId.Vare_Ean, FilterOperator.Equal,
                    new FilterValue(ean))));

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command).ConfigureAwait(false))
                .OfType<Vare>();
        }

        #endregion Non Paginated

        public async Task<IEnumerable<Vare>> GetProductsByTextSearch(string searchText, bool mostUsed = false, int? pageNumber = null, int? pageSize = null)
        {
            // The search text and the mostUsed flag go into a VareBeskrivelseFilter together with
            // the fixed 0 argument. Paging follows the same pageNumber rule as GetVarerAsync.
            VareBeskrivelseFilter filter = new VareBeskrivelseFilter(searchText, 0, mostUsed);

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(
                new ReadCommandCollection
                {
                    new ReadCommand(TypeId.Vare,
                        filter)
                    {
                        Pagination = pageNumber.HasValue ? new Pagination(pageNumber, pageSize) : null
                    }
                }).ConfigureAwait(false)).OfType<Vare>();
        }

        public async Task<IEnumerable<Vare>> GetProductsByProductNumberSearch(string searchNumber, int? pageNumber = null, int? pageSize = null)
        {
            var command = new ReadCommandCollection();

            // The Equal filter gets searchNumber with '*' appended, so "12" is sent as "12*" and a
            // null searchNumber becomes "*". How the trailing '*' is matched is left to the data
            // access.
            command.Add(new ReadCommand(TypeId.Vare,
                new OperatorFilter(FeltId.Vare_VareNr, FilterOperator.Equal,
                    new FilterValue(searchNumber + "*")))
            {
                Pagination = pageNumber.HasValue ? new Pagination(pageNumber, pageSize) : null
            });

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command).ConfigureAwait(false)).OfType<Vare>();
        }

        public async Task<IEnumerable<Vare>> GetProductsByProductNumberSearch(int productCatalogId, string searchNumber, int? pageNumber = null, int? pageSize = null)
        {
            var command = new ReadCommandCollection();

            // Works like the overload above, but the product catalog id must also match; both
            // conditions sit in one AND group.
            command.Add(new ReadCommand(TypeId.Vare,
                new AndGroup {
                    new OperatorFilter(FeltId.Vare_VareGruppe, FilterOperator.Equal,
                        new FilterValue(productCatalogId)),
                    new OperatorFilter(FeltId.Vare_VareNr, FilterOperator.Equal,
                        new FilterValue(searchNumber + "*"))})
            {
                Pagination = pageNumber.HasValue ? new Pagination(pageNumber, pageSize) : null
            });

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(command).ConfigureAwait(false)).OfType<Vare>();
        }
    }
}
