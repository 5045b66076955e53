// Stand-in for the DevExpress.Charts.Native namespace.
namespace DevExpress.Charts.Native
{
    public interface ISeries
    {
        System.Collections.IList ActualPoints { get; }
    }
}
