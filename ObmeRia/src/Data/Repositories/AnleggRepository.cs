/*
 * Reads Anlegg objects as a single read command with optional paging, either all of them, those
 * whose number contains a given text, or those tied to one customer number. Results pass through
 * OfType, which drops nulls and objects of other types. Ids are built only from strings.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ObmeRia.Data.Repositories
{
    public class AnleggRepository : Repository<Anlegg>, IAnleggRepository
    {
        public AnleggRepository(IDataAccess<Anlegg> dataAccess)
            : base(dataAccess)
        { }

        protected override TypeId TypeId => TypeId.Anlegg;

        public async Task<IEnumerable<Anlegg>> GetAnleggAsync(string anleggNummer = null, int? pageNumber = null, int? pageSize = null)
        {
            // An empty or null anleggNummer passes a null filter in place of the Contains
            // condition.
            var rc = new ReadCommand(TypeId.Anlegg, string.IsNullOrEmpty(anleggNummer) ? null :
                new OperatorFilter(FeltId.anleggAnleggsNr, FilterOperator.Contains, new FilterValue(anleggNummer)))
            {
                Pagination = (pageNumber.HasValue && pageSize.HasValue) ? new Pagination(pageNumber, pageSize) : null,
            };
            var list = await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection { rc }).ConfigureAwait(false);
            return list.OfType<Anlegg>();
        }

        public async Task<IEnumerable<Anlegg>> GetKundeAnelggAsync(int kundenr, int? pageNumber, int? pageSize)
        {
            var rc = new ReadCommand(TypeId.Anlegg, new OperatorFilter(FeltId.anleggKundeNr,
                FilterOperator.Equals, new FilterValue(kundenr)))
            {
                // Paging needs both values, so either one alone leaves the read unpaged.
                Pagination = (pageNumber.HasValue && pageSize.HasValue)?new Pagination(pageNumber, pageSize):null,
            };
            var list = await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection { rc }).ConfigureAwait(false);
            return list.OfType<Anlegg>();
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Any non-string id, such as the int 42, yields null rather than an AnleggId.
            if (id is string sNr)
                return AnleggId.Create(sNr);
            return null;
        }
    }
}
