/*
 * Base for models that read objects through an IMelrefenClient. It holds the client, which can be
 * detached and reattached, a per-model ObjectCache keyed by object id, and an error list whose
 * newest entry is exposed. GetCachedObject answers from the cache or reads through the client,
 * using per-type default read params a subclass may override. Only non-null results are stored.
 */
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeRia
{
    public abstract class MelrefenBaseModel
    {
        protected List<string> _errorMessages = new List<string>();
        /// <summary>
        /// Null while no error has been recorded. Entries are never removed here, so the newest
        /// error stays visible after later successful calls.
        /// </summary>
        public string LastErrorMessage { get { return this._errorMessages.LastOrDefault(); } }

        #region Client reference og instans av IMelrefenClient og ObjectCache
        private IMelrefenClient _client;
        /// <summary>
        /// Throws while detached, so every read through this property fails until AttachClient is
        /// called again.
        /// </summary>
        protected IMelrefenClient client
        {
            get
            {
                if (this._client == null)
                {
                    throw new System.InvalidOperationException("MelrefenBaseModel: er ikke knyttet til en klient");
                }
                return this._client;
            }
        }
        /// <summary>
        /// Detach and attach must alternate: detaching twice or attaching twice throws
        /// InvalidOperationException.
        /// </summary>
        public IMelrefenClient DetachClient()
        {
            if (_client == null)
            {
                throw new System.InvalidOperationException("MelrefenBaseModel.DetachClient(): er ikke knyttet til en klient.");
            }
            var client = _client;
            this._client = null;
            return client;
        }

        public void AttachClient(IMelrefenClient client)
        {
            if (_client != null)
            {
                throw new System.InvalidOperationException("MelrefenBaseModel.AttachClient(): er allerede knyttet til en klient.");
            }
            this._client = client;
        }
        
        public SelviVio.ServerCommandResponse ExecuteServerCommand(SelviVio.ServerCommand command)
        {
            // Uses the field with ?., so a detached model returns null here instead of throwing
            // like members that go through the client property.
            return this._client?.ExecuteServerCommand(command);
        }

        /// <summary>
        /// Belongs to the model rather than the client, so cached objects survive a detach and
        /// reattach.
        /// </summary>
        private ObjectCache _cache = new ObjectCache();

        public MelrefenBaseModel(IMelrefenClient client)
        {
            this._client = client;
        }
        #endregion

        #region Cache og henting av MelrefenObjects
        protected virtual ExtraReadParams GetDefaultReadParams(TypeId type)
        {
            return null;
        }

        public MelrefenObject GetCachedObject(MelrefenObjectId id)
        {
            // Null results are not cached, so an id that reads as null is sent to the client again
            // on every call.
            if (_cache.ContainsObject(id))
            {
                return _cache.GetObject(id);
            }
            else
            {
                var defaultParams = GetDefaultReadParams(id.Type);
                var obj = client.ReadOneObject(id, defaultParams);
                if (obj != null)
                {
                    _cache.AddObject(obj);
                }
                return obj;
            }
        }

        public T GetCachedObject<T>(MelrefenObjectId id)
            where T : MelrefenObject
        {
            // A cached object of a different type yields null through as rather than an exception.
            return GetCachedObject(id) as T;
        }
        #endregion
    }

    public class ObjectCache
    {
        private Dictionary<MelrefenObjectId, MelrefenObject> _cache = new Dictionary<MelrefenObjectId, MelrefenObject>();

        public bool ContainsObject(MelrefenObjectId id)
        {
            return _cache.ContainsKey(id);
        }

        public MelrefenObject GetObject(MelrefenObjectId id)
        {
            MelrefenObject result = null;
            if (_cache.TryGetValue(id, out result))
            {
                return result;
            }
            return null;
        }

        public void AddObject(MelrefenObject obj)
        {
            // Keyed by the object's own GetId(), replacing any entry with the same id.
            _cache[obj.GetId()] = obj;
        }
    }
}
