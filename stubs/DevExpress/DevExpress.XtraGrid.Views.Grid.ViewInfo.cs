// Stand-in for the DevExpress.XtraGrid.Views.Grid.ViewInfo namespace.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InColumn { get; set; }
        public bool InRow { get; set; }
        public int RowHandle { get; set; } = -1;
        public GridColumn Column { get; set; }
    }
}
