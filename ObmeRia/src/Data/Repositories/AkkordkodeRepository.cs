/*
 * Reads Akkordkode objects through the base repository's data access, narrowed by optional code
 * and category filters and optional paging. It reads every Akkordkategori through a second data
 * access injected for that type. Ids cannot be built here, since CreateObjectId throws
 * NotSupportedException.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
	public class AkkordkodeRepository : Repository<Akkordkode>, IAkkordkodeRepository
	{

		private readonly IDataAccess<Akkordkategori> kategoriDataAccess;
		public AkkordkodeRepository(IDataAccess<Akkordkode> dataAccess, IDataAccess<Akkordkategori> kategoriDataAccess) : base(dataAccess)
		{
			this.kategoriDataAccess = kategoriDataAccess;
		}

		protected override TypeId TypeId => TypeId.Akkordkode;

		/// <summary>
		/// Each supplied filter joins one AndGroup, so kode "A1" with kategoriId 3 requires both
		/// conditions. Paging applies only when both page values are set, so pageNumber 2 with
		/// pageSize null fetches unpaged.
		/// </summary>
		public async Task<IEnumerable<Akkordkode>> GetAkkordkoderAsync(string kode, int? kategoriId, int? pageNumber, int? pageSize)
		{
			var filter = new AndGroup();
			if (!string.IsNullOrEmpty(kode))
			{
				filter.Add(new OperatorFilter(FeltId.akkordKodeKode, FilterOperator.Contains, new FilterValue(kode)));
			}
			if (kategoriId.HasValue)
			{
				filter.Add(new OperatorFilter(FeltId.akkordKodeKategoriId, FilterOperator.Equals, new FilterValue(kategoriId)));
			}

			var rc = new ReadCommand(TypeId.Akkordkode, filter)
			{
				Pagination = (pageNumber.HasValue && pageSize.HasValue) ? new Pagination(pageNumber, pageSize) : null,
			};
			var list = await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection { rc }).ConfigureAwait(false);
			return list.OfType<Akkordkode>();
		}
		public async Task<IEnumerable<Akkordkategori>> GetAllAkkordkategorierAsync()
		{
			return await DataAccessHelper.FetchAllObjectsAsync<Akkordkategori>(kategoriDataAccess, TypeId.AkkordKategori).ConfigureAwait(false);
		}

		protected override MelrefenObjectId CreateObjectId(object id)
		{
			throw new NotSupportedException();
		}
	}

}
