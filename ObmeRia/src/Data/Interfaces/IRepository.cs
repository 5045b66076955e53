using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Generisk interface som alle repo bør implementere fra
    /// </summary>
    public interface IRepository<TMelrefen>
    {
        /// <summary>
        /// Hent alle poster asynkront
        /// </summary>
        /// <param name="pageNumber">pagenumber</param>
        /// <param name="numItems">antall på ei side</param>
        /// <returns>Tilbyr hentede data som en IEnumerable (liste av TMelrefen)</returns>
        Task<List<TMelrefen>> GetAllAsync(int? pageNumber = null, int? numItems = null);

        /// <summary>
        /// Synchronous twin of GetAllAsync, with the same optional paging.
        /// </summary>
        List<TMelrefen> GetAll(int? pageNumber = null, int? numItems = null);

        /// <summary>
        /// Ids are typed as object so one contract serves entities with different key types.
        /// </summary>
        Task<List<TMelrefen>> GetByIdsAsync(IEnumerable<object> ids);

        /// <summary>
        /// Synchronous twin of GetByIdsAsync.
        /// </summary>
        List<TMelrefen> GetByIds(IEnumerable<object> ids);

        /// <summary>
        /// Hent en post med id asynkront
        /// </summary>
        /// <returns>Tilbyr hentet post som TMelrefen</returns>
        Task<TMelrefen> GetByIdAsync(object id);

        /// <summary>
        /// Synchronous twin of GetByIdAsync; the id type is up to each implementation.
        /// </summary>
        TMelrefen GetById(object id);
        
        /// <summary>
        /// Lagre data asynkront
        /// </summary>
        /// <param name="entity">Instans av TMelrefen</param>
        Task<TMelrefen> SaveAsync(TMelrefen entity);



        /// <summary>
        /// Synchronous twin of SaveAsync, which returns the stored entity rather than the one
        /// passed in.
        /// </summary>
        TMelrefen Save(TMelrefen entity);
    }
}
