// Stand-in for the DevExpress.XtraGrid.Views.Grid namespace.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public bool ColumnAutoWidth { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>The columns, options and events of the grid that shows it.</summary>
    public class GridView : BaseView
    {
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event RowCellStyleEventHandler RowCellStyle;
        public event MouseEventHandler MouseDown;

        internal void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e)
        {
            CustomUnboundColumnData?.Invoke(this, e);
        }

        internal void RaiseRowCellStyle(RowCellStyleEventArgs e)
        {
            RowCellStyle?.Invoke(this, e);
        }

        internal void RaiseMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        public void MakeColumnVisible(GridColumn column)
        {
            GridControl?.ShowColumn(column);
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            return GridControl != null ? GridControl.HitInfo(point) : new GridHitInfo();
        }
    }
}
