using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Implements functions specific for work list templates
    /// </summary>
    public class SjekklisteMalRepository : Repository<SjekklisteMal>, ISjekklisteMalRepository
    {
        #region Construction

        /// <summary>
        /// The check-list templates are keyed by a string id.
        /// </summary>
        public SjekklisteMalRepository(IDataAccess<SjekklisteMal> dataAccess) : base(dataAccess) { }

        #endregion

        protected override TypeId TypeId => TypeId.SJKLSTEMAL;

        protected override ExtraReadParams DefaultReadParams => new SjekklisteMalReadParams();

        /// <summary>
        /// The id must be a string, or the cast throws InvalidCastException.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Create from object which will be SjekklisteMal Identifier
            return SjekklisteMalId.Create((string)id);
        }

        public async Task<SjekklisteMal> GetSjekklisteMalAsync(string id)
        {
            var readParams = DefaultReadParams as SjekklisteMalReadParams;

            return await _dataAccess.FetchOneObjectAsync(CreateObjectId(id), readParams);
        }

        /// <summary>
        /// Async method, filter out work list templates matching the given criteria.
        /// </summary>
        /// <param name="lastUpdated">If given, only work list templates changed since this time are returned</param>
        /// <returns>A list of work list templates.</returns>
        public async Task<IEnumerable<SjekklisteMal>> GetSjekklisteMalerAsync(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null)
        {
            OperatorFilter updatedFilter = null;
            if (lastUpdated != null)
            {
                updatedFilter = new OperatorFilter(FeltId.SJKLSTEMAL_Sist_Endret, FilterOperator.LARGER_EQUAL, new FilterValue(lastUpdated));
            }

            // Ready to fetch!
            var rcs = new ReadCommandCollection();
            // A null filter reads all templates. Paging is used only when pageNumber is given, so
            // a pageSize on its own is ignored.
            rcs.Add(new ReadCommand(TypeId.SJKLSTEMAL, updatedFilter)
            {
                Pagination = (pageNumber != null ? new Pagination(pageNumber, pageSize) : null),
                Params = DefaultReadParams
            });

            var melrefenObjects = await _dataAccess.FetchObjectsByReadCommandsAsync(rcs);

            return melrefenObjects.OfType<SjekklisteMal>();
        }
    }
}
