/*
 * Reads OrdreMaterialReg rows through the shared data access, by order number, by employee number
 * or by id. The two list queries build an AndGroup that always holds an equality test on the key
 * field. They add a date range on InputDate only when both dates are given. All reads pass
 * DefaultReadParams, which switches off LesKunde, LesMedarbeider, LesOrdre and LesVare. Results
 * are narrowed with OfType, and the by-id read returns null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for Ordre Materialreg
    /// </summary>
    public class OrdreMaterialregRepository : Repository<OrdreMaterialReg>, IOrdreMaterialregRepository
    {
        public OrdreMaterialregRepository(Data.DataAccess.IDataAccess<OrdreMaterialReg> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.OrdreMaterialReg; }
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                // Built fresh on each access. Every related-object flag is set false, so only the
                // registrations themselves are loaded.
                var p = new MaterialRegistreringReadParams();
                p.LesKunde = false;
                p.LesMedarbeider = false;
                p.LesOrdre = false;
                p.LesVare = false;
                return p;
            }
        }

        /// <summary>
        /// Get OrdreMaterialreg forspecified order id and between two given dates.
        /// </summary>
        /// <param name="ordreNummer"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public async Task<IEnumerable<OrdreMaterialReg>> GetOrdreMaterialRegAsync(int ordreNummer, DateTime? fromDate, DateTime? toDate)
        {
            // The tests in the group combine with AND, so each added test narrows the result
            // further.
            var filter = new AndGroup();
            filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_OrdreNummer, FilterOperator.Equal, new FilterValue(ordreNummer)));

            // The range needs both ends. With fromDate set and toDate null, no date test is added
            // and all rows for the order come back.
            if (fromDate != null && toDate != null)
            {
                filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_InputDate, FilterOperator.GreaterEqualThan, new FilterValue(fromDate)));
                // The range includes fromDate and excludes toDate: a row at exactly toDate is left
                // out, and a row at exactly fromDate is kept.
                filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_InputDate, FilterOperator.LessThan, new FilterValue(toDate)));
            }

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.OrdreMaterialReg, filter)
                {
                    Params = this.DefaultReadParams
                }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q)).OfType<OrdreMaterialReg>();
        }


        /// <summary>
        /// Get OrdreMaterialreg for specified employee and between two given dates.
        /// </summary>
        /// <param name="employeeNumber"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public async Task<IEnumerable<OrdreMaterialReg>> GetOrdreMaterialRegByEmployeeAsync(int employeeNumber, DateTime? fromDate, DateTime? toDate)
        {
            var filter = new AndGroup();
            // Same shape as the order query, with MedarbeiderNummer as the key field instead of
            // OrdreNummer.
            filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_MedarbeiderNummer, FilterOperator.Equal, new FilterValue(employeeNumber)));

            if (fromDate != null && toDate != null)
            {
                filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_InputDate, FilterOperator.GreaterEqualThan, new FilterValue(fromDate)));
                filter.Add(new OperatorFilter(FeltId.OrdreMaterialReg_InputDate, FilterOperator.LessThan, new FilterValue(toDate)));
            }

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.OrdreMaterialReg, filter)
                {
                    Params = this.DefaultReadParams
                }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q)).OfType<OrdreMaterialReg>();
        }

        public async Task<OrdreMaterialReg> GetOrdreMatrialRegById(MelrefenObjectId<MaterialRegistreringId> id)
        {
            var q = new ReadCommandCollection
                        {
                            new ReadCommand(TypeId.OrdreMaterialReg, new ObjectIdFilter(id))
                                {
                                    Params = DefaultReadParams
                                }
                        };

            // res is a lazy OfType sequence, so Count() and First() below each enumerate the
            // fetched results.
            var res = (await _dataAccess.FetchObjectsByReadCommandsAsync(q)).OfType<OrdreMaterialReg>();

            if (res.Count() > 0)
            {
                return (res.First());
            }

            // Reached when the fetch holds no OrdreMaterialReg, so the caller gets null rather
            // than a default object.
            return (null);
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Casts the boxed id to int, so a non-int throws InvalidCastException, and pairs it
            // with this repository's TypeId.
            return SelviVio.MaterialRegistreringId.Create(this.TypeId, (int)id);
        }

    }
}
