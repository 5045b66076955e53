using SelviVio;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    /// <summary>
    /// Repository for handling Avtalene, It does not however inherit from the standard IRepository, as it does
    /// not return the actual object but rather a list of them.
    /// </summary>
    public interface IAvtaleRepository
    {
        /// <summary>
        /// Null fromDate or toDate leaves that end of the range open.
        /// </summary>
        Task<IEnumerable<Avtale>> GetAvtaler(int employeeNumber, DateTime? fromDate, DateTime? toDate);
		Task<Avtale> GetAvtale(int appointmentId);
        Task<Avtale> SaveAvtaleAsync(Avtale data);
        /// <summary>
        /// Returns whether the update succeeded, not the updated object.
        /// </summary>
        Task<bool> UpdateAvtaleAsync(Avtale data);
        Task<bool> SlettAvtaleAsync(int avtaleId);
    }

    /// <summary>
    /// Read-only list of appointment type settings.
    /// </summary>
    public interface IAvtaleTypeKonfigRepository
    {
        Task<IEnumerable<AvtaleTypeKonfig>> GetAvtaleTyperAsync();
    }
}
