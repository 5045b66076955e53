/*
 * Declares querying, saving, object-id lookup and deletion of WebTimereg records. Queries take an
 * optional order number, employee number and date range, and deletion returns a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IWebTimeregRepository
    {

        Task<IEnumerable<WebTimereg>> GetWebTimeregAsync(int? orderNumber = null, int? employeeNumber = null,
            DateTime? fromDate = null, DateTime? toDate = null);

        Task<WebTimereg> SaveWebTimeregAsync(WebTimereg data);

        Task<WebTimereg> GetWebTimeregByObjectId(MelrefenObjectId<TimeRegistreringId> id);

        Task<Boolean> DeleteWebTimeregAsync(MelrefenObjectId<TimeRegistreringId> id);
    }
}
