/*
 * Looks up a fixed number by the text of one column in the last row added and formats it with a
 * format string. Add only records the current key, Reset clears it, and Result maps the key
 * through the supplied dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrefen.Common.DataSource.CustomSummaries {

    public class StaticValueSummary : ICustomSummary {
        private Dictionary<string, double> m_FixedValues;
        private string m_FormatString;
        private IColumnDescriptor m_CollumnDescriptor;
        private int m_FeltId;
        /// <summary>
        /// Holds the text of a cell value used as a dictionary key, not a numeric position.
        /// </summary>
        private string m_CurrentIndex;

        public StaticValueSummary(Dictionary<string, double> fixedValues, string formatString, int feltId, IColumnDescriptor columnDescriptor) {
            m_FixedValues = fixedValues;
            m_FormatString = formatString;
            m_FeltId = feltId;
            m_CollumnDescriptor = columnDescriptor;
        }

        #region ICustomSummary Members

        public void Add(IBrowseDataSourceItem item) {
            // Expects a column whose ColumnId equals m_FeltId; the cell's ToString becomes the
            // key, and each Add replaces the previous one.
            var collIndex = m_CollumnDescriptor.Columns.Select((column, index) => new { column, index })
                .Where(ci => ci.column.ColumnId == m_FeltId)
                .FirstOrDefault();
            m_CurrentIndex = item.ColumnValues[collIndex.index].ToString();
        }

        public void Reset() {
            m_CurrentIndex = string.Empty;
        }

        public object Result() {
            if (!string.IsNullOrEmpty(m_FormatString)) {
                double val = 0;
                if (!string.IsNullOrEmpty(m_CurrentIndex)) {
                    // A non-empty key must exist in m_FixedValues; an empty key formats 0 instead.
                    val = m_FixedValues[m_CurrentIndex];
                }
                return string.Format(m_FormatString, val);
            }
            return null;
        }
        #endregion
    }
}
