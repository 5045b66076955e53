/*
 * Resolves a version string for a pair of ServiceType and RequestType. It asks a selector server
 * by HTTP POST and falls back to a local repository backup. GetVersion first checks a static cache
 * shared by all selector instances. On a miss it posts the parameters, then caches and backs up a
 * non-empty answer, or reads the backup instead. SetVersion writes a value straight into the cache
 * and flags it locked. Reset drops the cached entries for this instance's ServiceType, but never a
 * locked one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObmeRia.Helpers.ServiceSelector
{
    class BaseServiceSelector : IServiceSelector<string>
    {
        #region Fields
        /// <summary>
        /// Subclasses assign serviceType in their own constructors after calling the one-argument
        /// base constructor, which starts it at NotSelected.
        /// </summary>
        protected IParameters parameters;
        protected ServiceType serviceType;
        // appSettings "ServiceSelectorUrl" in the config file points the selector at another server.
        private readonly string baseUrl = System.Configuration.ConfigurationManager.AppSettings["ServiceSelectorUrl"] ?? "http://serviceselector.example/ServiceSelector.php";
        /// <summary>
        /// Static, so lock flags are shared by every selector in the process and keyed by both
        /// ServiceType and RequestType. Nothing in this class sets a flag back to false.
        /// </summary>
        protected static Dictionary<Tuple<ServiceType, RequestType>, bool> versionLocked = new Dictionary<Tuple<ServiceType, RequestType>, bool>();
        /// <summary>
        /// Holds versions that came from the server or from SetVersion. A key present here makes
        /// GetVersion return at once without a network call. Backup reads are not stored here, so
        /// after a failed server call every later GetVersion asks the server again.
        /// </summary>
        protected static Dictionary<Tuple<ServiceType, RequestType>, string> fetchedVersion = new Dictionary<Tuple<ServiceType, RequestType>, string>();
        #endregion

        #region Constructors
        public BaseServiceSelector(IParameters parameters)
        {
            this.parameters = parameters;
            this.serviceType = ServiceType.NotSelected;
        }

        public BaseServiceSelector(ServiceType serviceType, IParameters parameters)
        {
            this.parameters = parameters;
            this.serviceType = serviceType;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a string containing the url for query string with all parameters encoded.
        /// </summary>
        /// <param name="requestType"></param>
        /// <returns></returns>
        private string GetURL(RequestType requestType)
        {
            // Concatenates baseUrl with the URL-encoded serviceType and request values and
            // whatever GetURLParameters returns.
            return (
                baseUrl +
                "serviceType=" + WebUtility.UrlEncode(this.serviceType.ToString()) +
                "&request=" + WebUtility.UrlEncode(requestType.ToString()) +
                parameters.GetURLParameters()
            );
        }       

        private void UpdateFetchedDictionary(RequestType requestType, string version)
        {
            var selectorKey = new Tuple<ServiceType, RequestType>(this.serviceType, requestType);
            this.UpdateFetchedDictionary(selectorKey, version);
        }

        private void UpdateFetchedDictionary(Tuple<ServiceType, RequestType> key, string version)
        {
            if (fetchedVersion.ContainsKey(key))
            {
                fetchedVersion[key] = version;
            }
            else
            {
                fetchedVersion.Add(key, version);
            }
        }

        private void UpdateLockedDictionary(Tuple<ServiceType, RequestType> key, bool locked)
        {
            if (versionLocked.ContainsKey(key))
            {
                versionLocked[key] = locked; 
            }
            else
            {
                versionLocked.Add(key, locked);
            }
        }

        private void UpdateLockedDictionary(RequestType requestType, bool locked)
        {
            var selectorKey = new Tuple<ServiceType, RequestType>(this.serviceType, requestType);
            this.UpdateLockedDictionary(selectorKey, locked);
        }

        /// <summary>
        /// Posts content to url and deserializes the JSON body into VersionResponse. It returns the
        /// version only when status is the string "true". Any exception gives the empty string,
        /// which GetVersion treats as no answer. That covers a non-success status from
        /// EnsureSuccessStatusCode, network errors and malformed JSON.
        /// </summary>
        private async Task<string> AskServerAsync(string url, HttpContent content)
        {
            var response = string.Empty;
            try
            {
                HttpResponseMessage httpResponse = await HttpClient.GetClient().PostAsync(url, content).ConfigureAwait(false);

                //Throw error if server returns error code.
                httpResponse.EnsureSuccessStatusCode();

                VersionResponse versionResponse =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<VersionResponse>(
                        await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false)
                    );

                if (versionResponse.status == "true")
                {
                    response = versionResponse.version;
                }
            }
            catch (Exception)
            {
            }
            return response;
        }

        /// <summary>
        /// Reads the stored config for this ServiceType and the given RequestType from the
        /// repository. When nothing is stored, it returns false with an empty response.
        /// </summary>
        private bool GetBackup(
            RequestType requestType,
            out string response)
        {
            bool success = false;
            response = string.Empty;

            var result = Data.Factories.RepositoryFactory.GetServiceSelectorConfigRepository().GetConfig(serviceType, requestType);
            if (result != null)
            {
                success = true;
                response = result.version;
            };
            return success;
        }

        /// <summary>
        /// Returns false if no version could be fetched from the server
        /// or from the local backup.
        /// Return syntax version if true
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool GetVersion(
            RequestType requestType, 
            out string version)
        {
            var selectorKey = new Tuple<ServiceType, RequestType>(this.serviceType, requestType);
            if (!fetchedVersion.TryGetValue(selectorKey, out version))
            {
                // The parameters' list gets serviceType and request appended before
                // GetPostParameters turns it into the POST body.
                var additionalParameters = parameters.GetParameters();
                additionalParameters.Add(new KeyValuePair<string, string>("serviceType", serviceType.ToString()));
                additionalParameters.Add(new KeyValuePair<string, string>("request", requestType.ToString()));
                var postParams = parameters.GetPostParameters(additionalParameters);

                // .Result blocks the calling thread until the POST finishes. ConfigureAwait(false)
                // inside AskServerAsync keeps its continuations off the caller's synchronization
                // context while it waits.
                version = AskServerAsync(baseUrl, postParams).Result;

                // if server was aksed and it did not reach transfered result
                // try load from backup.
                if (version != string.Empty)
                {
                    var resultatToBackup = new SelviVio.ServiceSelectorConfig
                    {
                        serviceType = serviceType.ToString(),
                        requestType = requestType.ToString(),
                        version = version
                    };
                   // SaveAsync is started and not awaited, so the backup write runs in the
                   // background and its outcome does not affect the return value.
                   var dont_yell = Data.Factories.RepositoryFactory.GetServiceSelectorConfigRepository().SaveAsync(resultatToBackup);

                   UpdateFetchedDictionary(selectorKey, version);                   
                }
                else
                {
                    // The bool is ignored because version stays empty when no backup exists, and
                    // the final emptiness check covers both outcomes.
                    GetBackup(requestType, out version);
                }
            }
            return !String.IsNullOrEmpty(version);
        }

        /// <summary>
        /// Sets selection version and makes it immutable as if returned from actual server.
        /// A locked version is kept when Reset() is called.
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="version">Must be a syntax valid version.</param>
        public void SetVersion(
            RequestType requestType,
            string version)
        {
            // A null or empty version is ignored, so it neither sets nor locks the key.
            if (!String.IsNullOrEmpty(version))
            {
                UpdateFetchedDictionary(requestType, version);
                var key = new Tuple<ServiceType, RequestType>(this.serviceType, requestType);
                UpdateLockedDictionary(key, true);
            }
        }

        /// <summary>
        /// Keys are collected first and removed in a second loop, because removing from
        /// fetchedVersion while enumerating its Keys would throw. A key missing from versionLocked
        /// reads as unlocked. Entries for other ServiceTypes are kept.
        /// </summary>
        public void Reset()
        {
            List<Tuple<ServiceType, RequestType>> keysToRemove = new List<Tuple<ServiceType, RequestType>>();
            foreach (var key in fetchedVersion.Keys)
            {
                versionLocked.TryGetValue(key, out bool locked);
                if ((key.Item1 == this.serviceType) && !locked )
                {
                    keysToRemove.Add(key);
                }
            }

            foreach (var key in keysToRemove)
            {
                fetchedVersion.Remove(key);
            }
        }
        #endregion

        /// <summary>
        /// The JSON shape of the server reply. Both fields default to empty, so a reply without a
        /// version field still yields an empty string.
        /// </summary>
        private class VersionResponse
        {
            // ReSharper disable once InconsistentNaming
            public string status = string.Empty;

            // ReSharper disable once InconsistentNaming
            public string version = string.Empty;
        }
    }
}
