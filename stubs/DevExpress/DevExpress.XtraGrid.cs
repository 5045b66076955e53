// Stand-in for the DevExpress.XtraGrid namespace.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    /// <summary>A virtual-mode grid over the bound list, with the main view's visible columns; unbound columns
    /// ask the view's CustomUnboundColumnData, bound ones read the row's FieldName property.</summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.GridControl = this; }
        }

        private GridView View
        {
            get { return mainView as GridView; }
        }

        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshDataSource(); }
        }

        public void ForceInitialize()
        {
        }

        public void RefreshDataSource()
        {
            GridView view = View;
            IList list = dataSource as IList;
            if (view == null) return;
            if (view.OptionsBehavior.AutoPopulateColumns && view.Columns.Count == 0 && list != null)
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(list))
                    view.Columns.Add(new GridColumn { FieldName = p.Name, VisibleIndex = view.Columns.Count });
            List<GridColumn> shown = view.Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            if (!Columns.Cast<DataGridViewColumn>().Select(c => c.Tag).SequenceEqual(shown))
            {
                Rows.Clear();
                Columns.Clear();
                foreach (GridColumn column in shown)
                    Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.Caption ?? column.FieldName, Tag = column, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            RowHeadersVisible = view.OptionsView.ShowIndicator;
            ReadOnly = view.OptionsBehavior.ReadOnly || !view.OptionsBehavior.Editable;
            AllowUserToOrderColumns = view.OptionsCustomization.AllowColumnMoving;
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            CellBorderStyle = view.OptionsView.ShowHorizontalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.Single;
            RowCount = Columns.Count > 0 && list != null ? list.Count : 0;
            Invalidate();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            GridColumn column = Columns[e.ColumnIndex].Tag as GridColumn;
            IList list = dataSource as IList;
            if (column == null || list == null || e.RowIndex >= list.Count) return;
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                CustomColumnDataEventArgs args = new CustomColumnDataEventArgs(column, e.RowIndex, null, true);
                View.RaiseCustomUnboundColumnData(args);
                e.Value = args.Value;
            }
            else
            {
                object row = list[e.RowIndex];
                e.Value = TypeDescriptor.GetProperties(row)[column.FieldName]?.GetValue(row);
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            GridColumn column = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex].Tag as GridColumn : null;
            if (column == null || e.RowIndex < 0) return;
            RowCellStyleEventArgs args = new RowCellStyleEventArgs(e.RowIndex, column);
            View.RaiseRowCellStyle(args);
            if (!args.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = args.Appearance.BackColor;
            if (!View.OptionsSelection.EnableAppearanceFocusedCell && !View.OptionsSelection.EnableAppearanceFocusedRow)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor.IsEmpty ? DefaultCellStyle.BackColor : e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor.IsEmpty ? DefaultCellStyle.ForeColor : e.CellStyle.ForeColor;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            View?.RaiseMouseDown(e);
        }

        internal GridHitInfo HitInfo(System.Drawing.Point point)
        {
            HitTestInfo hit = HitTest(point.X, point.Y);
            return new GridHitInfo
            {
                InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader,
                InRow = hit.Type == DataGridViewHitTestType.Cell,
                RowHandle = hit.RowIndex,
                Column = hit.ColumnIndex >= 0 ? Columns[hit.ColumnIndex].Tag as GridColumn : null
            };
        }

        internal void ShowColumn(GridColumn column)
        {
            DataGridViewColumn shown = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            if (shown != null && RowCount > 0) FirstDisplayedScrollingColumnIndex = shown.Index;
        }
    }
}
