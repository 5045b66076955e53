using System.Collections;
using System.Collections.Generic;

namespace Melrefen.Common.DataSource
{
    public interface IBrowseDataSourceItem
    {
        /// <summary>
        /// ArrayList holds boxed values, so value-type entries must be unboxed to their exact type.
        /// </summary>
        ArrayList ColumnValues { get; }
        List<bool> Visible { get; }
        bool ItemVisible { get; }
        ReportAppearance Appearance { get; }
        ICollection<IDataSourceTextItem> Texts { get; }
        bool ExcludeFromSummaries { get; }
        object Tag { get; }
    }
}
