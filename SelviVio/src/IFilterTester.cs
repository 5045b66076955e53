/*
 * Tests one OperatorFilter against an IValueSource and answers with a FilterResult.
 */
namespace SelviVio
{
    public interface IFilterTester
    {
        FilterResult Test(IValueSource target, OperatorFilter filter);
    }
}
