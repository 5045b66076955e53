/*
 * Repository for Fagomr objects keyed by int id, read by default with LesPrisTypeLeverandører and
 * LesVaregrupper set. It looks them up by id, by name or all together, or by change date with
 * optional paging. It saves one or many, and deletes through DataAccessHelper. Most lookups come
 * in sync and async pairs that build the same read.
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
    public class FagområdeRepository : Repository<Fagomr>, IFagområdeRepository
    {
        public FagområdeRepository(IDataAccess<Fagomr> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.Fagomr;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return FagomrId.Create((int)id);
        }

        protected override ExtraReadParams DefaultReadParams => new FagomrReadParams { LesPrisTypeLeverandører = true, LesVaregrupper = true };

        /// <summary>
        /// Fagomr has no change-date field to filter on, so the date and the page are applied to the
        /// full list here.
        /// </summary>
        public async Task<IEnumerable<Fagomr>> GetFagområdeAsync(DateTime lastUpdated, int? pageNumber = null, int? pageSize = null)
        {
            // The whole list is fetched and filtered in memory. A lastUpdated of DateTime.MinValue
            // keeps every item, since any TimeStamp is at least that.
            var fagområder = (await GetAllAsync(null, null).ConfigureAwait(false)).Where(f => f.TimeStamp >= lastUpdated);
            // Without a page number, all matches are returned and pageSize is ignored.
            if (!pageNumber.HasValue)
                return fagområder;
            var side = new Pagination(pageNumber, pageSize);
            // Skip and Take slice the filtered sequence by the StartPos and NumItems that
            // Pagination derives from the page number and size.
            return fagområder.Skip(side.StartPos).Take(side.NumItems);
        }

        public async Task<Fagomr> GetFagområderAsync(string navn)
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId.Fagomr, FeltId.Fagomr__Navn, FilterOperator.Equals, new FilterValue(navn)) { Params = DefaultReadParams } };
            // When several share the name, the first returned wins; when none match, the result is
            // null.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).OfType<Fagomr>().FirstOrDefault();
        }

        public Fagomr GetFagområder(string navn)
        {
            var readCommands = new ReadCommandCollection { new ReadCommand(TypeId.Fagomr, FeltId.Fagomr__Navn, FilterOperator.Equals, new FilterValue(navn)) { Params = DefaultReadParams } };
            return _dataAccess.FetchObjectsByReadCommands(readCommands).OfType<Fagomr>().FirstOrDefault();
        }

        public async Task<Fagomr> GetFagområderAsync(int katid)
        {
            return await GetByIdAsync(katid).ConfigureAwait(false);
        }

        public Fagomr GetFagområder(int katid)
        {
            return GetById(katid);
        }

        public async Task<IEnumerable<Fagomr>> GetAllFagområderAsync()
        {
            return await GetAllAsync(null, null).ConfigureAwait(false);
        }

        public IEnumerable<Fagomr> GetAllFagområder()
        {
            return GetAll(null, null);
        }

        public async Task<Fagomr> SaveFagområderAsync(Fagomr data)
        {
            return await SaveAsync(data).ConfigureAwait(false);
        }

        public async Task<bool> SaveFagområderAsync(IEnumerable<Fagomr> data)
        {
            // The whole collection goes to the data access in one call, and only its overall
            // success flag comes back.
            return await _dataAccess.SaveObjectsAsync(data).ConfigureAwait(false);
        }

        public async Task<Fagomr> GetFagområderByObjectId(MelrefenObjectId<FagomrId> id)
        {
            // Fetches with DefaultReadParams passed directly, not through the base GetByIdAsync
            // used by GetFagområderAsync(int).
            return await _dataAccess.FetchOneObjectAsync(id, DefaultReadParams).ConfigureAwait(false);
        }

        public async Task<bool> DeleteFagområdeAsync(MelrefenObjectId<FagomrId> id)
        {
            // Commits a transaction holding only this delete and returns whether the server
            // committed it.
            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, id).ConfigureAwait(false);
        }
    }
}
