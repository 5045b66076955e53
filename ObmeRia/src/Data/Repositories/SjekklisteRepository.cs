/*
 * Reads, filters, saves and deletes checklists and their checkpoint images through one data access
 * object, in matching blocking and awaitable forms. Most reads build a ReadCommandCollection
 * holding one ReadCommand for TypeId.Sjekkliste, filtered by change time, order and task, or
 * inquiry id, and attach DefaultReadParams. OfType then keeps only Sjekkliste results. Checklist
 * ids come from SjekklisteId.Create, and image ids from SjekkpunktBildeId.Create. Image calls go
 * through DataAccessHelper, like the deletes.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Repository for SjekklisteObjekter
    /// </summary>
    public class SjekklisteRepository : Repository<Sjekkliste>, ISjekklisteRepository
    {
        public SjekklisteRepository(IDataAccess<Sjekkliste> dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Sjekklister leses med signaturbilder, men uten eksterne referanser.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new SjekklisteReadParams() { LesSignaturBilder = true, LesEksterneReferanser = false };
            }
        }

        protected override TypeId TypeId
        {
            get { return TypeId.Sjekkliste; }
        }

        /// <summary>
        /// Sjekkliste har spesialid, bruk convenience metode til å opprette.
        /// </summary>
        /// <param name="id">verdi for sjekkliste object id</param>
        /// <returns>sjekklisteid med gitt verdi</returns>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The cast requires id to be a string; any other type throws InvalidCastException
            // before SjekklisteId.Create runs.
            return SjekklisteId.Create((string)id);
        }

        public bool DeleteChecklist(MelrefenObjectId<SjekklisteId> id)
        {
            // Result blocks the caller until the asynchronous delete finishes, and any failure
            // arrives wrapped in an AggregateException.
            return DataAccessHelper.DeleteObjectAsync(_dataAccess, id).Result;
        }

        public Task<bool> DeleteChecklistAsync(MelrefenObjectId<SjekklisteId> id)
        {
            return DataAccessHelper.DeleteObjectAsync(_dataAccess, id);
        }

        public async Task<Sjekkliste> GetChecklist(Guid id)
        {
            // The Guid goes through its default ToString form, for example
            // "3f2504e0-4f89-11d3-9a0c-0305e82c3301", to build the SjekklisteId.
            // ConfigureAwait(false) means the continuation does not resume on the caller's
            // context.
            return await _dataAccess.FetchOneObjectAsync(SjekklisteId.Create(id.ToString()), DefaultReadParams).ConfigureAwait(false);
        }

        public IEnumerable<Sjekkliste> GetChecklists(DateTime lastUpdated)
        {
            // GreaterThan is strict, so a checklist changed exactly at lastUpdated is not
            // returned. Passing the last sync time therefore skips items saved at that same
            // instant.
            var filter = new OperatorFilter(SjekklisteFelt.Endret, FilterOperator.GreaterThan, new FilterValue(lastUpdated));
            return _dataAccess.FetchObjectsByReadCommands(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) })
                    .OfType<Sjekkliste>();

        }

        public IEnumerable<Sjekkliste> GetChecklists(int pageNumber, int pageSize, DateTime lastUpdated)
        {
            var filter = new OperatorFilter(SjekklisteFelt.Endret, FilterOperator.GreaterThan, new FilterValue(lastUpdated));
            // Pagination is set on the command itself, so the change-time filter and the page
            // limits go to the data layer together.
            return _dataAccess.FetchObjectsByReadCommands(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) { Pagination = new Pagination(pageNumber, pageSize) } })
                    .OfType<Sjekkliste>();
        }

        public async Task<IEnumerable<Sjekkliste>> GetChecklistsAsync(DateTime lastUpdated)
        {
            var filter = new OperatorFilter(SjekklisteFelt.Endret, FilterOperator.GreaterThan, new FilterValue(lastUpdated));
            // The fetch is awaited first, and OfType then filters the finished collection,
            // dropping nulls and objects that are not checklists.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) })
                    .ConfigureAwait(false)).OfType<Sjekkliste>();
        }


        public async Task<IEnumerable<Sjekkliste>> GetChecklistsAsync(int pageNumber, int pageSize, DateTime lastUpdated)
        {
            var filter = new OperatorFilter(SjekklisteFelt.Endret, FilterOperator.GreaterThan, new FilterValue(lastUpdated));
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) { Pagination = new Pagination(pageNumber, pageSize) } })
                    .ConfigureAwait(false)).OfType<Sjekkliste>();
        }

        public IEnumerable<Sjekkliste> GetOrderChecklists(int orderNumber, string taskNumber = null)
        {
            var filter = new AndGroup();
            filter.Add(new OperatorFilter(SjekklisteFelt.SjekklisteJobbelement_Jobbordrenr, FilterOperator.Equals, new FilterValue(orderNumber)));
            // The task filter is added only for a non-empty task number. With null or "", every
            // checklist for the order is returned, across all its tasks.
            if (!string.IsNullOrEmpty(taskNumber))
            {
                filter.Add(new OperatorFilter(SjekklisteFelt.SjekklisteJobbelement_Jobbelementnr, FilterOperator.Equals, new FilterValue(taskNumber)));

            }
            return _dataAccess.FetchObjectsByReadCommands(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) })
                    .OfType<Sjekkliste>();
        }

        public async Task<IEnumerable<Sjekkliste>> GetOrderChecklistsAsync(int ordreNr, string jobbNr = null)
        {
            var filter = new AndGroup();
            filter.Add(new OperatorFilter(SjekklisteFelt.SjekklisteJobbelement_Jobbordrenr, FilterOperator.Equals, new FilterValue(ordreNr)));
            // As in GetOrderChecklists, an empty jobbNr leaves the AndGroup with only the order
            // condition.
            if (!string.IsNullOrEmpty(jobbNr))
            {
                filter.Add(new OperatorFilter(SjekklisteFelt.SjekklisteJobbelement_Jobbelementnr, FilterOperator.Equals, new FilterValue(jobbNr)));

            }
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(new ReadCommandCollection() { new ReadCommand(TypeId, filter, params_: DefaultReadParams) })
                    .ConfigureAwait(false)).OfType<Sjekkliste>();
          }

        public async Task<IEnumerable<Sjekkliste>> GetInquiryChecklistsAsync(int inquiryId)
        {
            var readCommand = new SelviVio.ReadCommandCollection();
            // Unlike the other reads, this command carries no read params, so DefaultReadParams
            // (signature images, no external references) does not apply.
            readCommand.Add(new ReadCommand(TypeId, new OperatorFilter(SjekklisteFelt.Forespørselsid, FilterOperator.Equals, new FilterValue(inquiryId))));

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommand)
                    .ConfigureAwait(false)).OfType<SelviVio.Sjekkliste>();
        }

        public async Task<Sjekkliste> SaveChecklistAsync(Sjekkliste checklist)
        {
            // The data access returns the saved checklist, read back with DefaultReadParams, and
            // callers should use that returned object.
            return await _dataAccess.SaveOneObjectAsync(checklist, null, DefaultReadParams).ConfigureAwait(false);
        }

        public Sjekkliste SaveChecklist(Sjekkliste checklist)
        {
            return _dataAccess.SaveOneObject(checklist, null, DefaultReadParams);
        }

        public async Task<SjekkpunktBilde> GetCheckpointImageAsync(int imageId)
        {
            // The image is fetched through the checklist data access, keyed by a SjekkpunktBildeId
            // built from the integer id.
            return await DataAccessHelper.FetchOneObjectAsync<SjekkpunktBilde>(_dataAccess, SjekkpunktBildeId.Create(imageId));
        }

        public SjekkpunktBilde GetCheckpointImage(int imageId)
        {
            return DataAccessHelper.FetchOneObject<SjekkpunktBilde>(_dataAccess, SjekkpunktBildeId.Create(imageId));
        }

        public Task<SjekkpunktBilde> SaveCheckpointImageAsync(SjekkpunktBilde image)
        {
            // Task.Run moves the synchronous save onto a thread-pool thread; the returned task
            // completes when that save finishes.
            return Task.Run(() => DataAccessHelper.SaveOneObject<SjekkpunktBilde>(_dataAccess, image));
        }
    }
}
