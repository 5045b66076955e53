// Stand-in for the Microsoft.VisualStudio.Services.WebApi.Patch namespace.
namespace Microsoft.VisualStudio.Services.WebApi.Patch
{
    public enum Operation
    {
        Add
    }
}
