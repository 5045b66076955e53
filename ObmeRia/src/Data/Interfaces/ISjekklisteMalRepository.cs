/*
 * Declares read-only access to SjekklisteMal records, either one by its string id or many at once.
 * The list query has optional page number, page size and lastUpdated arguments, all defaulting to
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;
namespace ObmeRia.Data.Interfaces
{
    public interface ISjekklisteMalRepository
    {
        Task<SjekklisteMal> GetSjekklisteMalAsync(string id);

        Task<IEnumerable<SjekklisteMal>> GetSjekklisteMalerAsync(
            int? pageNumber = null, 
            int?
            pageSize = null, 
            DateTime? lastUpdated = null);
    }
}
