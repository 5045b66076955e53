/*
 * Declares read access to Pakke records: the categories, a category's packages with optional
 * paging, and one package found by category id and package number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IPakkeRepository : IRepository<Pakke>
    {
        Task<IEnumerable<PakkeKategori>> GetPakkeKategorierAsync();

        Task<IEnumerable<Pakke>> GetPakker(int kategoriId, int? pageNumber = null, int? pageSize = null);

        Task<Pakke> GetPakke(int kategoriId, string pakkeNummer);
    }
}
