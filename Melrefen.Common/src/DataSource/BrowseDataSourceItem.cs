/*
 * Holds one data row. ColumnValues is kept in the order of the source's columns, as
 * ConvertToDataTable expects, alongside visibility flags, appearance, text items, a
 * summary-exclusion flag and a free Tag.
 */
using System.Collections;
using System.Collections.Generic;

namespace Melrefen.Common.DataSource
{
    public class BrowseDataSourceItem : IBrowseDataSourceItem
    {
        public ArrayList ColumnValues { get; set; } = new ArrayList();

        public List<bool> Visible { get; set; } = new List<bool>();

        public bool ItemVisible { get; set; } = true;

        public ReportAppearance Appearance { get; set; }

        public ICollection<IDataSourceTextItem> Texts { get; } = new List<IDataSourceTextItem>();

        public bool ExcludeFromSummaries { get; set; }

        public object Tag { get; set; }
    }
}
