/*
 * Typed data access over a shared client pool, with one DataAccess<T> per record type. Reads wrap
 * a ReadCommand in a ReadCommandCollection, send it with Read or ReadAsync and turn the result
 * into a list, which is empty when nothing comes back. Writes queue objects, or one delete, in a
 * new Transaction and commit it. SaveOneObject, SaveOneObjectAsync and SaveObjectsWithResultAsync
 * then read the saved items back by the SavedId of each Save tag, using the fetch methods, which
 * take a client of their own. A failed commit gives false from SaveObjects and SaveObjectsAsync
 * and a DataAccessException from the other write methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.Factories;
using SelviVio;

namespace ObmeRia.Data.DataAccess {
    /// <summary>
    /// Each method takes a client, makes one server call, then frees the client, also when the call
    /// throws.
    /// </summary>
    public class DataAccess<TMelrefen> : IDataAccess<TMelrefen>, IDataAccess where TMelrefen : MelrefenObject {
        /// <summary>
        /// Public and settable, and read on every call both when taking and when freeing a client,
        /// so assigning another pool changes where later calls go.
        /// </summary>
        public IClientPool clientPool { get; set; }

        /// <summary>
        /// The pool is stored as given; a null pool is accepted here and fails only when a method
        /// first calls GetClient on it.
        /// </summary>
        public DataAccess (IClientPool clientPool) {
            this.clientPool = clientPool;
        }

        /// <summary>
        /// Reads every object of typeId, optionally as one page. Example: pageNumber 2 with
        /// numItems null still attaches Pagination(2, null), since either value alone is enough;
        /// both values are passed on unchecked.
        /// </summary>
        public List<TMelrefen> FetchAllObjects (TypeId typeId, ExtraReadParams readParams = null, int? pageNumber = null, int? numItems = null) {

            var retVal = new List<TMelrefen> ();
            // Taken before the try, so if GetClient itself throws there is no client to free and
            // the finally is never entered.
            var client = clientPool.GetClient ();
            try {
            var cmd = new ReadCommand (typeId, null, null, readParams);
            // A Pagination is attached only when a page number or a size is given. Otherwise the
            // full set is read.
            cmd.Pagination = (pageNumber.HasValue || numItems.HasValue) ? new Pagination (pageNumber, numItems) : null; ;
            // The single command is sent wrapped in a collection; GetObjects<TMelrefen> builds the
            // typed list only when the result holds at least one entry.
            var result = client.Read (new ReadCommandCollection () { cmd });
            if (result != null) {
                if (result.Count > 0) {
                    // A null or empty result returns an empty list, never null.
                    retVal = result.GetObjects<TMelrefen> ();
                }
            }
            } finally {
                clientPool.FreeClient (client);
            }
            return retVal;
        }

        /// <summary>
        /// Same steps as FetchAllObjects. ConfigureAwait(false) lets the rest, including
        /// FreeClient, run without the caller's synchronization context, and the client is freed
        /// only after ReadAsync has finished.
        /// </summary>
        public async Task<List<TMelrefen>> FetchAllObjectsAsync (TypeId typeId, ExtraReadParams readParams = null, int? pageNumber = null, int? numItems = null) {

            var objects = new List<TMelrefen> ();
            var client = clientPool.GetClient ();
            try {
            var cmd = new ReadCommand (typeId, null, null, readParams);
            cmd.Pagination = (pageNumber.HasValue || numItems.HasValue) ? new Pagination (pageNumber, numItems) : null; ;
            var result = await client.ReadAsync (new ReadCommandCollection () { cmd }).ConfigureAwait (false);
            if (result != null) {
                if (result.Count > 0) {
                    objects = result.GetObjects<TMelrefen> ();
                }
            }
            } finally {
                clientPool.FreeClient (client);
            }
            return objects;
        }

        /// <summary>
        /// Runs a caller-built collection that may hold commands for any record types, which is why
        /// the list is typed as MelrefenObject and not TMelrefen.
        /// </summary>
        public List<MelrefenObject> FetchObjectsByReadCommands (ReadCommandCollection readCommands) {
            var objects = new List<MelrefenObject>();
            var client = clientPool.GetClient();
            try {
            var result = client.Read(readCommands);
            if(result != null){
                // Unlike the async variant, tree results are not unwrapped here. The result is
                // taken as a flat sequence.
                objects = result.ToList();
            }
            } finally {
                clientPool.FreeClient(client);
            }
            return objects;
        }

        public async Task<List<MelrefenObject>> FetchObjectsByReadCommandsAsync (ReadCommandCollection readCommands) {
            var objects = new List<MelrefenObject>();
            var client = clientPool.GetClient();
            try {
            var result = await client.ReadAsync(readCommands).ConfigureAwait(false);
            if(result != null){
                // Each command's result is itself a sequence of objects; they are appended in the
                // order of result.Results.
                foreach(var r in result.Results){
                    // Tree reads give back only their top-level items. Child nodes are not added
                    // to the list.
                    if(r is ReadTreeCommandResult){
                        var treeRes = r as ReadTreeCommandResult;
                        objects.AddRange(treeRes.topLevelNodes.Select<ReadResultNode, MelrefenObject>(topLevelNode => topLevelNode.item));
                    }
                    else{
                        objects.AddRange(r);
                    }
                }
            }
            } finally {
                clientPool.FreeClient(client);
            }
            return objects;
        }

        /// <summary>
        /// ReadOne's value is returned from inside the try, so the client is back in the pool
        /// before the caller receives the object; whatever ReadOne returns, null included, is
        /// passed on unchecked.
        /// </summary>
        public TMelrefen FetchOneObject (MelrefenObjectId id, ExtraReadParams param = null) {
            var client = clientPool.GetClient ();
            try {
                return client.ReadOne<TMelrefen> (id, param);
            } finally {
                clientPool.FreeClient (client);
            }
        }

        /// <summary>
        /// The read is awaited inside the try, so the finally runs only once ReadOneAsync
        /// completes, not when the Task is first handed back.
        /// </summary>
        public async Task<TMelrefen> FetchOneObjectAsync (MelrefenObjectId id, ExtraReadParams param = null) {
            var client = clientPool.GetClient ();
            try {
                return await client.ReadOneAsync<TMelrefen> (id, param).ConfigureAwait (false);
            } finally {
                clientPool.FreeClient (client);
            }
        }

        /// <summary>
        /// Every object is queued in one Transaction and sent in a single Commit; an empty sequence
        /// still commits a transaction with nothing queued.
        /// </summary>
        public bool SaveObjects (IEnumerable<TMelrefen> objects) {
            var client = clientPool.GetClient ();
            var transaction = new Transaction();
            foreach(var objToSave in objects){
                transaction.Save (objToSave);
            }
            // Left unassigned if Commit throws; the exception then leaves the method after the
            // finally, so the return below runs only with a result.
            TransactionResult res;
            try {
                res = client.Commit(transaction);
            } finally {
                clientPool.FreeClient(client);
            }
            // A failed commit returns false here instead of throwing, which differs from the
            // methods below.
            return res.Committed;            
        }
        
        /// <summary>
        /// Same flow as SaveObjects, except that saveParams, possibly null, goes with every queued
        /// object.
        /// </summary>
        public async Task<bool> SaveObjectsAsync (IEnumerable<TMelrefen> objects, ExtraSaveParams saveParams = null) {
            var client = clientPool.GetClient ();
            var transaction = new Transaction();
            foreach(var objToSave in objects){
                transaction.Save (objToSave, saveParams);
            }
            TransactionResult res;
            try {
                res = await client.CommitAsync(transaction).ConfigureAwait(false);
            } finally {
                clientPool.FreeClient(client);
            }
            return res.Committed;            
        }

        

        /// <summary>
        /// Saves all objects in one commit, then reads them back in one batch so the caller gets
        /// the stored versions. Example: three objects give three tags, three ReadOneObject
        /// commands in one collection and one ReadAsync call, with readParams applied to each read.
        /// </summary>
        public async Task<IEnumerable<TMelrefen>> SaveObjectsWithResultAsync (IEnumerable<TMelrefen> objects, ExtraReadParams readParams = null) {
            var client = clientPool.GetClient ();
            var transactionTags = new List<int>();
            var transaction = new Transaction();
            TransactionResult res;

            foreach(var objToSave in objects){
                // Each Save returns a tag, kept in order, so that each saved id can be looked up
                // after the commit.
                var tag = transaction.Save (objToSave);
                transactionTags.Add(tag);
            }
            try {
                res = await client.CommitAsync(transaction).ConfigureAwait(false);
            } finally {
                // The client is freed before the read-back, because FetchObjectsByReadCommandsAsync
                // takes its own client from the pool.
                clientPool.FreeClient(client);
            }
            if(res.Committed){
                var rcc = new ReadCommandCollection();
                foreach(var tag in transactionTags){
                    rcc.Add(ReadCommand.ReadOneObject(res.GetResult(tag).SavedId, readParams));
                }
                // OfType drops any result that is not a TMelrefen, so the output can have fewer
                // items than the input.
                return (await FetchObjectsByReadCommandsAsync(rcc).ConfigureAwait(false)).OfType<TMelrefen>();
            }
            else{
                // A failed commit throws with the transaction's ErrorMessage only, and nothing is
                // read back.
                throw new DataAccessException(res.ErrorMessage);
            }
        }

        /// <summary>
        /// Saves one object and reads it back with FetchOneObject, which takes a fresh client,
        /// since this one is already freed by then.
        /// </summary>
        public TMelrefen SaveOneObject (TMelrefen obj, ExtraSaveParams saveParams = null, ExtraReadParams readParams = null) {
            var client = clientPool.GetClient();
            var transaction = new Transaction();
            var tag = transaction.Save(obj, saveParams);
            TransactionResult res;
            try {
                res = client.Commit(transaction);
            } finally {
                clientPool.FreeClient(client);
            }
            if(res.Committed){
                // A committed save with no SavedId returns null instead of reading the object
                // back.
                if(res.GetResult(tag).SavedId!=null){
                    return FetchOneObject(res.GetResult(tag).SavedId, readParams);
                }
                else{
                    return null;
                }
            }
            else{
                // The message combines the transaction error with the message for this save's own
                // tag.
                throw new DataAccessException(res.ErrorMessage + ": " + res.GetResult(tag).Message);
            }
        }

        /// <summary>
        /// Async counterpart of SaveOneObject; the read-back through FetchOneObjectAsync is
        /// awaited, so the returned Task completes only after both the commit and the read.
        /// </summary>
        public async Task<TMelrefen> SaveOneObjectAsync (TMelrefen obj, ExtraSaveParams saveParams = null, ExtraReadParams readParams = null) {
            var client = clientPool.GetClient();
            var transaction = new Transaction();
            var tag = transaction.Save(obj, saveParams);
            TransactionResult res;
            try {
                res = await client.CommitAsync(transaction).ConfigureAwait(false);
            } finally {
                clientPool.FreeClient(client);
            }
            if(res.Committed){
                if(res.GetResult(tag).SavedId!=null){
                    return await FetchOneObjectAsync(res.GetResult(tag).SavedId, readParams).ConfigureAwait(false);
                }
                else{
                    return null;
                }
            }
            else{
                // Unlike SaveOneObject, the message holds only the transaction's ErrorMessage,
                // without the per-save message.
                throw new DataAccessException(res.ErrorMessage);
            }
        }

        /// <summary>
        /// Deletes by id in a transaction of its own; success returns nothing and a failed commit
        /// throws DataAccessException.
        /// </summary>
        public void DeleteOneObject (MelrefenObjectId id){
            var client = clientPool.GetClient();
            var transaction = new Transaction();
            transaction.Delete(id);
            TransactionResult res;
            try {
                res = client.Commit(transaction);
            } finally {
                clientPool.FreeClient(client);
            }
            if(!res.Committed){
                throw new DataAccessException(res.ErrorMessage);
            }
        }
    }

    #region Exceptions
    /// <summary>
    /// Raised by the write methods when a TransactionResult reports Committed as false, with its
    /// message taken from that result.
    /// </summary>
    [Serializable]
    public class DataAccessException : Exception {
        public DataAccessException (string message) : base (message) { }
    }
    #endregion
}
