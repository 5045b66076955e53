/*
 * Holds an Azure DevOps server address and personal access token. On the first request it creates
 * one VssConnection from them and returns that same connection afterwards. The token is passed as
 * the password of basic credentials with an empty user name.
 */
using System;
using Microsoft.VisualStudio.Services.Common;
using Microsoft.VisualStudio.Services.WebApi;

namespace Melrefen.Common.Integration.AzureDevops
{
    public class Connection : IConnection
    {
        private VssConnection _connection;
        private Uri _uri;
        public string Project { get; set; }
        private string _personalAccessToken = string.Empty;

        public Connection(string uri, string personalAccessToken)
        {
            // new Uri throws for a malformed address, so bad input fails when the object is
            // constructed.
            _uri = new Uri(uri);
            _personalAccessToken = personalAccessToken;
        }

        public VssConnection GetConnection()
        {
            if(_connection == null)
            {
                VssBasicCredential credentials = new VssBasicCredential("", _personalAccessToken);
                _connection = new VssConnection(_uri, credentials);
            }
            return _connection;
        }
    }
}
