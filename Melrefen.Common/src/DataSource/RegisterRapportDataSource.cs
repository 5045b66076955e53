/*
 * Exposes a register navigator as an IRegisterDataSource. Column, sort, group and sort-field
 * queries return the navigator's own objects, and ToDataTable goes through ConvertToDataTable.
 * Rows is a lazy iterator: each enumeration takes a read lock, walks the navigator from First
 * through Next yielding Current at each position, and frees the locks when it stops.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// DataSource for registerrapporter
    /// </summary>
    public class RegisterRapportDataSource : IRegisterDataSource
    {
        /// <summary>
        /// Rows repositions this cursor with First and Next on every enumeration.
        /// </summary>
        private IRegisterNavigator m_Navigator;

        public RegisterRapportDataSource(IRegisterNavigator navigator)
        {
            m_Navigator = navigator;
        }

        public IEnumerable<IBrowseDataSourceItem> Rows
        {
            get
            {
                // Nothing runs until enumeration starts. If the read lock is not granted, the
                // sequence is empty and FreeLocks is not called.
                if (m_Navigator.ReadLock())
                {
                    try
                    {
                        // An empty navigator yields nothing but still frees the lock in the
                        // finally block.
                        if (m_Navigator.First())
                        {
                            do
                            {
                                // The lock stays held while the consumer handles each yielded row,
                                // so slow per-row work keeps it held for that long.
                                yield return m_Navigator.Current;
                            } while (m_Navigator.Next());
                        }
                    }
                    finally
                    {
                        // Runs when enumeration ends, is disposed early or throws, so the lock is
                        // always released.
                        m_Navigator.FreeLocks();
                    }
                }
            }
        }

        public IEnumerable<BrowseDataSourceColumn> Columns
        {
            get
            {
                return m_Navigator.Columns;
            }
        }

        public IEnumerable<BrowseDataSourceColumn> SortColumns
        {
            get
            {
                return m_Navigator.SortColumns;
            }
        }

        public IEnumerable<BrowseDataSourceColumn> GroupColumns
        {
            get
            {
                return m_Navigator.GroupColumns;
            }
        }


        public BrowseGroupOptionCollection GroupOptions
        {
            get
            {
                return m_Navigator.GroupOptions;
            }
        }


        public BindingList<int> SortFields
        {
            get
            {
                return m_Navigator.SortFields;
            }
        }

        public DataTable ToDataTable()
        {
            return this.ConvertToDataTable();
        }
    }
}
