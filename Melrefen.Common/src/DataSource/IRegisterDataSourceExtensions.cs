/*
 * Flattens any IRegisterDataSource into a DataTable. Each source column becomes a table column
 * named by its ColumnId and typed by its DataType, and a last column holds the row item itself.
 */
using System.Linq;
using System.Data;

namespace Melrefen.Common.DataSource
{
    public static class IRegisterDataSourceExtensions
    { 
        public static DataTable ConvertToDataTable(this IRegisterDataSource dataSource)
        {
            var dataTable = new DataTable();
            dataTable.Columns.AddRange(dataSource.Columns.Select(c => new System.Data.DataColumn(c.ColumnId.ToString(), c.DataType)).ToArray());
            dataTable.Columns.Add("_DataSourceItem", typeof(BrowseDataSourceItem));
            foreach (var rowItem in dataSource.Rows)
            {
                // Each row's values must match the columns in count and order. The item is
                // appended last, into the extra column.
                dataTable.Rows.Add(rowItem.ColumnValues.ToArray().Concat(new object[] { rowItem }).ToArray());
            }

            return dataTable;
        }
    }
}
