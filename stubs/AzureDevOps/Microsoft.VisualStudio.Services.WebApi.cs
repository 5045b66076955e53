// Stand-in for the Microsoft.VisualStudio.Services.WebApi namespace: a connection to an
// organisation URI that hands out REST clients.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.VisualStudio.Services.Common;

namespace Microsoft.VisualStudio.Services.WebApi
{
    public class VssConnection
    {
        private readonly Uri m_BaseUrl;
        private readonly VssBasicCredential m_Credential;

        public VssConnection(Uri baseUrl, VssBasicCredential credential)
        {
            m_BaseUrl = baseUrl;
            m_Credential = credential;
        }

        public T GetClient<T>() where T : VssHttpClientBase
        {
            // Each call builds a new client here; the library's VssConnection keeps one client per
            // type and hands that back.
            return (T)Activator.CreateInstance(typeof(T), m_BaseUrl, m_Credential);
        }
    }

    public abstract class VssHttpClientBase
    {
        protected VssHttpClientBase(Uri baseUrl, VssBasicCredential credential)
        {
            BaseAddress = baseUrl;
            Client = new HttpClient();
            string token = Convert.ToBase64String(Encoding.ASCII.GetBytes(credential.UserName + ":" + credential.Password));
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);
        }

        public Uri BaseAddress { get; }
        protected HttpClient Client { get; }
    }
}
