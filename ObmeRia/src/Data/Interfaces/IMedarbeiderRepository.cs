/*
 * Task-based contract for Medarbeider, not derived from IRepository: lookup by employee number or
 * by a cuUsername and cuPassword pair, listing all or by a list of numbers, and update. Every read
 * says whether the user profile is included.
 */
using SelviVio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
	public interface IMedarbeiderRepository
	{
		Task<Medarbeider> GetMedarbeiderAsync(int employeeNumber, bool includeUserProfile);
		Task<Medarbeider> GetMedarbeiderAsync(string cuUsername, string cuPassword, bool includeUserProfile);
		Task<IEnumerable<Medarbeider>> GetMedarbeidereAsync(bool includeUserProfile, int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null);
		Task<IEnumerable<Medarbeider>> GetMedarbeidereByIdsAsync(List<int> medarbeiderNummer, bool includeUserProfile);
		Task<Medarbeider> UpdateMedarbeider(Medarbeider medarb);
	}
}
