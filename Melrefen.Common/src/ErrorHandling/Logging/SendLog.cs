/*
 * Sends logging reports as JSON in HTTP POST requests with basic authentication. Stack trace
 * reports are posted synchronously to the error endpoint, and session reports are posted
 * asynchronously to the sessions endpoint. A non-empty LogServer app setting replaces the base of
 * both endpoints. Any failure is turned into a false result instead of an exception.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text;
using Melrefen.Common.ExtendedClasses;

namespace Melrefen.Common.ErrorHandling.Logging
{
    public class SendLog : IStackTraceSendLog
    {
        private const string address = "http://log.example:3001/v1";

        /// <summary>
        /// The timeout value given to every client this class creates.
        /// </summary>
        private const int timeOut = 7000;

        private string user = "melrefen";

        private string password = "<password>";

        private string stacktraceAdress = "http://log.example:3001/v1/error";
        private string sessionAdress = "http://log.example:3001/v1/sessions";

        public SendLog()
        {
            // appSettings "LogServer" in the config file points the logs at another server.
            string logServer = ConfigurationManager.AppSettings["LogServer"];
            if (!string.IsNullOrEmpty(logServer))
            {
                // The endpoint names are appended directly after the setting. A setting that ends
                // with a slash therefore produces a double slash.
                stacktraceAdress = logServer + "/error";
                sessionAdress = logServer + "/sessions";
            }
        }

        public bool PostStackTrace(StackTraceInfo stacktraceInfo)
        {
            return PostData(stacktraceInfo, stacktraceAdress, false);
        }

        public bool PostSession(SessionInfo sessionInfo)
        {
            return PostData(sessionInfo, sessionAdress, true);
        }

        /// <summary>
        /// Any exception from serializing or from the upload call returns false. On the
        /// asynchronous path, only errors raised while starting the request reach this catch. A
        /// later failure of the upload is not seen here, and true is still returned.
        /// </summary>
        private bool PostData(object data, string uri, bool aSync)
        {
            try
            {
                string json = CreateJSON(data);
                if (aSync)
                {
                    UploadAsync(uri, json);
                }
                else
                {
                    Upload(uri, json);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void Upload(string uri, string data)
        {
            WebClientExtended client = CreateWebClient();
            client.Timeout = timeOut;
            string response = client.UploadString(new Uri(uri), "POST", data);
        }

        private void UploadAsync(string uri, string data)
        {
            WebClientExtended client = CreateWebClient();
            client.Timeout = timeOut;
            client.UploadStringAsync(new Uri(uri), "POST", data);
        }

        private string CreateJSON(object stacktraceInfo)
        {
            return Json.SerializeObject(stacktraceInfo);
        }

        private WebClientExtended CreateWebClient()
        {
            WebClientExtended webClient = new WebClientExtended();
            webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json; charset=utf-8");
            // Each new client gets a Basic Authorization header built from user:password encoded
            // in Base64.
            string authInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + password));
            webClient.Headers[HttpRequestHeader.Authorization] = "Basic " + authInfo;
            webClient.Encoding = Encoding.UTF8;
            // A null Proxy makes the client connect directly and not through any configured proxy.
            webClient.Proxy = null;
            return webClient;
        }
    }
}
