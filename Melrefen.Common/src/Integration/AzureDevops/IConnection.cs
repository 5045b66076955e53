/*
 * Supplies an Azure DevOps VssConnection and the project to work in.
 */
using Microsoft.VisualStudio.Services.WebApi;

namespace Melrefen.Common.Integration.AzureDevops
{
    public interface IConnection
    {
        VssConnection GetConnection();
        string Project { get; }
    }
}
