/*
 * Reads, saves and deletes documents tied to an owner: an order, a job, a customer, a supplier, a
 * medarbeider or a henvendelse. Reads turn the owner id into a filtered read command that skips
 * deleted documents, then flatten the returned trees. A save first fetches the owner's existing
 * top-level objects. It then walks the document's Plassering path, reuses or creates each folder
 * on the server, and commits the document under the last folder, or directly under the owner when
 * the path is empty. Binary content is moved through a client borrowed from the data access pool
 * and handed back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// Saving is a fixed sequence: fetch the hierarchy, prepare the folders, then save the
    /// document. Folders are committed one at a time, so a failure partway through the path leaves
    /// the folders created so far on the server.
    /// </summary>
    public class DokumentRepository : Repository<Dokument>, IDokumentRepository
    {
        public DokumentRepository(IDataAccess<Dokument> dataAccess) : base(dataAccess)
        {
        }

        protected override TypeId TypeId => TypeId.Dokument;

        /// <summary>
        /// The boxed id must be an int. Any other boxed type, such as a long, makes the unboxing
        /// cast throw InvalidCastException.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id) => DokumentId.Create((int) id, typeof(DokumentData));

        /// <summary>
        /// A new DokumentReadParams is built on each access, so a caller that changes the returned
        /// object does not affect later reads.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new DokumentReadParams {LesEksterneReferanser = true};

        /// <summary>
        /// Builds the folder path root-first by recursing to the parent before adding its own name.
        /// For example, folder B inside folder A under the owner gives ["A", "B"]. A null folder,
        /// or a parent that is not a DokumentMappe, ends the recursion with an empty list.
        /// </summary>
        private List<string> ExtractPathParts(DokumentMappe dokMappe)
        {
            if (dokMappe == null) {
                return new List<string>();
            }

            var pathParts = ExtractPathParts(dokMappe.parent as DokumentMappe);

            pathParts.Add(dokMappe.Navn);

            return pathParts;
        }

        /// <summary>
        /// Dispatches on the concrete generic id type. Every branch adds one read command that also
        /// requires DOKUMENT_SLETTET to equal false. An owner id of any other type, or null,
        /// matches no branch and yields an empty collection.
        /// </summary>
        private ReadCommandCollection CreateReadCommandForOwner(MelrefenObjectId ownerId)
        {
            var readCommands = new ReadCommandCollection();
            if (ownerId is MelrefenObjectId<OrdreId>)
            {
                var ordreId = ownerId as MelrefenObjectId<OrdreId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_ORDRELINK_ORDRENUMMER, FilterOperator.Equals, new FilterValue(ordreId.Values.OrdreNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
            else if (ownerId is MelrefenObjectId<JobbId>)
            {
                // A job is identified by both its order number and its job number, so both link
                // fields must match.
                var jobbId = ownerId as MelrefenObjectId<JobbId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_ORDRELINK_ORDRENUMMER, FilterOperator.Equals, new FilterValue(jobbId.Values.OrdreNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_JOBBLINK_JOBBNUMMER, FilterOperator.Equals, new FilterValue(jobbId.Values.JobbNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
            else if (ownerId is MelrefenObjectId<KundeId>)
            {
                var kundeId = ownerId as MelrefenObjectId<KundeId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_KUNDELINK_KUNDENUMMER, FilterOperator.Equals, new FilterValue(kundeId.Values.KundeNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
            else if (ownerId is MelrefenObjectId<LeverandørId>)
            {
                var leverandørId = ownerId as MelrefenObjectId<LeverandørId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_LEVERANDORLINK_LEVERANDORNR, FilterOperator.Equals, new FilterValue(leverandørId.Values.LeverandørNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
            else if (ownerId is MelrefenObjectId<MedarbeiderId>)
            {
                var medarbeiderId = ownerId as MelrefenObjectId<MedarbeiderId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_MEDARBEIDERLINK_MEDARBEIDERNUMMER, FilterOperator.Equals, new FilterValue(medarbeiderId.Values.MedarbeiderNummer)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
            else if (ownerId is MelrefenObjectId<HenvendelseId>)
            {
                var henvendelseId = ownerId as MelrefenObjectId<HenvendelseId>;
                var filterGroup = new AndGroup
                {
                    new OperatorFilter(FeltId.DOKUMENT_HENVENDELSELINK_ID, FilterOperator.Equals, new FilterValue(henvendelseId.Values.Id)),
                    new OperatorFilter(FeltId.DOKUMENT_SLETTET, FilterOperator.Equals, new FilterValue(false))
                };

                var readCommand = new ReadCommand(TypeId.Dokument, filterGroup, null, DefaultReadParams);
                readCommands.Add(readCommand);

            }
           
            return readCommands;
        }

        /// <summary>
        /// Returns a flat list: each top-level result is expanded through Flatten, and only the
        /// entries that are DokumentData are kept.
        /// </summary>
        private async Task<List<Dokument>> GetDocumentsByOwnerIdAsync(MelrefenObjectId ownerId)
        {
            var melrefenObjects = await GetDokumenterByOwnerIdAsync(ownerId);

            var dokumenter = new List<Dokument>();
            foreach (var topLevelDokument in melrefenObjects)
            {
                foreach (var dokument in topLevelDokument.Flatten.Where(d => d is DokumentData).Select(d => d as DokumentData))
                {
                    dokumenter.Add(dokument);
                }
            }

            return dokumenter;
        }

        /// <summary>
        /// Returns the top-level objects without flattening. The save path uses this as the
        /// existing hierarchy, which it searches for the first folder of a document's path.
        /// </summary>
        private async Task<IEnumerable<Dokument>> GetDokumenterByOwnerIdAsync(MelrefenObjectId ownerId)
        {
            var readCommands = CreateReadCommandForOwner(ownerId);

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).Where(res => res is Dokument).Select(res => res as Dokument);
        }

        public async Task<byte[]> GetBinaryDokumentData(int dokumentId)
        {
            // The pooled client is returned to the pool whether or not the download throws.
            var client = _dataAccess.clientPool.GetClient();
            try
            {
                // The id is built with typeof(DokumentData), the same way as for delete and
                // upload.
                return await client.DownloadDocumentAsync(DokumentId.Create(dokumentId, typeof(DokumentData)));
            }
            finally
            {
                _dataAccess.clientPool.FreeClient(client);
            }
        }

        /// <summary>
        /// All the owner-specific read methods differ only in the owner id they build. They share
        /// the same filter and flattening path.
        /// </summary>
        public async Task<List<Dokument>> GetDokumentByHenvendelseIdAsync(int henvendelseId)
        {
            return await GetDocumentsByOwnerIdAsync(HenvendelseId.Create(henvendelseId));
        }

        public async Task<List<Dokument>> GetDokumentByJobbNummerAsync(int ordreNummer, string jobbNummer)
        {
            return await GetDocumentsByOwnerIdAsync(JobbId.Create(ordreNummer, jobbNummer));
        }

        public async Task<List<Dokument>> GetDokumentByKundeNummerAsync(int kundeNummer)
        {
            return await GetDocumentsByOwnerIdAsync(KundeId.Create(kundeNummer));
        }

        public async Task<List<Dokument>> GetDokumentByLeverandorNummerAsync(int leverandorId)
        {
            return await GetDocumentsByOwnerIdAsync(LeverandørId.Create(leverandorId));
        }

        public async Task<List<Dokument>> GetDokumentByMedarbeiderNummerAsync(int medarbeiderNummer)
        {
            return await GetDocumentsByOwnerIdAsync(MedarbeiderId.Create(medarbeiderNummer));
        }

        public async Task<List<Dokument>> GetDokumentByOrdreNummerAsync(int ordreNummer)
        {
            return await GetDocumentsByOwnerIdAsync(OrdreId.Create(ordreNummer));
        }

        public async Task<bool> SaveBinaryDokumentData(int documentId, byte[] binaryData)
        {
            // As with downloads, the client goes back to the pool whether or not the upload
            // throws.
            var client = _dataAccess.clientPool.GetClient();
            try
            {
                return await client.UploadDocumentAsync(DokumentId.Create(documentId, typeof(DokumentData)), binaryData);
            }
            finally
            {
                _dataAccess.clientPool.FreeClient(client);
            }
        }

        public async Task<Dokument> SaveHenvendelseDokumentAsync(Dokument dokument, int henvendelseNummer)
        {
            return await SaveDocumentAsync(dokument, HenvendelseId.Create(henvendelseNummer));
        }

        public async Task<Dokument> SaveKundeDokumentAsync(Dokument dokument, int kundeNummer)
        {
            return await SaveDocumentAsync(dokument, KundeId.Create(kundeNummer));
        }

        public async Task<Dokument> SaveLeverandorDokumentAsync(Dokument dokument, int leverandorId)
        {
            return await SaveDocumentAsync(dokument, LeverandørId.Create(leverandorId));
        }

        public async Task<Dokument> SaveMedarbeiderDokumentAsync(Dokument dokument, int medarbeiderId)
        {
            return await SaveDocumentAsync(dokument, MedarbeiderId.Create(medarbeiderId));
        }

        public async Task<Dokument> SaveOrdreDokumentAsync(Dokument dokument, int ordreNummer, string jobbNummer)
        {
            MelrefenObjectId documentOwner = null;
            // A null or empty job number attaches the document to the order; anything else
            // attaches it to the job. For example, (1001, "") gives OrdreId 1001, while (1001,
            // "2") gives JobbId 1001/2.
            if (String.IsNullOrEmpty(jobbNummer))
            {
                documentOwner = OrdreId.Create(ordreNummer);
            }
            else
            {
                documentOwner = JobbId.Create(ordreNummer, jobbNummer);
            }
            return await SaveDocumentAsync(dokument, documentOwner);
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the document is not a DokumentData, and
        /// it does so before any folder is created.
        /// </summary>
        private async Task<Dokument> SaveDocumentAsync(Dokument document, MelrefenObjectId documentOwner)
        {
            var previousDocuments = await GetDokumenterByOwnerIdAsync(documentOwner);

            var parentObject = await PrepareDocumentOwnerAsync((DokumentData) document, documentOwner, previousDocuments);

            var result = await SaveDokumentOnServerAsync(parentObject, (DokumentData) document);

            return result;
        }

        //Hvis noen mappe mangler når dokumentet skal lagres, så lager vi disse også på serversiden
        private async Task<DokumentMappe> CreateDokumentMappeOnServerAsync(MelrefenObjectId parent, string name) {
            DokumentMappe retValue = null;
            var client = _dataAccess.clientPool.GetClient();
            Transaction transaction = new Transaction();
            retValue = new DokumentMappe();
            retValue.Navn = name;

            int tag = transaction.Save(retValue, null, TreeConnectParams.Last(parent));
            TransactionResult result;
            try
            {
                result = await client.CommitAsync(transaction);
            }
            finally
            {
                // The client goes back to the pool as soon as the commit finishes, before the
                // result is inspected.
                _dataAccess.clientPool.FreeClient(client);
            }
            // An uncommitted transaction surfaces as a DataAccessException that carries the
            // server's message for this object.
            if (!result.Committed) {
                throw new DataAccessException(
                    $"Error while creating the folder: {result.GetResult(tag).Message}");
            }
            // The folder is fetched again by its saved id, so the caller gets the server's copy
            // with its id. The as-cast gives null if the fetched object is not a DokumentMappe.
            retValue = await _dataAccess.FetchOneObjectAsync(result.GetResult(tag).SavedId) as DokumentMappe;
            return retValue;
        }

        /// <summary>
        /// Looks for a child folder with exactly this name under the current level. The string
        /// comparison is ordinal and case-sensitive, so differently cased names are treated as
        /// different folders. When currentLevel is null, the null-conditional chain yields null and
        /// a folder is created directly under the owner.
        /// </summary>
        private async Task<DokumentMappe> PrepareDokumentMappeAsync(MelrefenObjectId dokumentOwner, DokumentMappe currentLevel, string dokumentMappeName)
        {
            DokumentMappe foundDokumentMappe =
                ((MelrefenTreeObject)currentLevel)?.children?.Where(
                    child => child is DokumentMappe && ((DokumentMappe)child).Navn == dokumentMappeName).Select(
                        child => child as DokumentMappe).FirstOrDefault();

            if (foundDokumentMappe != null) {
                return foundDokumentMappe;
            }

            if (currentLevel != null)
            {
                // A folder without an id falls back to the owner as the parent. Adding the new
                // folder to the in-memory children means a later lookup at this level finds it
                // instead of creating a duplicate.
                foundDokumentMappe = await CreateDokumentMappeOnServerAsync(currentLevel.GetId() ?? dokumentOwner, dokumentMappeName);
                currentLevel.AddChild(foundDokumentMappe);
            }
            else
            {
                foundDokumentMappe = await CreateDokumentMappeOnServerAsync(dokumentOwner, dokumentMappeName);
            }

            return foundDokumentMappe;
        }

        /// <summary>
        /// Takes the path ["A", "B"] as an example. If a top-level folder A already exists, the
        /// first part is skipped and B is looked up among A's children, then created there if it is
        /// missing. If there is no A, both parts are processed from a null level: A is created
        /// under the owner, then B under A.
        /// </summary>
        private async Task<MelrefenObjectId> PrepareDocumentOwnerAsync(DokumentData document, MelrefenObjectId dokumentOwner, IEnumerable<Dokument> hierarki)
        {
            DokumentMappe currentLevel = null;

            //hierarkiet deles opp, og vi finner eksisterende mapper. Hvis noen mappe mangler må vi lage denne (og alle etter denne) først, før dokumentet kan lagres selv
            if (document.Plassering.Count() > 0)
            {
                var pathPart = document.Plassering.First();

                currentLevel = hierarki.Where(
        d => d is DokumentMappe && ((DokumentMappe)d).Navn == pathPart).Select(d => d as DokumentMappe).FirstOrDefault();

                // The first path part is skipped only when it was found at the top level.
                // Otherwise it still has to be created.
                foreach (var dokumentMappeString in document.Plassering.Skip(currentLevel == null ? 0 : 1))
                {
                    currentLevel = await PrepareDokumentMappeAsync(dokumentOwner, currentLevel, dokumentMappeString);
                }
            }

            // An empty Plassering leaves currentLevel null, so the document is saved directly
            // under the owner. The same fallback applies if the last folder has no id.
            var documentOwnerObjectId = currentLevel?.GetId() ?? dokumentOwner;

            return documentOwnerObjectId;
        }

        public async Task<bool> DeleteDokumentAsync(int id)
        {
            // Only the id is built here. The helper does the deletion and returns its result as
            // the bool.
            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, DokumentId.Create(id, typeof(DokumentData)));
        }

        /// <summary>
        /// Follows the same commit, release and check pattern as folder creation, using the folder
        /// or owner id chosen by PrepareDocumentOwnerAsync as the parent.
        /// </summary>
        private async Task<DokumentData> SaveDokumentOnServerAsync(MelrefenObjectId parent, DokumentData dokument)
        {
            var client = _dataAccess.clientPool.GetClient();

            Transaction transaction = new Transaction();

            var tag = transaction.Save(dokument, null, TreeConnectParams.Last(parent));

            TransactionResult transResult;
            try
            {
                transResult = await client.CommitAsync(transaction);
            }
            finally
            {
                _dataAccess.clientPool.FreeClient(client);
            }

            if (!transResult.Committed) {
                throw new DataAccessException(
                    $"Error while saving the document: {transResult.GetResult(tag).Message}");
            }

            await _dataAccess.FetchOneObjectAsync(transResult.GetResult(tag).SavedId, DefaultReadParams);
            // The saved document is read with DefaultReadParams, so external references are
            // loaded. The as-cast gives null if the object is not DokumentData.
            return (await _dataAccess.FetchOneObjectAsync(transResult.GetResult(tag).SavedId, DefaultReadParams)) as DokumentData;
        }

    }
}
