/*
 * Shows semicolon-separated text lines as a read-only grid in which the user picks one column by
 * clicking it. The Content setter stores the lines and builds one unbound string column per field,
 * and the grid asks CustomUnboundColumnData for each cell, which splits the row's line and returns
 * the field at that column's index. SelectedColumnIndex is shared by the click handler, SetRange
 * and the row style handler, which highlights the selected column. Clicks report the choice
 * through RangeChanged as a 1-based StartPos, and SetRange takes the same 1-based position back.
 * The view options and event handlers are set up only in OnLoad.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static System.Linq.Enumerable;

namespace Melrefen.CustomForms.UserControls
{
    public partial class ColumnSelector : UserControl, IImportFileVisualizer
    {
        /// <summary>
        /// Zero-based index of the highlighted column, with -1 meaning none; -1 never matches a
        /// column's AbsoluteIndex, so nothing is highlighted.
        /// </summary>
        public int SelectedColumnIndex { get; set; } = -1;

        public event EventHandler<TextRangeControl.RangeChangedEventArgs> RangeChanged;

        private BindingList<string> m_Content = new BindingList<string>();

        public ColumnSelector() : base()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Makes the grid finish setting up its main view before the options below are applied
            // and the data source is bound.
            gridControl1.ForceInitialize();

            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowSort = false;
            // Keeps the grid from making columns out of the bound string list, so the only columns
            // are the ones the Content setter builds.
            gridView1.OptionsBehavior.AutoPopulateColumns = false;
            gridView1.OptionsBehavior.ReadOnly = true;
            gridView1.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gridView1.OptionsView.ColumnAutoWidth = false;

            gridControl1.DataSource = m_Content;

            gridView1.CustomUnboundColumnData += GridView1_CustomUnboundColumnData;
            gridView1.RowCellStyle += GridView1_RowCellStyle;
            gridView1.MouseDown += GridView1_MouseDown;

        }

        /// <summary>
        /// A click on a column header or a cell selects that column; clicks that hit no column do
        /// nothing.
        /// </summary>
        private void GridView1_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo gridHitInfo = (sender as DevExpress.XtraGrid.Views.Grid.GridView).CalcHitInfo(e.Location);
            if ((gridHitInfo.InColumn || gridHitInfo.InRow) && gridHitInfo.Column != null)
            {
                SelectedColumnIndex = gridHitInfo.Column.AbsoluteIndex;
                // Redraws the rows so RowCellStyle moves the highlight to the new column.
                gridControl1.RefreshDataSource();
                // StartPos is one higher than the index, so clicking the first column reports 1,
                // which SetRange turns back into index 0.
                RangeChanged?.Invoke(this, new TextRangeControl.RangeChangedEventArgs() { StartPos = SelectedColumnIndex + 1 });
            }
        }

        private void GridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.Column.AbsoluteIndex == SelectedColumnIndex)
            {
                e.Appearance.BackColor = System.Drawing.Color.AliceBlue;
            }
        }

        /// <summary>
        /// Each cell is worked out from the row's line: for "a;b;c" the column with index 1 gets
        /// "b".
        /// </summary>
        private void GridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                string[] data = m_Content[e.ListSourceRowIndex].Split(';');
                // A line with fewer fields than the grid has columns leaves e.Value unset for the
                // extra cells.
                if (data.Length > e.Column.AbsoluteIndex)
                {
                    e.Value = data[e.Column.AbsoluteIndex];
                }
            }
        }

        public void SetRange(int fraPos, int tilPos)
        {
            // fraPos is 1-based, so fraPos 3 selects the column with index 2; values outside the
            // column range are still stored and refreshed, but no column is scrolled into view.
            SelectedColumnIndex = fraPos - 1;
            gridControl1.RefreshDataSource();
            if (SelectedColumnIndex >= 0 && SelectedColumnIndex < gridView1.Columns.Count)
            {
                gridView1.MakeColumnVisible(gridView1.Columns[SelectedColumnIndex]);
            }
        }

        public List<string> Content
        {
            set
            {
                // Lines are copied into the existing bound list, so the grid keeps the same data
                // source object.
                m_Content.Clear();
                foreach (var item in value)
                {
                    m_Content.Add(item);
                }

                gridView1.Columns.Clear();

                int columnCount;
                // Column count is the largest number of fields on any line: the lines "a;b" and
                // "a;b;c;" give 2 and 4, so 4 columns are made, and an empty list gives 0 columns.
                columnCount = m_Content.Select(s => s.Count(c => c == ';') + 1).DefaultIfEmpty(0).Max();
                for (int i = 0; i < columnCount; i++)
                {
                    // Each field name is unique ("Kolonne 1", "Kolonne 2", ...), and being
                    // unbound, its values come from GridView1_CustomUnboundColumnData;
                    // VisibleIndex follows the order in which columns are added.
                    var col = new GridColumn()
                    {
                        FieldName = $"Kolonne {i + 1}",
                        UnboundType = DevExpress.Data.UnboundColumnType.String,
                        VisibleIndex = gridView1.Columns.Count
                    };
                    gridView1.Columns.Add(col);

                }

                gridControl1.RefreshDataSource();


            }
        }
    }
}
