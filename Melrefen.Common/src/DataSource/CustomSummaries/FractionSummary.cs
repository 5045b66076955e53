/*
 * Sums two decimal columns over the rows passed to Add and returns their ratio as a decimal.
 * Column positions are resolved by id on each Add, rows lacking either column are skipped, and
 * Reset zeroes both totals; the protected totals let derived summaries such as the percentage
 * variant reuse them.
 */
namespace Melrefen.Common.DataSource.CustomSummaries {
    public class FractionSummary : ICustomSummary {
        protected long m_NumeratorFieldId;
        protected long m_DenominatorFieldId;
        protected IColumnDescriptor m_ColumnDescriptor;
        protected decimal m_Denominator;
        protected decimal m_Numerator;

        public FractionSummary(long numeratorFieldId, long denominatorFieldId, IColumnDescriptor columnDescriptor) {
            m_DenominatorFieldId = denominatorFieldId;
            m_NumeratorFieldId = numeratorFieldId;
            m_ColumnDescriptor = columnDescriptor;
        }

        public virtual void Reset() {
            m_Numerator = 0;
            m_Denominator = 0;
        }
        public virtual void Add(IBrowseDataSourceItem item) {
            int numeratorIndex = -1;
            int denominatorIndex = -1;
            int index = 0;
            foreach (BrowseDataSourceColumn col in m_ColumnDescriptor.Columns) {
                if (col.ColumnId == m_NumeratorFieldId) {
                    numeratorIndex = index;
                }
                if (col.ColumnId == m_DenominatorFieldId) {
                    denominatorIndex = index;
                }
                index++;
            }

            // The two columns are summed separately, so the result is a ratio of totals, not an
            // average of per-row ratios: rows 1/4 and 2/4 give 3/8 = 0.375.
            if (numeratorIndex >= 0 && denominatorIndex >= 0) {
                m_Numerator += (decimal)item.ColumnValues[numeratorIndex];
                m_Denominator += (decimal)item.ColumnValues[denominatorIndex];
            }
        }

        /// <summary>
        /// Return value should be of the same type as the cell value that has the custom summary
        /// </summary>
        /// <returns></returns>
        public virtual object Result() {
            decimal result = 0;
            // A zero denominator total, including when no row was added, yields 0 instead of a
            // DivideByZeroException.
            if (m_Denominator != 0) {
                result = (m_Numerator / m_Denominator);
            }
            return result;
        }
    }
}
