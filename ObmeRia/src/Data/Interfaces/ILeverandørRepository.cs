/*
 * Repository for Leverandør adding one Task-based listing with optional paging and lastUpdated
 * time.
 */
using SelviVio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
	public interface ILeverandørRepository : IRepository<Leverandør>
	{
		Task<IEnumerable<Leverandør>> GetLeverandørerAsync(DateTime? lastUpdated = null, int? pageNumber = null, int? pageSize = null);
	}
}
