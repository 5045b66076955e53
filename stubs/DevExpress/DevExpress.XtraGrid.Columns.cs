// Stand-in for the DevExpress.XtraGrid.Columns namespace.
using System.Collections.ObjectModel;
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        internal GridColumnCollection Collection { get; set; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public int VisibleIndex { get; set; } = -1;

        public int AbsoluteIndex
        {
            get { return Collection != null ? Collection.IndexOf(this) : -1; }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        protected override void InsertItem(int index, GridColumn item)
        {
            item.Collection = this;
            base.InsertItem(index, item);
        }
    }
}
