/*
 * Holds one static System.Net.Http.HttpClient, created once and shared by every caller of
 * GetClient.
 */
using System.Net.Http;

namespace ObmeRia.Helpers.ServiceSelector
{
    class HttpClient
    {
        static readonly private System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();

        static public System.Net.Http.HttpClient GetClient()
        {
            return client;
        }
    }
}
