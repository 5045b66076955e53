/*
 * Decides OperatorFilter leaves against a target object. Test reads the field value from the
 * IValueSource, asks Compare how that value orders against the filter value, and maps the ordering
 * through the operator to passed or rejected. Compare chooses a branch by the runtime type of the
 * target value and converts the FilterValue to match. It returns uncomparable when that conversion
 * fails or the type has no branch. A missing field yields the result set at construction, and an
 * uncomparable pair yields unknown.
 */
using System;

namespace SelviVio
{
    public class FilterTester : IFilterTester
    {
        /// <summary>
        /// Set once in the constructor and unknown by default. ReadCommand.TestFilter forwards its
        /// own missingPropertyResult argument here.
        /// </summary>
        public FilterResult missingPropertyResult { get; private set; }

        public FilterTester(FilterResult missingPropertyResult = FilterResult.unknown)
        {
            this.missingPropertyResult = missingPropertyResult;
        }

        public FilterResult Test(IValueSource targetObject, OperatorFilter filter)
        {
            // Objektet må inneholde feltet vi søker på for å bevege oss videre i testen.
            object objectValue = targetObject.GetValue(filter.Felt);
            // A field that is absent and a field whose value is null both arrive as null and are
            // treated the same.
            if (objectValue == null)
                return this.missingPropertyResult;

            // Sammenlikn til objekt-verdi og val-verdi..
            FilterCompareResult test = Compare(objectValue, filter.Verdi);

            // Uncomparable gives unknown for every operator, including ne.
            if (test == FilterCompareResult.uncomparable)
                return FilterResult.unknown; // Vet ikke

            // The like operator passes when the prefix comparison reports equal.
            switch (filter.Operator)
            {
                // like and eq pass on the same condition. A trailing '*' in the filter text is
                // handled inside Compare, so it applies to eq as well.
                case SelviVio.FilterOperator.like:
                    if (test == FilterCompareResult.equal)
                        return FilterResult.passed;
                    break;
                case SelviVio.FilterOperator.eq:
                    if (test == FilterCompareResult.equal)
                        return FilterResult.passed;
                    break;
                // Passes when the comparison is less or greater.
                case SelviVio.FilterOperator.ne:
                    if (test != FilterCompareResult.equal)
                        return FilterResult.passed;
                    break;
                case SelviVio.FilterOperator.lt:
                    if (test == FilterCompareResult.less)
                        return FilterResult.passed;
                    break;
                case SelviVio.FilterOperator.le:
                    if (test == FilterCompareResult.less || test == FilterCompareResult.equal)
                        return FilterResult.passed;
                    break;
                case SelviVio.FilterOperator.gt:
                    if (test == FilterCompareResult.greater)
                        return FilterResult.passed;
                    break;
                case SelviVio.FilterOperator.ge:
                    if (test == FilterCompareResult.greater || test == FilterCompareResult.equal)
                        return FilterResult.passed;
                    break;
            }
            // Reached whenever the operator's condition was not met.
            return FilterResult.rejected;
        }

        public FilterCompareResult Compare(object targetValue, FilterValue filterValue)
        {
            // Only these three signed widths take this branch. Byte, unsigned, float and double
            // values reach the final uncomparable return. For example, a target of 5 against a
            // filter value of "7" converts to 7 through ToLong and gives less.
            if (targetValue is Int16 || targetValue is Int32 || targetValue is Int64)
            {
                long objectValue = Convert.ToInt64(targetValue);
                long? filterValue2 = filterValue.ToLong();
                if (filterValue2 == null)
                    return FilterCompareResult.uncomparable;

                if (objectValue == filterValue2.Value)
                    return FilterCompareResult.equal;

                if (objectValue > filterValue2.Value)
                    return FilterCompareResult.greater;

                return FilterCompareResult.less;
            }

            // A filter value that Convert cannot turn into a decimal makes the pair uncomparable.
            if (targetValue is Decimal)
            {
                decimal objectValue = (Decimal)targetValue;
                decimal? filterValue2 = filterValue.ToDecimal();
                if (filterValue2 == null)
                    return SelviVio.FilterCompareResult.uncomparable;

                if (objectValue < filterValue2.Value)
                    return SelviVio.FilterCompareResult.less;

                if (objectValue == filterValue2.Value)
                    return SelviVio.FilterCompareResult.equal;

                return SelviVio.FilterCompareResult.greater;
            }

            // The comparison ignores case and uses the current culture's rules.
            if (targetValue is String)
            {
                string objectValue = (String)targetValue;
                string filterValue2 = filterValue.AsString;
                if (filterValue2 == null)
                    return SelviVio.FilterCompareResult.uncomparable;

                int compareResult = 0;
                // Hvis filterverdien slutter med '*', skal man vise bare første del av
                // objectverdien som skal ha samme lengde som filterverdien utenom '*'.
                // F eks, filterverdien A* likestiller med alle verdier som begynner på A
                if (filterValue2.EndsWith("*"))
                {
                    // Compares only the first Length-1 characters of each string. With "A*",
                    // "apple" and "Axe" give equal, "b" gives greater, and "" gives less. A filter
                    // of just "*" compares zero characters, so every string is equal to it.
                    compareResult = String.Compare(objectValue, 0, filterValue2, 0, filterValue2.Length - 1, true);
                }
                else
                {
                    compareResult = String.Compare(objectValue, filterValue2, true);
                }
                if (compareResult < 0)
                    return SelviVio.FilterCompareResult.less;
                if (compareResult == 0)
                    return SelviVio.FilterCompareResult.equal;
                return SelviVio.FilterCompareResult.greater;
            }

            // Orders false before true: a false target against a true filter value gives less.
            if (targetValue is Boolean)
            {
                bool objectValue = (Boolean)targetValue;
                bool? filterValue2 = filterValue.ToBool();
                if (filterValue2 == null)
                    return SelviVio.FilterCompareResult.uncomparable;

                if (objectValue == filterValue2.Value)
                    return SelviVio.FilterCompareResult.equal;

                if (objectValue == false && filterValue2.Value == true)
                    return SelviVio.FilterCompareResult.less;

                return SelviVio.FilterCompareResult.greater;
            }

            if (targetValue is DateTime)
            {
                DateTime objectValue = (DateTime)targetValue;
                DateTime? filterValue2 = filterValue.ToDateTime();
                if (filterValue2 == null)
                    return SelviVio.FilterCompareResult.uncomparable;

                // Compares the full value including time of day, so a target with a time part is
                // greater than a midnight filter value on the same date.
                if (objectValue < filterValue2.Value)
                    return SelviVio.FilterCompareResult.less;

                if (objectValue == filterValue2.Value)
                    return SelviVio.FilterCompareResult.equal;

                return SelviVio.FilterCompareResult.greater;
            }

            // Enum.CompareTo throws ArgumentException unless the filter value is the same enum
            // type. An int or string filter value therefore ends as uncomparable, and the filter
            // value must hold the enum itself to match.
            if (targetValue is System.Enum)
            {
                System.Enum objectValue = (System.Enum)targetValue;
                try
                {
                    int compareResult = objectValue.CompareTo(filterValue.Value);
                    if (compareResult < 0)
                        return SelviVio.FilterCompareResult.less;
                    if (compareResult > 0)
                        return SelviVio.FilterCompareResult.greater;
                    return SelviVio.FilterCompareResult.equal;
                }
                catch (ArgumentException) { }
                catch (InvalidOperationException) { }
                return SelviVio.FilterCompareResult.uncomparable;
            }

            // Any other runtime type cannot be compared, which Test turns into unknown.
            return SelviVio.FilterCompareResult.uncomparable;
        }
    }



}
