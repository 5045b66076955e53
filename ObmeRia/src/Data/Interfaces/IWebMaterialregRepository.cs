/*
 * Declares querying, saving, object-id lookup and deletion of WebMaterialReg records. Queries take
 * an optional order number, employee number and date range, all defaulting to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.Interfaces
{
    public interface IWebMaterialregRepository
    {

        Task<IEnumerable<WebMaterialReg>> GetWebMaterialregAsync(int? orderNumber = null, int? employeeNumber = null,
            DateTime? fromDate = null, DateTime? toDate = null);

        Task<WebMaterialReg> SaveWebMaterialregAsync(WebMaterialReg data);

        /// <summary>
        /// This batch overload returns a bool instead of the saved records that the single-item
        /// overload returns.
        /// </summary>
        Task<bool> SaveWebMaterialregAsync(IEnumerable<WebMaterialReg> data);

        Task<WebMaterialReg> GetWebMaterialregByObjectId(MelrefenObjectId<MaterialRegistreringId> id);

        Task<Boolean> DeleteWebMaterialregAsync(MelrefenObjectId<MaterialRegistreringId> id);
    }
}
