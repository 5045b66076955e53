using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Anlegg lookups, either by customer or by anlegg number.
    /// </summary>
    public interface IAnleggRepository : IRepository<Anlegg>
    {
        /// <summary>
        /// Get all anlegg connected to a customer id
        /// </summary>
        /// <param name="kundenr">CustomerId</param>
        /// <param name="pageNumber">integer value representing the page number to fetch, to enable pagination</param>
        /// <param name="pageSize">integer value representing the number of items to fetch per page</param>
        /// <returns>Array of Anlegg</returns>
        Task<IEnumerable<Anlegg>> GetKundeAnelggAsync(int kundenr, int? pageNumber, int? pageSize);

        /// <summary>
        /// Get all anlegg searchable by anleggnummer wildcard, or the exact anleggnummer
        /// </summary>
        /// <param name="anleggNummer">anleggnummer</param>
        /// <param name="pageNumber">integer value representing the page number to fetch, to enable pagination</param>
        /// <param name="pageSize">integer value representing the number of items to fetch per page</param>
        /// <returns>Array of Anlegg</returns>
        Task<IEnumerable<Anlegg>> GetAnleggAsync(string anleggNummer, int? pageNumber, int? pageSize);
    }

    /// <summary>
    /// Texts can be fetched per group or all at once.
    /// </summary>
    public interface IArbeidsTekstRepository
    {
        Task<IEnumerable<ArbeidsTekst>> GetArbeidsTeksterAsync(ArbeidsTekstGruppe gruppe);
        IEnumerable<ArbeidsTekst> GetArbeidsTekster(ArbeidsTekstGruppe gruppe);
        // Fetches all ArbeidsTekster from CSWeb
        Task<IEnumerable<ArbeidsTekst>> GetArbeidsTeksterAsync();
    }
}
