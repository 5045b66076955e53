/*
 * Generic base for the repositories. It turns id, paging and save requests into calls on the
 * injected IDataAccess. Subclasses supply the TypeId, the way a raw id becomes a MelrefenObjectId,
 * and optional default read and save params. Every method here passes these hooks through
 * unchanged. Sync and async methods mirror each other. The stored data access object is the only
 * state they share.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Base class for repositories
    /// </summary>
    public abstract class Repository<TMelrefen> : IRepository<TMelrefen> where TMelrefen : MelrefenObject
    {
        /// <summary>
        /// DataAccess object
        /// </summary>
        protected IDataAccess<TMelrefen> _dataAccess;

        /// <summary>
        /// Identifier
        /// </summary>
        protected abstract TypeId TypeId { get; }

        /// <summary>
        /// Create an identifier
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected abstract MelrefenObjectId CreateObjectId(object id);

        /// <summary>
        /// Params to include when fetching data
        /// </summary>
        protected virtual ExtraReadParams DefaultReadParams => null;

        /// <summary>
        /// Params to use when saving data
        /// </summary>
        protected virtual ExtraSaveParams DefaultSaveParams => null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataAccess"></param>
        public Repository(IDataAccess<TMelrefen> dataAccess)
        {
            // The reference is stored as given, with no null check. Any use of a null data access
            // only fails at the first call.
            _dataAccess = dataAccess;
        }

        public virtual async Task<List<TMelrefen>> GetAllAsync(int? pageNumber, int? numItems)
        {
            // pageNumber and numItems go to the data access unchanged, so how null paging is
            // handled is decided there. ConfigureAwait(false) lets the continuation run without
            // the caller's synchronization context.
            return await _dataAccess.FetchAllObjectsAsync(TypeId, DefaultReadParams, pageNumber, numItems).ConfigureAwait(false);
        }

        public virtual List<TMelrefen> GetAll(int? pageNumber, int? numItems)
        {
            return _dataAccess.FetchAllObjects(TypeId, DefaultReadParams, pageNumber, numItems);
        }

        public virtual async Task<List<TMelrefen>> GetByIdsAsync(IEnumerable<object> ids)
        {
            var readCommands = new ReadCommandCollection();

            foreach (var id in ids)
            {
                // Each id becomes its own ReadCommand, and all of them are sent in one batch.
                // Duplicate ids give duplicate commands. Subclasses whose CreateObjectId throws
                // make the whole call fail before anything is fetched.
                var command = new ReadCommand(TypeId, new ObjectIdFilter(CreateObjectId(id)), null, DefaultReadParams);
                readCommands.Add(command);
            }

            // The `as` cast turns objects that are not TMelrefen into null entries instead of
            // throwing. The list can therefore hold nulls, unlike the OfType filtering used in
            // subclasses. An empty ids sequence sends an empty command collection.
            var result = (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).Select(obj => obj as TMelrefen).ToList();

            return result;
        }

        public virtual List<TMelrefen> GetByIds(IEnumerable<object> ids)
        {
            var readCommands = new ReadCommandCollection();

            foreach (var id in ids)
            {
                var command = new ReadCommand(TypeId, new ObjectIdFilter(CreateObjectId(id)), null, DefaultReadParams);
                readCommands.Add(command);
            }

            var result = _dataAccess.FetchObjectsByReadCommands(readCommands).Select(obj => obj as TMelrefen).ToList();

            return result;
        }

        public virtual async Task<TMelrefen> GetByIdAsync(object id)
        {
            // The id is converted by the subclass hook first. The conversion may throw or return
            // null, depending on the subclass.
            return await _dataAccess.FetchOneObjectAsync(CreateObjectId(id), DefaultReadParams).ConfigureAwait(false);
        }

        public virtual TMelrefen GetById(object id)
        {
            return _dataAccess.FetchOneObject(CreateObjectId(id), DefaultReadParams);
        }

        public virtual async Task<TMelrefen> SaveAsync(TMelrefen obj)
        {
            // DefaultSaveParams is null unless a subclass overrides it, so plain saves send no
            // extra save params.
            return await _dataAccess.SaveOneObjectAsync(obj, DefaultSaveParams).ConfigureAwait(false);
        }

        public virtual TMelrefen Save(TMelrefen obj)
        {
            return _dataAccess.SaveOneObject(obj, DefaultSaveParams);
        }

        public virtual async Task<bool> SaveDirectAsync(TMelrefen obj)
        {
            // The object is wrapped in a one-element array. The result is the bool from
            // SaveObjectsAsync rather than a saved copy of the object. No save params are passed.
            return await _dataAccess.SaveObjectsAsync(new TMelrefen[] { obj });
        }

        public virtual bool SaveDirect(TMelrefen obj)
        {
            return _dataAccess.SaveObjects(new TMelrefen[] { obj });
        }
    }
}
