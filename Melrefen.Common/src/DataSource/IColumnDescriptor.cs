using System.Collections.Generic;

namespace Melrefen.Common.DataSource
{
    public interface IColumnDescriptor
    {
        /// <summary>
        /// Shared base of the register and spes descriptors, which both extend it.
        /// </summary>
        IEnumerable<BrowseDataSourceColumn> Columns { get; }
    }
}
