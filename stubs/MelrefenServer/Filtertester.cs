// Stand-in for the Melrefen server: the filter test of a read, SelviVio's FilterTester over a Verdikilde,
// with like as a substring match (FilterTester's own like matches a prefix ending in '*', or the whole text).
using System;
using SelviVio;

namespace MelrefenServer
{
    public class Filtertester : IFilterTester
    {
        private readonly FilterTester _tester = new FilterTester();

        public FilterResult Test(IValueSource target, OperatorFilter filter)
        {
            var kilde = new Verdikilde(target);
            if (filter.Operator != FilterOperator.like)
                return _tester.Test(kilde, filter);

            object verdi = kilde.GetValue(filter.Felt);
            if (verdi == null)
                return _tester.missingPropertyResult;
            if (verdi is string)
                return ((string)verdi).IndexOf((filter.Verdi.AsString ?? "").Trim('*', '%'), StringComparison.OrdinalIgnoreCase) >= 0
                    ? FilterResult.passed : FilterResult.rejected;
            FilterCompareResult sammenlikning = _tester.Compare(verdi, filter.Verdi);
            if (sammenlikning == FilterCompareResult.uncomparable)
                return FilterResult.unknown;
            return sammenlikning == FilterCompareResult.equal ? FilterResult.passed : FilterResult.rejected;
        }
    }
}
