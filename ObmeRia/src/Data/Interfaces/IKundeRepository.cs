using SelviVio;
using SelviVio.GLN;
using System.Collections.Generic;
using SelviVio.OrgNr;
using System.Threading.Tasks;
using System;

namespace ObmeRia.Data.Interfaces
{
	/// <summary>
	/// Customers can be found by customer number, organisation number or GLN.
	/// </summary>
	public interface IKundeRepository : IRepository<Kunde>
	{
		/// <summary>
		/// includeContacts also loads contacts; null paging returns all customers.
		/// </summary>
		IEnumerable<Kunde> GetCustomers(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeContacts = false);
		Task<IEnumerable<Kunde>> GetCustomersAsync(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null, bool includeContacts = false);

		Kunde GetCustomer(int customerNumber, bool includeContacts = false);
		/// <summary>
		/// Finds the customer by organisation number instead of customer number.
		/// </summary>
		Kunde GetCustomer(IOrgNr vatNumber, bool includeContacts = false);
		Kunde GetCustomer(IGLN gln, bool includeContacts = false);
		Task<Kunde> GetCustomerAsync(int customerNumber, bool includeContacts = false);
		Task<Kunde> GetCustomerAsync(IOrgNr vatNumber, bool includeContacts = false);
		Task<Kunde> GetCustomerAsync(IGLN gln, bool includeContacts = false);

		/// <summary>
		/// Update Kunde data, adresses and other changeable values. To change orgn, use ObmeRia.UppdaterOrganisasjonsNr
		/// </summary>
		/// <param name="kunde">optimalt hele svaret du fikk fra en get, med endringer</param>
		/// <returns>kundens hele bilde</returns>
		Task<Kunde> UpdateCustomer(Kunde kunde);

		/// <summary>
		/// Orders for one customer, optionally paged.
		/// </summary>
		Task<IEnumerable<Ordre>> GetCustomerOrdersAsync(int customerNumber, int? pageNumber = null, int? pageSize = null);
	}
}
