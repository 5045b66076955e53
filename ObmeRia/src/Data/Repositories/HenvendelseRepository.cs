/*
 * Reads, saves and deletes Henvendelse objects and fetches the lookup data around them:
 * categories, the Henvendelse RegSetup and HenvendelseConfig. Every read builds a
 * ReadCommandCollection holding one ReadCommand, optionally with a filter, pagination and read
 * params, and hands it to the shared _dataAccess. Results are narrowed by OfType or an as-cast.
 * Reads of Henvendelse itself and the save override use DefaultReadParams, so returned objects
 * come with LesKunde, LesNotat and LesSaksbehandler switched on. Sync and async pairs build the
 * same command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class HenvendelseRepository : Repository<Henvendelse>, IHenvendelseRepository
    {
        public HenvendelseRepository(Data.DataAccess.IDataAccess<Henvendelse> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.Henvendelse; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Casts the boxed id straight to int, so any other boxed type throws
            // InvalidCastException. DeleteInquiryAsync goes through this path.
            return HenvendelseId.Create((int)id);
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                // A new parameter object is built on every access, so a caller that changes it
                // does not affect later reads.
                return new HenvendelseReadParam() { LesKunde = true, LesNotat = true, LesSaksbehandler = true };
            }
        }

        public override async Task<Henvendelse> SaveAsync(Henvendelse obj)
        {
            // Passes DefaultReadParams alongside the base save params, so the object handed back
            // is read with the same related data as GetInquiry.
            return (await _dataAccess.SaveOneObjectAsync(obj, this.DefaultSaveParams, this.DefaultReadParams).ConfigureAwait(continueOnCapturedContext: false));
        }

        public IEnumerable<Henvendelse> GetInquiries(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null)
        {
            BaseFilter filter = null;

            // Without lastUpdated the filter stays null and the command reads all Henvendelse
            // rows. With it, only rows whose ChangedDate is at or after that instant match.
            if (lastUpdated.HasValue)
            {
                filter = new OperatorFilter(FeltId.Henvendelse_ChangedDate, FilterOperator.GreaterEqualThan, new FilterValue(lastUpdated));
            }

            var param = this.DefaultReadParams as HenvendelseReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Henvendelse, filter)
                {
                    // Pagination depends on pageNumber alone. pageNumber null with pageSize 50
                    // gives no pagination and ignores the size, while pageNumber 2 with pageSize
                    // null passes the null size through.
                    Pagination = pageNumber == null ? null : new Pagination(pageNumber, pageSize),
                    Params = param
                }
            };

            return _dataAccess.FetchObjectsByReadCommands(q).OfType<Henvendelse>();
        }

        public async Task<IEnumerable<Henvendelse>> GetInquiriesAsync(int? pageNumber = null, int? pageSize = null, DateTime? lastUpdated = null)
        {
            BaseFilter filter = null;

            if (lastUpdated.HasValue)
            {
                filter = new OperatorFilter(FeltId.Henvendelse_ChangedDate, FilterOperator.GreaterEqualThan, new FilterValue(lastUpdated));
            }

            var param = this.DefaultReadParams as HenvendelseReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Henvendelse, filter)
                {
                    Pagination = pageNumber == null ? null : new Pagination(pageNumber, pageSize),
                    Params = param
                }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).OfType<Henvendelse>();
        }

        public Henvendelse GetInquiry(int InquiryID)
        {
            var param = this.DefaultReadParams as HenvendelseReadParam;
            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Henvendelse, new ObjectIdFilter(HenvendelseId.Create(InquiryID))) { Params = param }
            };

            // Returns null when no object matches the id, unlike the config repositories, which
            // substitute a default.
            return _dataAccess.FetchObjectsByReadCommands(q).FirstOrDefault() as Henvendelse;
        }

        public async Task<Henvendelse> GetInquiryAsync(int InquiryID)
        {
            var param = this.DefaultReadParams as HenvendelseReadParam;
            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Henvendelse, new ObjectIdFilter(HenvendelseId.Create(InquiryID))) { Params = param }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).FirstOrDefault() as Henvendelse;
        }

        public async Task<bool> DeleteInquiryAsync(int InquiryID)
        {
            // The int goes through CreateObjectId, which produces HenvendelseId.Create(InquiryID),
            // and the bool result comes from DataAccessHelper.DeleteObjectAsync.
            return await Data.DataAccess.DataAccessHelper.DeleteObjectAsync(_dataAccess, CreateObjectId(InquiryID));
        }

        /// <summary>
        /// Henter henvendelse-kategoriene.
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<SelviVio.HenvendelseKategori>> GetCategoriesAsync()
        {
            // No filter or read params are set, so every HenvendelseKategori the command yields is
            // returned.
            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.HenvendelseKategori)
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).OfType<SelviVio.HenvendelseKategori>();
        }

        public async Task<RegSetup> GetInquiryRegSetupAsync()
        {
            var q = new ReadCommandCollection();
            // The RegSetup id is keyed on the Henvendelse type id cast to short, with 0 as its
            // second part.
            q.Add(new ReadCommand(TypeId.RegSetup, new ObjectIdFilter(RegSetupId.Create((short)TypeId.Henvendelse, 0))));
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).FirstOrDefault() as SelviVio.RegSetup;
        }

        /// <summary>
        /// Henter config for henvendelser
        /// </summary>
        /// <returns></returns>
        public async Task<HenvendelseConfig> GetInquiryConfig()
        {
            var q = new ReadCommandCollection()
            {
                new ReadCommand(TypeId.HenvendelseConfig)
            };

            // Yields the first HenvendelseConfig, or null when none is returned.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(q).ConfigureAwait(false)).FirstOrDefault() as HenvendelseConfig;
        }

    }
}
