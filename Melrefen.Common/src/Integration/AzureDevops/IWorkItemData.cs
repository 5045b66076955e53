using System.Collections.Generic;

namespace Melrefen.Common.Integration.AzureDevops
{
    /// <summary>
    /// Each key is the JSON patch path of a field, for example "/fields/System.Title".
    /// </summary>
    public interface IWorkItemData
    {
        IEnumerable<KeyValuePair<string, string>> Fields { get; }
        string Type { get; }
    }
}
