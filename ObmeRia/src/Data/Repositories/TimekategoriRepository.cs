/*
 * Reads time categories through the inherited data access. It returns either a list, which can be
 * narrowed to entries changed since a given time and paged, or one category looked up by its
 * string id.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class TimekategoriRepository : Repository<SelviVio.TimeKategori>, ITimekategoriRepository
    {
        public TimekategoriRepository(IDataAccess<TimeKategori> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.TimeKategori;

        protected override SelviVio.MelrefenObjectId CreateObjectId(object id)
        {
            // The id must be a boxed string; any other type makes the cast throw
            // InvalidCastException.
            return TimekatId.Create((string) id);
        }

        /// <summary>
        /// Get all time cathegories for all employees
        /// </summary>
        /// <returns>List of items with timecathegories</returns>
        public async Task<IEnumerable<SelviVio.TimeKategori>> GetTimekategorierAsync(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null)
        {
            // Without lastUpdated, the read command is built with a null filter and no change-time
            // condition is added.
            OperatorFilter lastUpdatedFilter = null;
            if (lastUpdated.HasValue)
            {
                lastUpdatedFilter = new OperatorFilter(FeltId.TimeKategori_LastUpdated, FilterOperator.GreaterOrEqual,
                    new FilterValue(lastUpdated));
            }

            var timekategoriCommand = new ReadCommandCollection();
            // Paging is set only when pageNumber is given; pageSize is passed through as is and
            // may be null. No read params are set on this command.
            timekategoriCommand.Add(new ReadCommand(TypeId.TimeKategori, lastUpdatedFilter)
            {
                Pagination = pageNumber == null ? null : new Pagination(pageNumber, pageSize)
            });
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(timekategoriCommand)).OfType<SelviVio.TimeKategori>();
        }

        /// <summary>
        /// Gets a timekategori by id
        /// </summary>
        public async Task<TimeKategori> GetTimekategoriAsync(string id)
        {
            // Fetches by a TimekatId built from the string id and passes null for the read params.
            return await _dataAccess.FetchOneObjectAsync(TimekatId.Create(id), null);
        }
    }
}
