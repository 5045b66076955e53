/*
 * Fetches SolvaliaVare goods records that match a subject area, a date range, an item number and a
 * supplier database tag. It wraps those values in one filter and sends a single read command.
 */
using ObmeRia.Data.DataAccess;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
	public class SolvaliaVareRepository
	{
		IDataAccess<SolvaliaVare> dataAccess;

		public SolvaliaVareRepository(IDataAccess<SolvaliaVare> dataAccess)
		{
			this.dataAccess = dataAccess;
		}

		public async Task<IEnumerable<SolvaliaVare>> GetSolvaliaVarerAsync(int fagområde, DateTime fraDato, DateTime tilDato, string varenummer, DbTag leverandørDba)
		{
			var filter = new SolvaliaVareFilter
			{
				Fagområde = fagområde,
				FraDato = fraDato,
				TilDato = tilDato,
				Varenummer = varenummer,
				LeverandørDba = leverandørDba
			};
			var commands = new ReadCommandCollection
			{
				new ReadCommand(TypeId.SolvaliaVare, filter)
			};
			var list = await dataAccess.FetchObjectsByReadCommandsAsync(commands).ConfigureAwait(false);
			// OfType drops any fetched entries that are not SolvaliaVare, as well as null entries.
			return list.OfType<SolvaliaVare>();
		}
	}
}
