// Stand-in for the Microsoft.TeamFoundation.WorkItemTracking.WebApi.Models namespace.
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.WorkItemTracking.WebApi.Models
{
    /// <summary>
    /// Unlike the library's WorkItem, this one has no revision, relations or URL; only Id and
    /// Fields are filled.
    /// </summary>
    public class WorkItem
    {
        public int? Id { get; set; }
        public IDictionary<string, object> Fields { get; set; }
    }
}
