/*
 * Carries eight values that identify the client and renders them either as a URL query fragment or
 * as form content for POST requests.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace ObmeRia.Helpers.ServiceSelector
{
    internal class Parameters : IParameters
    {
        public string clientID;

        public string trade;

        public string organization;

        public string release;

        public string dbVersion;

        public string licenseID;

        public string companyName;

        public string postalCode;

        public Parameters(string clientID, string trade, string organization, string release, string dbVersion, string licenseID, string companyName, string postalCode)
        {
            this.clientID = clientID;
            this.trade = trade;
            this.organization = organization;
            this.release = release;
            this.dbVersion = dbVersion;
            this.licenseID = licenseID;
            this.companyName = companyName;
            this.postalCode = postalCode;
        }

        /// <summary>
        /// The fragment starts with &amp; and is meant to follow an existing query. Each value is
        /// URL-encoded, so companyName A B gives &amp;companyName=A+B, and a null value becomes an
        /// empty one.
        /// </summary>
        public string GetURLParameters()
        {
            return
                string.Empty +
                "&clientID=" + System.Net.WebUtility.UrlEncode(clientID) +
                "&trade=" + System.Net.WebUtility.UrlEncode(trade) +
                "&organization=" + System.Net.WebUtility.UrlEncode(organization) +
                "&release=" + System.Net.WebUtility.UrlEncode(release) +
                "&dbVersion=" + System.Net.WebUtility.UrlEncode(dbVersion) +
                "&licenseID=" + System.Net.WebUtility.UrlEncode(licenseID) +
                "&companyName=" + System.Net.WebUtility.UrlEncode(companyName) +
                "&postalCode=" + System.Net.WebUtility.UrlEncode(postalCode);
        }

        /// <summary>
        /// Holds seven pairs in a fixed order; companyName is not among them.
        /// </summary>
        public List<KeyValuePair<string, string>> GetParameters()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("clientID", clientID),
                new KeyValuePair<string, string>("trade", trade),
                new KeyValuePair<string, string>("organization", organization),
                new KeyValuePair<string, string>("release", release),
                new KeyValuePair<string, string>("dbVersion", dbVersion),
                new KeyValuePair<string, string>("licenseID", licenseID),
                new KeyValuePair<string, string>("postalCode", postalCode)
            };
        }

        /// <summary>
        /// FormUrlEncodedContent form-encodes names and values for a POST body. This overload lets
        /// a caller extend the list from GetParameters before encoding it.
        /// </summary>
        public FormUrlEncodedContent GetPostParameters(List<KeyValuePair<string, string>> parameters)
        {
            return new FormUrlEncodedContent(parameters);
        }

        public FormUrlEncodedContent GetPostParameters()
        {
            List<KeyValuePair<string, string>> list = GetParameters();
            return GetPostParameters(list);
        }
    }
}
