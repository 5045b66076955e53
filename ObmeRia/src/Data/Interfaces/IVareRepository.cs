/*
 * Declares product (Vare) lookups on top of IRepository. Products can be found by product number
 * and fagomr, by free-text search, by supplier product number across all catalogues or within one,
 * or by EAN. They can also be listed with an optional lastUpdated filter. Paging arguments are
 * optional throughout and default to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IVareRepository : IRepository<Vare>
    {
        Task<Vare> GetVareAsync(string vareNummer, int fagomr);

        Task<IEnumerable<Vare>> GetVarerAsync(DateTime? lastUpdated = null, int? pageNumber = null, int? pageSize = null, bool onlyEksporterTilHH = false);

        Task<IEnumerable<Vare>> GetProductsByTextSearch(string searchText, bool mostUsed = false, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Søker med frisøk på produktkatalognummer ("Leverandørens varenummer"), alle produktkataloger
        /// </summary>
        Task<IEnumerable<Vare>> GetProductsByProductNumberSearch(string searchNumber, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// Søker med frisøk på produktkatalogsnummer ("Leverandørens varenummer")
        /// </summary>
        Task<IEnumerable<Vare>> GetProductsByProductNumberSearch(int productCatalogId, string searchNumber, int? pageNumber = null, int? pageSize = null);

        /// <summary>
        /// This overload of GetVarerAsync takes only a product number and returns a sequence.
        /// GetVareAsync also needs fagomr and returns a single Vare.
        /// </summary>
        Task<IEnumerable<Vare>> GetVarerAsync(string vareNummer);

        Task<IEnumerable<Vare>> GetVarerByEanAsync(string ean);

        Task<IEnumerable<ProduktInfoLenke>> GetProduktInfoLenke(string productNumber, int productCatalogId);
    }



}
