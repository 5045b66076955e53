/*
 * Repository for HovedbokKonto: a paged listing that can be narrowed by year, where only the Task
 * form also takes a type, and single lookup needing both account id and year.
 */
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
	public interface IHovedbokKontoRepository : IRepository<HovedbokKonto>
	{
		IEnumerable<HovedbokKonto> GetAccounts(int? pageNumber = null, int? pageSize = null, int? year = null);
		Task<IEnumerable<HovedbokKonto>> GetAccountsAsync(int? pageNumber = null, int? pageSize = null, int? year = null, HovedbokKontoType? type = null);

		HovedbokKonto GetAccount(int accountId, int year);
		Task<HovedbokKonto> GetAccountAsync(int accountId, int year);
	}
}
