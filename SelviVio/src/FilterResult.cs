/*
 * Result type of IFilterTester.Test, with unknown beside passed and rejected.
 */
namespace SelviVio
{
    public enum FilterResult
    {
        passed,
        rejected,
        unknown
    }
}
