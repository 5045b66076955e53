/*
 * Repository for Henvendelse with a paged listing that can take a lastUpdated time, lookup by
 * integer id in blocking and Task forms, Task-based deletion by id, and reads of categories,
 * RegSetup and HenvendelseConfig.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
	public interface IHenvendelseRepository : IRepository<Henvendelse>
	{
		IEnumerable<Henvendelse> GetInquiries(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null);
		Task<IEnumerable<Henvendelse>> GetInquiriesAsync(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null);

		Henvendelse GetInquiry(int InquiryID);
		Task<Henvendelse> GetInquiryAsync(int InquiryID);

		Task<bool> DeleteInquiryAsync(int InquiryID);

		Task<IEnumerable<HenvendelseKategori>> GetCategoriesAsync();

		Task<RegSetup> GetInquiryRegSetupAsync();
        Task<HenvendelseConfig> GetInquiryConfig();
	}
}
