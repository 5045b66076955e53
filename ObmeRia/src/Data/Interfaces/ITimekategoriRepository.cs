/*
 * Declares read-only access to TimeKategori records, either one by string id or a list. The list
 * has optional page number, page size and lastUpdated arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface ITimekategoriRepository
    {
        Task<TimeKategori> GetTimekategoriAsync(string id);

        Task<IEnumerable<TimeKategori>> GetTimekategorierAsync(
            int? pageNumber = null,
            int? pageSize = null,
            DateTime? lastUpdated = null);
    }
}
