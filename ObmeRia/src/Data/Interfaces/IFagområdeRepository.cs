/*
 * Repository for Fagomr adding lookups by name, by integer katid or by MelrefenObjectId, a full
 * list, a paged list taking a lastUpdated time, single and batch saves, and deletion by object id.
 * Only the name, katid and full-list reads have blocking forms besides Task ones.
 */
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IFagområdeRepository : IRepository<Fagomr>
	{
		Task<IEnumerable<Fagomr>> GetFagområdeAsync(System.DateTime lastUpdated, int? pageNumber = null, int? pageSize = null);

		/// <summary>
		/// Returns the fagområde with the given name
		/// </summary>
		/// <param name="navn">The name</param>
		/// <returns>The full fagområde</returns>
		Task<Fagomr> GetFagområderAsync(string navn);
		Fagomr GetFagområder(string navn);
		Task<Fagomr> GetFagområderAsync(int katid);
		Fagomr GetFagområder(int katid);

		Task<IEnumerable<Fagomr>> GetAllFagområderAsync();
		IEnumerable<Fagomr> GetAllFagområder();

		Task<Fagomr> SaveFagområderAsync(Fagomr data);
		Task<bool> SaveFagområderAsync(IEnumerable<Fagomr> data);
		Task<Fagomr> GetFagområderByObjectId(MelrefenObjectId<FagomrId> id);
		Task<bool> DeleteFagområdeAsync(MelrefenObjectId<FagomrId> id);
	}
}
