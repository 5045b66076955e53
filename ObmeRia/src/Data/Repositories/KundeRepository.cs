/*
 * Reads and saves Kunde objects through the IDataAccess handed to the base Repository. Each lookup
 * builds a fresh KundeReadParams from DefaultReadParams and sets whether contact persons are read.
 * It then wraps those params in a single ReadCommand filtered by customer number, organisation
 * number, GLN or last-changed time, and hands the collection to the data access layer, either
 * synchronously or asynchronously. Single lookups keep only the first returned object, while list
 * lookups keep every object that is a Kunde. Order reads use the same data access with an Ordre
 * read command, and updates go to the base SaveAsync.
 */
using SelviVio;
using SelviVio.GLN;
using SelviVio.OrgNr;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// This is a repository for customer objects.
    /// </summary>
    public class KundeRepository : Repository<Kunde>, IKundeRepository
    {
        public KundeRepository(IDataAccess<Kunde> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.Kunde;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Unboxes the id, so only a boxed int is accepted; a long or string id throws
            // InvalidCastException.
            return KundeId.Create((int)id);
        }

        /// <summary>
        /// This is expression-bodied, so every access creates a new instance. Callers can change
        /// what they get without affecting other calls. Contact persons are off by default.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new KundeReadParams { LesKontaktpersoner = false };
        /// <summary>
        /// Also rebuilt on each access, with contact persons set to be saved along with the
        /// customer.
        /// </summary>
        protected override ExtraSaveParams DefaultSaveParams => new KundeSaveParams
        {
            LagreKontaktpersoner = true,
        };

        public Kunde GetCustomer(int customerNumber, bool includeContacts = false)
        {
            // The cast relies on DefaultReadParams returning a KundeReadParams; if that override
            // returned another type, every lookup would throw InvalidCastException.
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new ObjectIdFilter(KundeId.Create(customerNumber)))
                {
                    Params = readParams
                }
            };

            // Returns null when nothing matches or when the first object is not a Kunde. If
            // several objects come back, only the first is kept.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).FirstOrDefault() as Kunde;
        }

        /// <summary>
        /// Same read path as the customer-number overload, but filtered with OrgNrFilter; only the
        /// first hit is returned.
        /// </summary>
        public Kunde GetCustomer(IOrgNr vatNumber, bool includeContacts = false)
        {
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;
            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new OrgNrFilter(vatNumber))
                {
                    Params = readParams,
                }
            };
            return _dataAccess.FetchObjectsByReadCommands(readCommands).FirstOrDefault() as Kunde;
        }

        /// <summary>
        /// Same read path again, filtered with GLNFilter; include contacts only when
        /// includeContacts is true.
        /// </summary>
        public Kunde GetCustomer(IGLN gln, bool includeContacts = false)
        {
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new GLNFilter(gln))
                {
                    Params = readParams,
                }
            };
            return _dataAccess.FetchObjectsByReadCommands(readCommands).FirstOrDefault() as Kunde;
        }

        public async Task<Kunde> GetCustomerAsync(int customerNumber, bool includeContacts = false)
        {
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new ObjectIdFilter(KundeId.Create(customerNumber)))
                {
                    Params = readParams,
                }
            };
            // The fetch is awaited before FirstOrDefault, so the same null and first-hit rules as
            // the synchronous overload apply.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).FirstOrDefault() as Kunde;
        }

        public async Task<Kunde> GetCustomerAsync(IOrgNr vatNumber, bool includeContacts = false)
        {
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new OrgNrFilter(vatNumber))
                {
                    Params = readParams,
                }
            };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).FirstOrDefault() as Kunde;
        }

        public async Task<Kunde> GetCustomerAsync(IGLN gln, bool includeContacts = false)
        {
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, new GLNFilter(gln))
                {
                    Params = readParams,
                }
            };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).FirstOrDefault() as Kunde;
        }

        public IEnumerable<Kunde> GetCustomers(
            int? pageNumber = null,
            int? pageSize = null,
            DateTime? lastUpdated = null,
            bool includeContacts = false)
        {
            // Stays null when lastUpdated is absent, so the command then carries no filter.
            OperatorFilter lastUpdatedFilter = null;
            if (lastUpdated.HasValue)
            {
                // GreaterThanOrEqual makes the bound inclusive, so a customer changed exactly at
                // lastUpdated is included.
                lastUpdatedFilter = new OperatorFilter(
                    FeltId.SistEndretTimestamp,
                    FilterOperator.GreaterThanOrEqual,
                    new FilterValue(lastUpdated));
            }

            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, lastUpdatedFilter)
                {
                    // Paging applies only when pageNumber is given. For example, pageNumber null
                    // with pageSize 50 sends no Pagination, and pageSize is ignored. When
                    // pageNumber is set, pageSize may still be null.
                    Pagination = !pageNumber.HasValue ? null : new Pagination(pageNumber, pageSize),
                    Params = readParams,
                }
            };
            // OfType drops anything that is not a Kunde and is evaluated lazily as the caller
            // enumerates.
            return _dataAccess.FetchObjectsByReadCommands(readCommands).OfType<Kunde>();
        }

        public async Task<IEnumerable<Kunde>> GetCustomersAsync(
                int? pageNumber = null,
                int? pageSize = null,
                DateTime? lastUpdated = null,
                bool includeContacts = false)
        {
            OperatorFilter lastUpdatedFilter = null;
            if (lastUpdated.HasValue)
            {
                lastUpdatedFilter = new OperatorFilter(
                    FeltId.SistEndretTimestamp,
                    FilterOperator.GreaterThanOrEqual,
                    new FilterValue(lastUpdated));
            }

            // A fresh params object per call, so concurrent async calls with different
            // includeContacts values do not interfere.
            KundeReadParams readParams = (KundeReadParams)DefaultReadParams;
            readParams.LesKontaktpersoner = includeContacts;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Kunde, lastUpdatedFilter)
                {
                    Pagination = !pageNumber.HasValue ? null : new Pagination(pageNumber, pageSize),
                    Params = readParams,
                }
            };
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).OfType<Kunde>();
        }

        /// <summary>
        /// Fetch all the orders that belongs to this customer
        /// </summary>
        /// <param name="customerNumber">The customer number</param>
        /// <param name="pageNumber">The page number we want</param>
        /// <param name="pageSize">The page size</param>
        /// <returns>Collection of orders</returns>
        public async Task<IEnumerable<Ordre>> GetCustomerOrdersAsync(
            int customerNumber,
            int? pageNumber = null,
            int? pageSize = null)
        {
            // Paging here travels inside KundesOrdreFilter rather than through Pagination, and no
            // Params are attached to this command.
            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Ordre, new KundesOrdreFilter(customerNumber, pageNumber, pageSize))
            };
            var result = await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands);
            // Objects in the result that are not Ordre are discarded.
            return result.OfType<Ordre>();
        }

        public async Task<Kunde> UpdateCustomer(Kunde kunde)
        {
            // ConfigureAwait(false) lets the continuation run without the captured synchronization
            // context; the Kunde returned by the base SaveAsync is passed back.
            return await SaveAsync(kunde).ConfigureAwait(false);
        }
    }
}
