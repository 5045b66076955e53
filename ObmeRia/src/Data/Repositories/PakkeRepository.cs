using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for operations related to Pakke and PakkeKategori
    /// </summary>
    public class PakkeRepository : Repository<Pakke>, IPakkeRepository
    {
        public PakkeRepository(IDataAccess<Pakke> _dataAccess)
            : base(_dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.Pakke; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Lookup by id is not supported; always throws.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Fetches a single Package by its ID.
        /// </summary>
        /// <param name="kategoriId"></param>
        /// <param name="pakkeNummer"></param>
        /// <returns></returns>
        public async Task<Pakke> GetPakke(int kategoriId, string pakkeNummer)
        {
            // The full specification is loaded for a single package, while the list read leaves it
            // out.
            var pakke = await this._dataAccess.FetchOneObjectAsync(PakkeId.Create(pakkeNummer, kategoriId), new PakkeReadParams() { LesSpesifikasjon = true }).ConfigureAwait(false);
            return (pakke);
        }

        /// <summary>
        /// Fetches package categories and returns them as one task.
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<PakkeKategori>> GetPakkeKategorierAsync()
        {
            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.PakkeKategori)
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).OfType<PakkeKategori>();
        }

        /// <summary>
        /// Fetches packages by category ID.
        /// </summary>
        /// <param name="kategoriId"></param>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public async Task<IEnumerable<Pakke>> GetPakker(int kategoriId, int? pageNumber = null, int? pageSize = null)
        {
            // Bygg opp spørringen:
            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Pakke, new OperatorFilter(FeltId.Pakke_Category, FilterOperator.Equal, new FilterValue(kategoriId)))
                {
                    // Without pageNumber every package in the category is returned and pageSize is
                    // ignored.
                    Pagination = pageNumber != null ? new Pagination(pageNumber, pageSize) : null,
                    Params = new PakkeReadParams() { LesSpesifikasjon = false }
                }
            };


            // Kjør spørringen og returner dataene på tasken
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).OfType<Pakke>();
        }
    }
}
