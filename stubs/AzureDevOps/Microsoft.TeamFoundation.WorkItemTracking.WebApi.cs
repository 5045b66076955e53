// Stand-in for the Microsoft.TeamFoundation.WorkItemTracking.WebApi namespace: creates a work item
// through the REST API of the organisation the connection points at.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.TeamFoundation.WorkItemTracking.WebApi.Models;
using Microsoft.VisualStudio.Services.Common;
using Microsoft.VisualStudio.Services.WebApi;
using Microsoft.VisualStudio.Services.WebApi.Patch.Json;
using Newtonsoft.Json;

namespace Microsoft.TeamFoundation.WorkItemTracking.WebApi
{
    public class WorkItemTrackingHttpClient : VssHttpClientBase
    {
        public WorkItemTrackingHttpClient(Uri baseUrl, VssBasicCredential credential) : base(baseUrl, credential)
        {
        }

        public async Task<WorkItem> CreateWorkItemAsync(JsonPatchDocument document, string project, string type)
        {
            var uri = new Uri(BaseAddress.AbsoluteUri.TrimEnd('/') + "/" + Uri.EscapeDataString(project)
                + "/_apis/wit/workitems/$" + Uri.EscapeDataString(type) + "?api-version=7.0");
            var content = new StringContent(JsonConvert.SerializeObject(document), Encoding.UTF8, "application/json-patch+json");
            using (HttpResponseMessage response = await Client.PostAsync(uri, content).ConfigureAwait(false))
            {
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    // Failures surface here as an HttpRequestException carrying the status, reason
                    // and body, where the library throws its own VssServiceException types.
                    throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase + ": " + body);
                }
                return JsonConvert.DeserializeObject<WorkItem>(body);
            }
        }
    }
}
