/*
 * Each method builds a new DataAccess<T> over the clientPool of the IDataAccess it is given, or,
 * for deletes, borrows a client from that pool directly. This lets a repository handle any T,
 * whatever its own element type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviVio;

namespace ObmeRia.Data.DataAccess {
    /// <summary>
    /// Reads, saves and deletes through the pool of any data access, so that a repository can
    /// handle objects of other types than its own.
    /// </summary>
    public static class DataAccessHelper {
        /// <summary>
        /// Commits a transaction holding only the delete. The client goes back to the pool in
        /// finally, even if the commit throws, and the result is the transaction's Committed flag.
        /// </summary>
        public static async Task<bool> DeleteObjectAsync (IDataAccess dataAccess, MelrefenObjectId id) {
            var client = dataAccess.clientPool.GetClient ();
            var transaction = new Transaction ();
            transaction.Delete (id);
            TransactionResult res;
            try {
                res = await client.CommitAsync (transaction).ConfigureAwait (false);
            } finally {
                dataAccess.clientPool.FreeClient (client);
            }
            return res.Committed;
        }

        public static async Task<List<T>> FetchAllObjectsAsync<T> (IDataAccess dataAccess, TypeId typeId) where T : MelrefenObject {
            // A fresh DataAccess<T> is built per call over the same pool, so T may differ from the
            // caller's type.
            return await new DataAccess<T> (dataAccess.clientPool).FetchAllObjectsAsync (typeId).ConfigureAwait (false);
        }

        public static async Task<T> FetchOneObjectAsync<T> (IDataAccess dataAccess, MelrefenObjectId id) where T : MelrefenObject {
            return await new DataAccess<T> (dataAccess.clientPool).FetchOneObjectAsync (id).ConfigureAwait (false);
        }

        public static T FetchOneObject<T> (IDataAccess dataAccess, MelrefenObjectId id) where T : MelrefenObject {
            return new DataAccess<T> (dataAccess.clientPool).FetchOneObject (id);
        }

        public static T SaveOneObject<T> (IDataAccess dataAccess, T obj) where T : MelrefenObject {
            return new DataAccess<T> (dataAccess.clientPool).SaveOneObject (obj);
        }
    }
}
