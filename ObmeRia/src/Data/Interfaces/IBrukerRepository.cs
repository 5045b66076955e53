using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Read-only list of users.
    /// </summary>
    public interface IBrukerRepository
    {
        // Fetches all Brukere from CSWeb  
        Task<IEnumerable<Bruker>> GetBrukereAsync();
    }
}
