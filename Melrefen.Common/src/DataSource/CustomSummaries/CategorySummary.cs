/*
 * Sums a decimal column per category over the rows passed to Add and renders the totals as text
 * lines. Each Add finds the category, optional description and value columns by id in the column
 * descriptor, builds a text key and adds the row's value to that key's running total. Reset
 * empties all totals before a new pass.
 */
using System.Collections.Generic;
using System.Text;

namespace Melrefen.Common.DataSource.CustomSummaries {

    public class CategorySummary : ICustomSummary {
        private long m_CategoryFeltId;
        private long m_DescriptionFeltId;
        private long m_ValueFeltId;
        private Dictionary<string, decimal> m_Categories = new Dictionary<string, decimal>();
        private IColumnDescriptor m_ColumnDescriptor;

        public CategorySummary(long categoryFeltId, long descriptionFeltId, long valueFeltId, IColumnDescriptor columnDescriptor) {
            m_CategoryFeltId = categoryFeltId;
            m_DescriptionFeltId = descriptionFeltId;
            m_ValueFeltId = valueFeltId;
            m_ColumnDescriptor = columnDescriptor;
        }
        public CategorySummary(long categoryFeltId, long valueFeltId, IColumnDescriptor columnDescriptor) {
            m_CategoryFeltId = categoryFeltId;
            // With -1, descriptionIndex stays -1 unless some column has ColumnId -1, so keys are
            // the category text alone.
            m_DescriptionFeltId = -1;
            m_ValueFeltId = valueFeltId;
            m_ColumnDescriptor = columnDescriptor;
        }

        public virtual void Reset() {
            m_Categories.Clear();
        }
        public virtual void Add(IBrowseDataSourceItem item) {
            int categorieIndex = -1;
            int descriptionIndex = -1;
            int valueIndex = -1;
            int index = 0;
            // If two columns share an id, the later position wins because every match overwrites
            // the index.
            foreach (BrowseDataSourceColumn col in m_ColumnDescriptor.Columns) {
                if (col.ColumnId == m_CategoryFeltId) {
                    categorieIndex = index;
                }
                if (col.ColumnId == m_DescriptionFeltId) {
                    descriptionIndex = index;
                }
                if (col.ColumnId == m_ValueFeltId) {
                    valueIndex = index;
                }
                index++;
            }

            if (categorieIndex >= 0 && valueIndex >= 0) {
                // Category "A" with description "B" gives the key "A B"; without a description
                // column the key is just "A".
                string category = (string)item.ColumnValues[categorieIndex] + (descriptionIndex < 0 ? "" : (" " + (string)item.ColumnValues[descriptionIndex]));
                if (!m_Categories.ContainsKey(category)) {
                    m_Categories.Add(category, 0);
                }
                // The unboxing cast only succeeds when the cell holds a boxed decimal.
                decimal value = (decimal)item.ColumnValues[valueIndex];
                m_Categories[category] += value;
            }
        }

        /// <summary>
        /// Return value should be of the same type as the cell value that has the custom summary
        /// </summary>
        /// <returns></returns>
        public virtual object Result() {
            // One line per key in the dictionary's enumeration order; with no rows the result is
            // an empty string.
            StringBuilder result = new StringBuilder();
            foreach (KeyValuePair<string, decimal> kvp in m_Categories) {
                result.AppendFormat("Sum Timekategori {0}", kvp.Key);
                result.AppendFormat("\tAntall: {0}", kvp.Value);
                result.AppendLine();
            }
            return result.ToString();
        }
    }

}
