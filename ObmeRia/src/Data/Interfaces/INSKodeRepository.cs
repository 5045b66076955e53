using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// NS codes with search by code and category.
    /// </summary>
    public interface INSKodeRepository : IRepository<NSKode>
    {
        // Fetches all NSKodeKategorier from CSWeb
        Task<IEnumerable<NSKategori>> GetAllNSKategorierAsync();

        // Fetches NSKode(s) based on provided search params from CSWeb
        Task<IEnumerable<NSKode>> GetNSKoderAsync(string kode, int? kategoriId, int? pageNumber, int? pageSize);
    }
}
