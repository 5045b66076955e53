using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Repository for accord codes, with search by code and category.
    /// </summary>
    public interface IAkkordkodeRepository : IRepository<Akkordkode>
    {
        // Fetches all Akkordkodekategorier from CSWeb
        Task<IEnumerable<Akkordkategori>> GetAllAkkordkategorierAsync();

        // Fetches Akkordkode(r) based on provided search params from CSWeb
		Task<IEnumerable<Akkordkode>> GetAkkordkoderAsync(string kode, int? kategoriId, int? pageNumber, int? pageSize);
    }
}
