/*
 * Declares one query that takes an employee number and a required date range, with results typed
 * only as Object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface ITimebankTimeregRepository
    {
        Task<IEnumerable<Object>> GetEmployeeHourbankRegistrations(int employeeNumber, DateTime fromDate, DateTime toDate);
    }
}
