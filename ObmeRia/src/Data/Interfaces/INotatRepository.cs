using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
	public interface INotatRepository : IRepository<Notat>
	{
		/// <summary>
		/// Lagre notater. Kun noen felter eksporteres, og en redigering gir ny revisjon i "nettsky" (cswebservice er de facto database i denne modulen).
		/// </summary>
		/// <param name="notater">Notater som skal lagres i databasen.</param>
		/// <returns>Oppdaterte notater</returns>
		List<Notat> Save(List<Notat> notater);
		/// <summary>
		/// Async form of Save; an edit creates a new revision.
		/// </summary>
		Task<List<Notat>> SaveAsync(List<Notat> notater);
	}
}
