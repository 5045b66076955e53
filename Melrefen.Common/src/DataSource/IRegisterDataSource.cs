using System.Collections.Generic;
using System.Data;

namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// Column layout plus rows, given either as items or as a DataTable.
    /// </summary>
    public interface IRegisterDataSource : IRegisterColumnDescriptor
    {
        IEnumerable<IBrowseDataSourceItem> Rows { get; }
        DataTable ToDataTable();
    }
}
