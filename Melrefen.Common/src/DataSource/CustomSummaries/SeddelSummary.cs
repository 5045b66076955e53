/*
 * Totals an amount column and an amount-including-VAT column over the rows passed to Add and
 * returns them as a single tab-separated text line. Column positions are found by id in the column
 * descriptor on each Add, rows missing either column are ignored, and Reset zeroes both totals
 * before a new pass.
 */
using System.Linq;
using System.Text;

namespace Melrefen.Common.DataSource.CustomSummaries {
    public class SeddelSummary : ICustomSummary {
        private long m_amountFeltId;
        private long m_amountIncVATFeltId;
        private IColumnDescriptor m_ColumnDescriptor;
        private decimal m_total;
        private decimal m_totalIncVAT;

        public SeddelSummary(long amountFeltId, long amountIncVATFeltId, IColumnDescriptor columnDescriptor) {
            m_amountFeltId = amountFeltId;
            m_amountIncVATFeltId = amountIncVATFeltId;
            m_ColumnDescriptor = columnDescriptor;
        }

        public virtual void Reset() {
            m_total = 0;
            m_totalIncVAT = 0;
        }
        public virtual void Add(IBrowseDataSourceItem item) {
            int amountIndex = -1;
            int amountIncVATIndex = -1;
            int index = 0;
            foreach (BrowseDataSourceColumn col in m_ColumnDescriptor.Columns) {
                if (col.ColumnId == m_amountFeltId) {
                    amountIndex = index;
                }
                if (col.ColumnId == m_amountIncVATFeltId) {
                    amountIncVATIndex = index;
                }
                index++;
            }

            if (amountIndex >= 0 && amountIncVATIndex >= 0) {
                // Both cells must hold boxed decimals for the casts to succeed.
                decimal val = (decimal)item.ColumnValues[amountIndex];
                m_total += val;
                val = (decimal)item.ColumnValues[amountIncVATIndex];
                m_totalIncVAT += val;
            }
        }

        /// <summary>
        /// Return value should be of the same type as the cell value that has the custom summary
        /// </summary>
        /// <returns></returns>
        public virtual object Result() {
            // The output order is the total including VAT, then VAT, then the total excluding VAT,
            // each printed with the decimal's default ToString and followed by a line break.
            StringBuilder result = new StringBuilder();
            result.Append("Sum kalkulert inkl.mva: ");
            result.Append(m_totalIncVAT);
            result.Append("\tSum mva: ");
            // The VAT figure comes from no column; it is the difference of the two totals, so 125
            // including and 100 excluding gives 25.
            result.Append((m_totalIncVAT - m_total));
            result.Append("\tSum eks.mva: ");
            result.Append(m_total);
            result.AppendLine();

            return result.ToString();
        }
    }
}
