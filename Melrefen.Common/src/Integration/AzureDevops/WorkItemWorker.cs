/*
 * Creates an Azure DevOps work item from a set of field paths and values. Each field from
 * IWorkItemData becomes an add operation in a JSON patch document. The document is built on first
 * use of JSONDocument, or rebuilt by calling CreateJSON. SendWorkItem uses the connection and
 * project from IConnection, blocks until the item is created, and shows the outcome in a message
 * box. It returns the new id, or 0 when nothing was created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.WebApi;
using Microsoft.TeamFoundation.WorkItemTracking.WebApi.Models;
using Microsoft.VisualStudio.Services.WebApi;
using Microsoft.VisualStudio.Services.WebApi.Patch;
using Microsoft.VisualStudio.Services.WebApi.Patch.Json;

namespace Melrefen.Common.Integration.AzureDevops
{
    public class WorkItemWorker
    {
        private IWorkItemData _data;
        private IConnection _connection;

        private JsonPatchDocument _jsonDocument;

        public JsonPatchDocument JSONDocument
        {
            get { return GetJSON(); }
        }

        private JsonPatchDocument GetJSON()
        {
            if (_jsonDocument == null)
            {
                CreateJSON();
            }
            return _jsonDocument;
        }

        public WorkItemWorker(IWorkItemData data, IConnection connection)
        {
            _data = data;
            _connection = connection;
        }

        public void CreateJSON()
        {
            _jsonDocument = new JsonPatchDocument();
            // With no data or no fields, the document stays empty rather than null.
            if (_data != null && _data.Fields != null)
            {
                foreach (KeyValuePair<string, string> field in _data.Fields)
                {
                    AddFieldToJSON(field);
                }
            }
        }

        private void AddFieldToJSON(KeyValuePair<string, string> field)
        {
            _jsonDocument.Add(
                new JsonPatchOperation()
                {
                    Operation = Operation.Add,
                    Path = field.Key,
                    Value = field.Value
                }
            );
        }

        public int SendWorkItem()
        {
            VssConnection connection = _connection.GetConnection();
            // Without a connection or a non-blank project, nothing is sent and 0 is returned.
            if (connection != null && !String.IsNullOrWhiteSpace(_connection.Project))
            {
                WorkItemTrackingHttpClient workitemClient = connection.GetClient<WorkItemTrackingHttpClient>();
                try
                {
                    // .Result blocks the calling thread until the request finishes. A failure
                    // arrives wrapped in an AggregateException, and the catch below shows the
                    // message of its first inner exception.
                    WorkItem workitem = workitemClient.CreateWorkItemAsync(JSONDocument, _connection.Project, _data.Type).Result;
                    MessageBox.Show("Henvendelse har blitt sent og er registrert som work item " + workitem.Id, "Azure Devops", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Id is nullable, so a missing id gives 0, the same value returned on failure.
                    return workitem.Id ?? 0;
                }
                catch (AggregateException aex)
                {
                    MessageBox.Show(aex.InnerException.Message, "Feil ved sending av henvendelse til Azure Devops", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return 0;
        }
    }
}
