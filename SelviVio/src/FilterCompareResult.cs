/*
 * Result of a comparison, with a separate case for values that cannot be compared.
 */
namespace SelviVio
{
    public enum FilterCompareResult
    {
        equal,
        less,
        greater,
        uncomparable
    }
}
