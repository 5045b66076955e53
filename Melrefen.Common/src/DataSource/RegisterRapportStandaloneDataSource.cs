/*
 * An in-memory IRegisterDataSource. Columns and the sort and group settings come from a column
 * descriptor, while the rows are whatever AddRow has appended; ToDataTable goes through
 * ConvertToDataTable.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// DataSource for registerrapporter
    /// </summary>
    public class RegisterRapportStandaloneDataSource : IRegisterDataSource
    {
        private IRegisterColumnDescriptor m_ColumnDescriptor;
        /// <summary>
        /// Rows hands out this list itself. Rows added later show up on the next enumeration, and
        /// adding a row during an enumeration makes List throw InvalidOperationException.
        /// </summary>
        private List<BrowseDataSourceItem> m_Rows = new List<BrowseDataSourceItem>();

        public RegisterRapportStandaloneDataSource(IRegisterColumnDescriptor columnDescriptor)
        {
            m_ColumnDescriptor = columnDescriptor;
        }

        public IEnumerable<BrowseDataSourceColumn> Columns
        {
            get
            {
                return m_ColumnDescriptor.Columns;
            }

        }

        public IEnumerable<IBrowseDataSourceItem> Rows
        {
            get
            {
                return m_Rows;
            }
        }

        public IEnumerable<BrowseDataSourceColumn> SortColumns
        {
            get
            {
                return m_ColumnDescriptor.SortColumns;
            }
        }

        public IEnumerable<BrowseDataSourceColumn> GroupColumns
        {
            get
            {
                return m_ColumnDescriptor.GroupColumns;
            }
        }

        public BrowseGroupOptionCollection GroupOptions
        {
            get
            {
                return m_ColumnDescriptor.GroupOptions;
            }
        }

        public BindingList<int> SortFields
        {
            get
            {
                return m_ColumnDescriptor.SortFields;
            }
        }

        public DataTable ToDataTable()
        {
            return this.ConvertToDataTable();
        }

        /// <summary>
        /// There is no null or duplicate check. A null row fails in ConvertToDataTable when its
        /// ColumnValues are read.
        /// </summary>
        public void AddRow(BrowseDataSourceItem row)
        {
            m_Rows.Add(row);
        }
    }
}
