using System.Collections.Generic;
using System.ComponentModel;

namespace Melrefen.Common.DataSource
{
    public interface IRegisterColumnDescriptor : IColumnDescriptor
    {
        IEnumerable<BrowseDataSourceColumn> SortColumns { get; }
        IEnumerable<BrowseDataSourceColumn> GroupColumns { get; }
        BrowseGroupOptionCollection GroupOptions { get; }
        /// <summary>
        /// BindingList raises ListChanged, so changes to SortFields can be observed by bound
        /// controls.
        /// </summary>
        BindingList<int> SortFields { get; }
    }
}
