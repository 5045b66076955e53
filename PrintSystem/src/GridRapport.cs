/*
 * Builds a bordered table for a DevExpress sub-report. Callers register columns with AddColumn and
 * can put a header row in the group header band with AddColumnHeader; they then add rows and fill
 * them cell by cell into one XRTable in the detail band. Most AddCell overloads pick the column
 * from the current row's cell count, so cells must be added left to right, and no AddCell adds
 * anything until an AddRow call has set the current row. Border and appearance settings apply only
 * to cells created after they are set. BeginPrint and EndPrint bracket the table's initialization,
 * and at print time table_BeforePrint widens the header and body tables to the width that
 * AddColumnHeader recorded.
 */
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace PrintSystem
{
    public class GridRapport : MelrefenDetailReport
    {
        /// <summary>
        /// Column definitions in the order they were added. A cell's position within a row indexes
        /// this list, so this order decides which column each positional AddCell call fills.
        /// </summary>
        private List<GridColumn> columns = new List<GridColumn>();

        private XRTable table = new XRTable();
        /// <summary>
        /// Row that AddCell appends to. It is null until the first AddRow call, and while it is
        /// null every AddCell overload returns null and adds nothing.
        /// </summary>
        private XRTableRow currentRow = null;

        /// <summary>
        /// Border sides for header and body cells. When Right is included, the first cell of a row
        /// also gets Left, so neighbouring cells share one vertical line and the row is closed on
        /// both ends.
        /// </summary>
        private DevExpress.XtraPrinting.BorderSide hdrCellBorder;
        private DevExpress.XtraPrinting.BorderSide cellBorder;
        /// <summary>
        /// A null font or Color.Empty means the setting is not set, and cells keep inherited or
        /// column-specific values.
        /// </summary>
        public Font cellFont = null;
        public Color cellForeColor;
        public Color cellBackColor;
        public Font hdrFont = null;
        public Color hdrForeColor;
        public Color hdrBackColor;

        private int stdRowHeight = 25;

        public GridRapport(XtraReport parentReport, string name) : base(parentReport, name)
        {
            table.BeforePrint += table_BeforePrint;
            var detailBand = Bands[BandKind.Detail] as DetailBand;
            // The body table is attached only if the base report provides a detail band; otherwise
            // it stays detached.
            if (detailBand != null)
                detailBand.Controls.Add(table);
            hdrCellBorder = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            cellBorder = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
        }

        /// <summary>
        /// Sum of the column widths, set by AddColumnHeader and applied in table_BeforePrint so the
        /// header and body tables line up.
        /// </summary>
        private float m_TableWidth;

        /// <summary>
        /// Shared by the body table and each header table. It resizes the sender rather than the
        /// field, so it fits whichever table is printing, but only when the owning report is a
        /// MelrefenRapport.
        /// </summary>
        private void table_BeforePrint(object sender, PrintEventArgs e)
        {
            if (Report is MelrefenRapport && sender is XRTable)
            {
                var table = sender as XRTable;
                if (table != null)
                    table.WidthF = m_TableWidth;
            }

        }

        public override void BeginPrint()
        {
            // BeginInit suspends layout while rows and cells are added; EndPrint must follow so
            // that EndInit runs.
            table.BeginInit();
        }

        public void BeginPrint(bool KeepTogether)
        {
            BeginPrint();
            // KeepTogether asks the report engine not to split the table across pages.
            table.KeepTogether = KeepTogether;
        }

        public override void EndPrint()
        {
            // The table is sized before EndInit so the size covers every row added since
            // BeginPrint; the base EndPrint runs last.
            table.AdjustSize();
            table.EndInit();
            base.EndPrint();
        }

        public void AdjustSize()
        {
            table.AdjustSize();
        }

        /// <summary>
        /// Changes this report's outer border only when Right is absent from the inner border: no
        /// Top gives None, and Top gives All. For example, Bottom alone gives None, Top|Bottom
        /// gives All, and any value that includes Right leaves the border unchanged.
        /// </summary>
        public void FixOuterBorders(DevExpress.XtraPrinting.BorderSide innerBorder)
        {
            if (!innerBorder.HasFlag(DevExpress.XtraPrinting.BorderSide.Right))
                if (!innerBorder.HasFlag(DevExpress.XtraPrinting.BorderSide.Top))
                    this.Borders = DevExpress.XtraPrinting.BorderSide.None;
                else
                    this.Borders = DevExpress.XtraPrinting.BorderSide.All;
        }

        public void SetBorders(DevExpress.XtraPrinting.BorderSide border)
        {
            FixOuterBorders(border);
            // Affects only cells created after this call; existing cells keep their borders.
            cellBorder = border;
        }

        public void SetHdrBorders(DevExpress.XtraPrinting.BorderSide border)
        {
            FixOuterBorders(border);
            hdrCellBorder = border;
        }        

        /// <summary>
        /// When header is true, the settings are used by AddColumnHeader; when false, by AddCell.
        /// Passing a null font clears the font override.
        /// </summary>
        public void SetAppearance(bool header, Font font, Color foreColor, Color backColor)
        {
            if (header)
            {
                hdrFont = font;
                hdrForeColor = foreColor;
                hdrBackColor = backColor;
            }
            else
            {
                cellFont = font;
                cellForeColor = foreColor;
                cellBackColor = backColor;
            }
        }

        /// <summary>
        /// Same as the other overload but leaves the stored font unchanged.
        /// </summary>
        public void SetAppearance(bool header, Color foreColor, Color backColor)
        {
            if (header)
            {
                hdrForeColor = foreColor;
                hdrBackColor = backColor;
            }
            else
            {
                cellForeColor = foreColor;
                cellBackColor = backColor;
            }
        }

        public void SetStdRowHeight(int rowHeight)
        {
            stdRowHeight = rowHeight;
        }

        public GridColumn AddColumn(GridColumnType columnType, string caption, float wdt, int decimals = 0)
        {
            // The column's index in the list is the slot that the positional AddCell overloads
            // fill.
            var gridColumn = new GridColumn(columnType, caption, wdt, decimals);
            columns.Add(gridColumn);
            return gridColumn;
        }


        public XRTableRow AddColumnHeader()
        {
            // The header is built only if the base report has a group header band; otherwise the
            // method returns null and m_TableWidth is left unchanged.
            var groupBand = Bands[BandKind.GroupHeader] as GroupHeaderBand;

            if (groupBand != null)
            {
                float width = 0;
                var headerRow = new XRTableRow();

                var hdrGrid = new XRTable();
                // The header table sits 40 units below the top of the band, and the band height is
                // later set to end at its bottom edge.
                hdrGrid.LocationF = new DevExpress.Utils.PointFloat(0, 40);
                hdrGrid.BeforePrint += table_BeforePrint;
                hdrGrid.BeginInit();

                foreach (var column in columns)
                {
                    XRTableCell cell = new XRTableCell();

                    cell.Borders = hdrCellBorder;
                    if (hdrCellBorder.HasFlag(DevExpress.XtraPrinting.BorderSide.Right) && headerRow.Cells.Count == 0)
                        cell.Borders |= DevExpress.XtraPrinting.BorderSide.Left;

                    cell.Text = column.Caption;
                    cell.TextAlignment = column.AlignMent;
                    cell.WidthF = column.Width;
                    // Padding of 10 left and 10 right at 254 dpi; one dot at 254 dpi is 0.1 mm, so
                    // this is 1 mm on each side.
                    cell.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254);
                    headerRow.Cells.Add(cell);

                    if (hdrFont != null)
                        cell.Font = hdrFont;
                    if (!hdrForeColor.IsEmpty)
                        cell.ForeColor = hdrForeColor;
                    if (!hdrBackColor.IsEmpty)
                        cell.BackColor = hdrBackColor;

                    width += column.Width;
                }

                hdrGrid.Rows.Add(headerRow);
                hdrGrid.EndInit();
                groupBand.Controls.Add(hdrGrid);

                groupBand.HeightF = hdrGrid.TopF + hdrGrid.HeightF;
                // The band ends directly under the header row, and WithFirstDetail keeps the
                // header on the same page as the first detail row.
                groupBand.GroupUnion = GroupUnion.WithFirstDetail;
                // Example: column widths 300, 500 and 200 give 1000.
                this.m_TableWidth = width;
                return headerRow;
            };
            return null;
        }

        /// <summary>
        /// Appends to the end of the current row whatever col is. Unlike the positional overloads,
        /// it can add more cells than there are columns.
        /// </summary>
        public XRTableCell AddCell(GridColumn col, string text)
        {
            if (currentRow != null)
            {
                var cell = new XRTableCell();
                cell.Text = text;
                cell.TextAlignment = col.AlignMent;
                cell.WidthF = col.Width;
                cell.Borders = this.cellBorder;
                cell.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254);
                if (this.cellBorder.HasFlag(DevExpress.XtraPrinting.BorderSide.Right) && currentRow.Cells.Count == 0)
                    cell.Borders |= DevExpress.XtraPrinting.BorderSide.Left;
                currentRow.Cells.Add(cell);

                // Font order: the grid's cell font first, then the column font, but the column
                // font applies only when the row sets no font of its own.
                if (cellFont != null)
                    cell.Font = cellFont;
                else if (currentRow.Font == null && col.columnFont != null)
                    cell.Font = col.columnFont;

                // The column fore color is used only while the cell's effective color still equals
                // this report's color, meaning no row color overrides it. Otherwise the grid cell
                // color applies if set. For example, a row added with Red, in a report whose color
                // is Black, skips the column color.
                if (cell.GetEffectiveForeColor() == this.ForeColor && !col.columnForeColor.IsEmpty)
                    cell.ForeColor = col.columnForeColor;
                else if (!cellForeColor.IsEmpty)
                    cell.ForeColor = cellForeColor;

                // The column back color takes precedence over the grid back color; the row's color
                // is not checked here.
                if (!col.columnBackColor.IsEmpty)
                    cell.BackColor = col.columnBackColor;
                else if (!cellBackColor.IsEmpty)
                    cell.BackColor = cellBackColor;

                return cell;
            }
            return null;
        }

        /// <summary>
        /// The column is the next unfilled slot. Example: with 3 columns and 2 cells already in the
        /// row, the text goes to columns[2]; a further call returns null.
        /// </summary>
        public XRTableCell AddCell(string text)
        {
            if (currentRow != null)
            {
                var count = currentRow.Cells.Count;
                if (count >= 0 && count < columns.Count)
                {
                    var column = columns[count];
                    if (column != null)
                    {
                        return AddCell(column, text);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Formats the value by column type. A value of a type the case doesn't handle, such as
        /// null, a long in a Numeric column, or an int in a Percent column, returns null and adds
        /// no cell. The next call therefore still targets the same column.
        /// </summary>
        public XRTableCell AddCell(object val)
        {
            if (currentRow != null)
            {
                var count = currentRow.Cells.Count;
                if (count >= 0 && count < columns.Count)
                {
                    var column = columns[count];
                    if (column != null)
                    {
                        switch (column.ColumnType)
                        {
                            case GridColumnType.String:
                                if (val is string)
                                    return AddCell(column, (val as string));
                                break;
                            case GridColumnType.Date:
                                if (val is System.DateTime)
                                    return AddCell(column, ((System.DateTime)val).ToShortDateString());
                                break;
                            case GridColumnType.Numeric:
                                if (val is decimal)
                                    return AddCell(column, ((decimal)val).ToString(column.strFormat));
                                else if (val is double)
                                    return AddCell(column, ((double)val).ToString(column.strFormat));
                                else if (val is int)
                                    return AddCell(column, ((int)val).ToString(column.strFormat));
                                break;
                            case GridColumnType.Percent:
                                // The .NET "P" format multiplies by 100, so the value is divided
                                // first. For example, 12.5 with "P1" becomes 0.125 and prints as
                                // 12.5 %. A format without P prints the value as it is.
                                bool isPercent = column.strFormat.Contains("P");
                                if (val is decimal)
                                {
                                    decimal dtemp = (decimal)val;
                                    if (isPercent)
                                        dtemp = dtemp / new decimal(100);
                                    return AddCell(column, dtemp.ToString(column.strFormat));
                                }
                                else if (val is double)
                                {
                                    double dtemp = (double)val;
                                    if (isPercent)
                                        dtemp = dtemp / 100.0;
                                    return AddCell(column, dtemp.ToString(column.strFormat));
                                }
                                break;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates one cell per column at once. Extra texts are ignored and missing ones become
        /// empty. Because the row is then full, the positional AddCell overloads return null for
        /// this row. Only borders, alignment and width are applied to these cells.
        /// </summary>
        public XRTableRow AddRow(List<string> celleTekster)
        {
            var row = new XRTableRow();

            var i = 0;

            foreach (var column in columns)
            {
                XRTableCell cell = new XRTableCell();
                cell.Borders = this.cellBorder;
                cell.Text = i < celleTekster.Count ? celleTekster[i] : string.Empty;
                cell.TextAlignment = column.AlignMent;
                cell.WidthF = column.Width;
                row.Cells.Add(cell);
                i++;
            }

            table.Rows.Add(row);
            currentRow = row;

            return row;
        }

        /// <summary>
        /// Sets the row-level font and colors that the cells inherit. A null font keeps the
        /// inherited font, which also lets AddCell use the column font.
        /// </summary>
        public XRTableRow AddRow(Font font, Color foreColor, Color backColor)
        {
            var row = new XRTableRow();
            row.Weight = 1.0;

            if (font != null)
                row.Font = font;
            row.ForeColor = foreColor;
            row.BackColor = backColor;

            table.Rows.Add(row);
            currentRow = row;

            return row;
        }

        public XRTableRow AddRow()
        {
            // Creates an empty row with no appearance of its own and makes it the current row for
            // AddCell.
            var row = new XRTableRow();
            row.Weight = 1.0;
            table.Rows.Add(row);
            currentRow = row;
            return row;
        }
    }
}
