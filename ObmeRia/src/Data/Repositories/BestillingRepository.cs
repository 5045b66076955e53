/*
 * Stores and reads Bestilling records through the generic data-access layer, keyed by an integer
 * id. Reads load external references, supplier, note and specification by default. Both listing
 * methods take their own copy of those parameters so the caller can switch specification loading
 * off, and the second listing keeps only records updated after a given moment.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ObmeRia.Data.Repositories
{
    public class BestillingRepository : Repository<Bestilling>, IBestillingRepository
    {
        public BestillingRepository(IDataAccess<Bestilling> dataAccess) : base(dataAccess)
        {
        }

        protected override TypeId TypeId => TypeId.Bestilling;

        /// <summary>
        /// The id must be a boxed int; null or any other type makes the cast throw.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return BestillingsId.Create((int)id);
        }

        /// <summary>
        /// A fresh object is built on every read, so the listing methods below can change
        /// LesSpesifikasjon on their copy without affecting later reads.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new BestillingReadParams
                {
                    LesEksterneReferanser = true,
                    LesLeverandør = true,
                    LesNotat = true,
                    LesSpesifikasjon = true,
                };
            }
        }

        public override async Task<Bestilling> SaveAsync(Bestilling obj)
        {
            // The save parameters carry the order's own specification, so the data layer receives
            // it along with the order.
            var saveParams = new BestillingSaveParams
            {
                spesSaveParams = new SpesSaveParams(obj.Spesifikasjon),
            };
            return await _dataAccess.SaveOneObjectAsync(obj, saveParams).ConfigureAwait(false);
        }
        public async Task<IEnumerable<Bestilling>> GetAllAsync(bool lesSpesifikasjon = true, int? pageNumber = null, int? pageSize=null)
        {
            var rp = (DefaultReadParams as BestillingReadParams);
            rp.LesSpesifikasjon = lesSpesifikasjon;
            return await _dataAccess.FetchAllObjectsAsync(TypeId, rp, pageNumber, pageSize).ConfigureAwait(false);
        }
        public async Task<IEnumerable<Bestilling>> GetAllAsync(DateTime lastUpdated, bool lesSpesifikasjon = true, int? pageNumber = null, int? pageSize=null)
        {
            var rp = (DefaultReadParams as BestillingReadParams);
            rp.LesSpesifikasjon = lesSpesifikasjon;
            var commands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Bestilling, new AndGroup
                {
                    new OrGroup
                    {
                        // A record matches if its update date matches lastUpdated and its update
                        // time is later, or if its update date is later; e.g. with lastUpdated at
                        // noon today, a record updated at 14:00 today passes the first branch.
                        new AndGroup
                        {
                            new OperatorFilter(FeltId.bestillingDateUpdated, FilterOperator.Contains, new FilterValue(lastUpdated)),
                            new OperatorFilter(FeltId.bestillingTimeUpdated, FilterOperator.GreaterThan, new FilterValue(lastUpdated)),
                        },
                        new OperatorFilter(FeltId.bestillingDateUpdated, FilterOperator.GreaterThan, new FilterValue(lastUpdated)),
                    }
                })
                {
                    // Without a page number no pagination is sent, and pageSize is ignored.
                    Pagination= (pageNumber==null)?null:new Pagination(pageNumber, pageSize),
                    Params = rp,
                 }
            };
            var list = await _dataAccess.FetchObjectsByReadCommandsAsync(commands);
            // OfType keeps only Bestilling instances and drops null entries.
            return list.OfType<Bestilling>();
        }

    }
}
