/*
 * Repository for OrdreMaterialReg adding Task-based reads by order number or by employee number,
 * each within an optional from and to date, and lookup by MelrefenObjectId.
 */
using System;
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
	public interface IOrdreMaterialregRepository : IRepository<OrdreMaterialReg>
	{
		Task<IEnumerable<OrdreMaterialReg>> GetOrdreMaterialRegAsync(int ordreNummer, DateTime? fromDate, DateTime? toDate);

		Task<IEnumerable<OrdreMaterialReg>> GetOrdreMaterialRegByEmployeeAsync(int employeeNumber, DateTime? fromDate, DateTime? toDate);

		Task<OrdreMaterialReg> GetOrdreMatrialRegById(MelrefenObjectId<MaterialRegistreringId> id);
	}
}
