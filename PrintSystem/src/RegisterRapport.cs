/*
 * Builds a tabular DevExpress report section from an IRegisterDataSource: the source is flattened
 * to a DataTable that every binding reads by column id, while the source's column list drives the
 * layout. Nothing is laid out in the constructor. The first DataSourceDemanded event builds the
 * detail row, the rich-text subreport, the group and total bands and then the column header row,
 * and later demands return at once. The detail, header and summary rows share ColumnPadding and
 * barCodeColumns, so their cells line up, with one extra 320-wide cell per barcode column. Per-row
 * behaviour such as appearance, hidden cells and summary accumulation comes from the
 * IBrowseDataSourceItem stored in each data row's _DataSourceItem column.
 */
#region

using Melrefen.Common.DataSource;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

#endregion

namespace PrintSystem
{
    /// <summary>
    /// Report section whose layout comes from the register source's columns and group options; its
    /// detail band holds one table whose single row prints once per data row.
    /// </summary>
    public class RegisterRapport : MelrefenDetailReport, IRegisterRapport
    {
        /// <summary>
        /// Left and right padding of 10 with none above or below, so every column cell is the
        /// column's width plus 20; detail, header, summary and barcode cells all add it the same
        /// way so the tables line up.
        /// </summary>
        private PaddingInfo ColumnPadding { get; set; } = new PaddingInfo(10, 10, 0, 0);
        /// <summary>
        /// The detail table; its single row is built in InitColumnsFromDataSource, and its height
        /// drives the detail band height.
        /// </summary>
        protected XRTable table;
        /// <summary>
        /// Holds the table built by the latest call to InitSummaryColumnsFromDataSource;
        /// AdjustSummaryTableHeight resizes the one it holds.
        /// </summary>
        protected XRTable summaryTable;
        private float m_BarCodeWidth;
        /// <summary>
        /// Columns whose BarCode is not None, in column order. InitColumnsFromDataSource fills it
        /// before InitGrouping runs, so the summary rows built there add one cell per barcode
        /// column; InitTableHeaderFromDataSource later clears it and refills it from the same
        /// columns.
        /// </summary>
        private readonly List<BrowseDataSourceColumn> barCodeColumns = new List<BrowseDataSourceColumn>();
        private int linjenr;
        private XRTableCell expandableCell;
        /// <summary>
        /// When false, InitGrouping adds no grand-total bands; it must be set before the first
        /// DataSourceDemanded event, because the layout is built only once.
        /// </summary>
        public Boolean showTotals { get; set; } = true;
        /// <summary>
        /// Drawing width of each barcode control; its cell adds ColumnPadding, giving 300 + 10 + 10
        /// = 320.
        /// </summary>
        const int BARCODEWIDTH = 300;

        /// <summary>
        /// Band that repeats the column captions on every page; being non-null also marks the
        /// layout as built, which the DataSourceDemanded handler checks.
        /// </summary>
        private GroupHeaderBand m_ColumnHeaders;
        /// <summary>
        /// Control of the group header created just before, so the next group processed can become
        /// its bookmark parent.
        /// </summary>
        private XRControl prevGroupControl;
        /// <summary>
        /// Column and group metadata that drive the layout; the row values themselves are read
        /// through DataSource.
        /// </summary>
        public readonly IRegisterDataSource RegisterDataSource; 
        private XRSubreport m_RichTextSection;

        /// <summary>
        /// Takes the data now but defers the layout to the first DataSourceDemanded event, so
        /// HeaderAppearance, TotalsAppearance, showTotals and ColumnHeaderPosition can still be set
        /// after construction and before printing.
        /// </summary>
        public RegisterRapport(XtraReport parentReport, string name, IRegisterDataSource dataSource)
            : base(parentReport, name)
        {

            table = new XRTable();
            if (m_DetailBand != null)
            {
                m_DetailBand.Controls.Add(table);
                m_DetailBand.BeforePrint += (s, e) =>
                    {                        
                        // Each time the band prints, it takes the table's current height, so the
                        // band matches a row whose cells grew.
                        m_DetailBand.HeightF = table.HeightF;                        
                    };
            }
            
            // Starting height of 2; the BeforePrint handler above replaces it with the table's
            // height at print time.
            m_DetailBand.HeightF = 2;
            
            
            table.LocationF = new PointF(0, 0);
            // Starts at the full printable width, before any cells exist.
            table.WidthF = PrintableWidth();
            // Every binding below names a DataTable column by the register column's ColumnId as
            // text, so the table built here must have one column per ColumnId, plus the
            // _DataSourceItem column read by GetCurrentDataSourceItem.
            base.DataSource = dataSource.ToDataTable();
            RegisterDataSource = dataSource;
           
            DataSourceDemanded += (s, e) =>
                {
                    // Data is demanded again for each document created; the report is built once.
                    if (m_ColumnHeaders != null) { return; }

                    // The order of these calls matters: InitColumnsFromDataSource fills
                    // barCodeColumns, which the summary rows built in InitGrouping read, and
                    // InitGrouping creates m_ColumnHeaders, which InitTableHeaderFromDataSource
                    // fills.
                    XRTableRow detailRow = InitColumnsFromDataSource();
                    detailRow.BeforePrint += (ds,de) =>
                        {
                            IBrowseDataSourceItem currentRow = GetCurrentDataSourceItem();
                            // Each data row gets its item's own appearance, falling back to
                            // ListAppearance when there is no item or the item has none.
                            detailRow.SetAppearance(currentRow?.Appearance ?? ListAppearance);
                        };

                    InitRichTextSection();
                    InitGrouping();
                    // 0 means no extra spacer cell is added to the header; the barcode header
                    // cells still come from barCodeColumns.
                    XRTableRow headerRow = InitTableHeaderFromDataSource(0);
                    headerRow.CanGrow = false;
                    headerRow.SetAppearance(HeaderAppearance);

                };



        }

        /// <summary>
        /// Adds a subreport below the detail table that prints the current item's Texts as a nested
        /// TextItemReport, and is skipped for rows without texts.
        /// </summary>
        private void InitRichTextSection()
        {
            m_RichTextSection = new XRSubreport();
            m_DetailBand.Controls.Add(m_RichTextSection);
            m_RichTextSection.CanShrink = true;
            m_RichTextSection.BeforePrint += (s, e) =>
                {
                    IBrowseDataSourceItem currentRow = GetCurrentDataSourceItem();
                    // A null row, null Texts and an empty list all count as zero, so the subreport
                    // is cancelled in each of these cases.
                    if ((currentRow?.Texts?.Count ?? 0) == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (currentRow != null)
                    {

                        // Placed 1 unit below the table's bottom edge, which can move from row to
                        // row as cells grow.
                        m_RichTextSection.TopF = table.BottomF + 1;
                        if (currentRow.Appearance != null) { m_RichTextSection.SetAppearance(currentRow.Appearance); }

                        // A new report is made per row and is passed the table width, so the texts
                        // span the same width as the columns.
                        m_RichTextSection.ReportSource = new TextItemReport(currentRow.Texts, currentRow.Appearance, table.WidthF);
                    }


                };
        }


        /// <summary>
        /// Builds the single detail row: one cell per register column in column order, then one
        /// barcode cell per barcode column at the right end. Cell i is created with index i, which
        /// its visibility checks use to read the item's Visible flags.
        /// </summary>
        private XRTableRow InitColumnsFromDataSource()
        {
            table.BeginInit();


            XRTableRow row = new XRTableRow();

            table.Rows.Add(row);
           

            int index = 0;
            barCodeColumns.Clear();
            foreach (BrowseDataSourceColumn column in RegisterDataSource.Columns)
            {
                if (column.BarCode != BarCodeType.None) { barCodeColumns.Add(column); }

                InitCellFromDataSource(row, null, null, column, BorderSide.None, index);
                index++;
            }

            foreach (var barcodecol in barCodeColumns)
            {

                var barcodecell = new XRTableCell();
                row.Cells.Add(barcodecell);
                barcodecell.Borders = BorderSide.None;
                barcodecell.Padding = new PaddingInfo(10, 5, 10, 5);
                // 320 wide and 70 high with the default padding (300 + 10 + 10, and 70 + 0 + 0),
                // matching the header and summary cells added for barcode columns.
                barcodecell.WidthF = BARCODEWIDTH + this.ColumnPadding.Left + this.ColumnPadding.Right;
                barcodecell.HeightF = 70 + this.ColumnPadding.Top + this.ColumnPadding.Bottom;
                barcodecell.CanGrow = true;
                barcodecell.CanShrink = true;
                XRBarCode barcode = new XRBarCode();
                barcodecell.Controls.Add(barcode);
                // Only Ean13 gets the EAN-13 generator; every other non-None barcode type prints
                // as Code 39 without a check digit.
                if (barcodecol.BarCode == BarCodeType.Ean13)
                    barcode.Symbology = new EAN13Generator();
                else
                {
                    barcode.Symbology = new Code39Generator() { CalcCheckSum = false, WideNarrowRatio = 2.5f };
                }
                // The barcode shows the same column value as the text cell for this column, bound
                // by ColumnId.
                barcode.DataBindings.Add("Text", DataSource, barcodecol.ColumnId.ToString());
                barcode.AutoModule = true;
                barcode.KeepTogether = true;
                barcode.HeightF = 70;
                barcode.WidthF = BARCODEWIDTH;
                barcode.ShowText = false;
                barcode.Borders = BorderSide.None;
                barcode.Padding = new PaddingInfo(10, 0, 10, 5);
            }


            table.AdjustSize();
            table.EndInit();

            return row;
        }
        /// <summary>
        /// Adds one cell for browseCol to row, picks its control by FieldType (checkbox, rich text
        /// or formatted text) and returns it. index must be given, because the visibility handlers
        /// and the column lookup read index.Value.
        /// </summary>
        protected XRTableCell InitCellFromDataSource(XRTableRow row, TreeListNode node, TreeListColumn col,
                                                   BrowseDataSourceColumn browseCol,
                                                   BorderSide borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom,
                                                   int? index = null)
        {
            bool isColVisible = true;
            
            var width = browseCol.Width;
            if (isColVisible)
            {
                XRTableCell cell = new XRTableCell();
                row.Cells.Add(cell);

                cell.Borders = borders;
                cell.Padding = this.ColumnPadding;
                if (browseCol.FieldType == FieldType.CheckBox)
                {
                    var checkbox = new XRCheckBox();
                    cell.Controls.Add(checkbox);
                    checkbox.LeftF = 0;
                    checkbox.BeforePrint += (s, e) =>
                        {
                            // Hides the checkbox when the current item marks this column
                            // invisible; with no current item the comparison is not false, so the
                            // box prints.
                            if (GetCurrentDataSourceItem()?.Visible[index.Value] == false)
                            { e.Cancel = true; }

                        };
                    checkbox.DataBindings.Add("CheckState", DataSource,
                                              browseCol.ColumnId.ToString());
                }
                else if (browseCol.FieldType == FieldType.Rtf)
                {

                    var rich = new XRRichText();
                    cell.Controls.Add(rich);
                    rich.LeftF = 0;
                    rich.BeforePrint += (s, e) =>
                        {
                            if (GetCurrentDataSourceItem()?.Visible[index.Value] == false)
                            { e.Cancel = true; }
                        };
                    // Binds the Rtf property rather than Text, so the column value is shown as
                    // rich text.
                    rich.DataBindings.Add("Rtf", DataSource,
                                          browseCol.ColumnId.ToString());


                }

                else
                {
                    // andre kolonner
                    cell.Multiline = true;
                    cell.WordWrap = browseCol.WordWrap;
                    expandableCell = null;

                    // Looks the column up by position; with the index InitColumnsFromDataSource
                    // passes, this is browseCol itself.
                    var column = RegisterDataSource.Columns.ElementAt(index.Value);
                    // A mask such as N2 gives the format {0:N2}; an empty or null mask falls back
                    // to the field type's default format for DecimalCount decimals.
                    string masked = "{0:" + column.PictureMask + "}";
                    if (String.IsNullOrEmpty(column.PictureMask))
                        masked = column.FieldType.GetDefaultFormatString(column.DecimalCount);

                    cell.TextAlignment = column.Alignment;

                    cell.DataBindings.Add("Text", DataSource,
                                        browseCol.ColumnId.ToString(),
                                        masked);
                }


                // A column 120 wide gives a 140-wide cell with the 10 + 10 padding.
                cell.WidthF = width + ColumnPadding.Left + ColumnPadding.Right;

                cell.CanGrow = true;
                cell.CanShrink = true;
                // Runs after the binding has set the text, so it can blank hidden values: a column
                // marked invisible for this item prints a single space if the item itself is
                // visible, and nothing otherwise.
                cell.BeforePrint += (s, e) =>
                    {


                        var item = GetCurrentDataSourceItem();
                        if (item != null && item.Visible[index.Value] == false)
                        {

                            if (item != null && item.ItemVisible == true)
                            {
                                cell.Text = " ";
                            }
                            else
                            {
                                cell.Text = string.Empty;
                            }
                        }

                        // The cell for column id 5036 replaces its bound value with linjenr after
                        // incrementing it, so the first printed row shows 1, the next 2, and so
                        // on.
                        if (browseCol.ColumnId == 5036) { linjenr++; cell.Text = linjenr.ToString(); }

                    };
                return cell;
            }
            else
            {
                if (expandableCell != null)
                {
                    expandableCell.WidthF += width;
                    if (expandableCell.Controls.Count > 0 &&
                        expandableCell.Controls[0] is XRRichText)
                    {
                        expandableCell.Controls[0].WidthF = expandableCell.WidthF;
                    }

                    return null;
                }

                XRTableCell newCell = new XRTableCell();
                row.Cells.Add(newCell);
                newCell.Borders = borders;
                newCell.WidthF = width + ColumnPadding.Left + ColumnPadding.Right;
                return newCell;
            }
        }


        #region Appearance

        /// <summary>
        /// HeaderAppearance styles the column header row and, through the default below, group
        /// headers; TotalsAppearance styles the grand-total row; ListAppearance styles detail rows
        /// without their own appearance and default group footers.
        /// </summary>
        public ReportAppearance HeaderAppearance { get; set; }
        public ReportAppearance TotalsAppearance { get; set; }
        public ReportAppearance ListAppearance { get; set; }

        /// <summary>
        /// Built fresh on each read from HeaderAppearance's font and colours with no border;
        /// HeaderAppearance must be set whenever a group option has no HeaderAppearance.
        /// </summary>
        private ReportAppearance _DefaultGroupHeaderAppearance => new ReportAppearance(HeaderAppearance.Font,
                                                                                        HeaderAppearance.
                                                                                            ForegroundColor,
                                                                                        HeaderAppearance.
                                                                                            BackgroundColor,
                                                                                        ReportBorder.None);

        /// <summary>
        /// Bold copy of ListAppearance's font with its colours and borders, used for group footers
        /// that have no FooterAppearance.
        /// </summary>
        private ReportAppearance _DefaultGroupFooterAppearance => new ReportAppearance(
            new Font(ListAppearance.Font, FontStyle.Bold),
            ListAppearance.ForegroundColor,
            ListAppearance.BackgroundColor,
            ListAppearance.Borders);

        #endregion

        #region InitHeaderAndFooter

        /// <summary>
        /// Fills m_ColumnHeaders with a new table whose cells mirror the detail row: one caption
        /// cell per column at the same width, then a spacer of barCodeWdt + 2 if barCodeWdt is
        /// positive, then one empty 320-wide cell per barcode column.
        /// </summary>
        private XRTableRow InitTableHeaderFromDataSource(float barCodeWdt)
        {
            // Keeps the column headers on the same page as the first detail row that follows them.
            m_ColumnHeaders.GroupUnion = GroupUnion.WithFirstDetail;
            if (m_ColumnHeaders != null)
            {
                float width = 0;

                // This local table shadows the table field; the detail table is not touched here.
                XRTable table = new XRTable();
                m_ColumnHeaders.Controls.Add(table);
                table.BeginInit();
                XRTableRow row = new XRTableRow();
                table.Rows.Add(row);

                // Cleared and rebuilt from the same columns, so the list ends with the same
                // contents it got in InitColumnsFromDataSource.
                barCodeColumns.Clear();

                // generer header for row
                foreach (BrowseDataSourceColumn column in RegisterDataSource.Columns)
                {
                    if (column.BarCode != BarCodeType.None) { barCodeColumns.Add(column); }
                    XRTableCell cell = new XRTableCell();
                    row.Cells.Add(cell);
                    cell.Text = column.Caption;
                    cell.TextAlignment = column.Alignment;
                    // Same width rule as the detail cells, so each caption sits over its values.
                    cell.WidthF = column.Width + ColumnPadding.Left + ColumnPadding.Right;
                    cell.CanGrow = false;
                    width += cell.Width;
                    cell.Padding = ColumnPadding;
                }



                if (barCodeWdt > 0)
                {
                    // legger til en ekstra, for strekkoder
                    XRTableCell emptyCell = new XRTableCell();
                    row.Cells.Add(emptyCell);
                    emptyCell.Text = "";
                    m_BarCodeWidth = barCodeWdt;
                    emptyCell.WidthF = m_BarCodeWidth + 2;
                    width += emptyCell.Width;
                }

                foreach (var barcodecol in barCodeColumns)
                {
                    // legger til en ekstra, for strekkoder
                    XRTableCell emptyCell = new XRTableCell();
                    row.Cells.Add(emptyCell);
                    emptyCell.Text = "";
                    emptyCell.TextAlignment = TextAlignment.MiddleLeft;
                    emptyCell.WidthF = BARCODEWIDTH + this.ColumnPadding.Left + this.ColumnPadding.Right;
                    emptyCell.CanGrow = false;
                }
                table.AdjustSize();
                table.EndInit();

                // The band height fits the table exactly.
                m_ColumnHeaders.HeightF = table.TopF + table.HeightF;


                return row;
            }

            return null;
        }

        #endregion

        #region Summary


        /// <summary>
        /// Adds a summary table to columnBand and returns its row. A column gets its own cell when
        /// it is the first, shows a total, or follows one that does; any other column widens the
        /// previous cell. For columns A, B, C, D, E where only C shows a total, the cells are A+B,
        /// C and D+E.
        /// </summary>
        private XRTableRow InitSummaryColumnsFromDataSource(GroupBand columnBand)
        {
            // Throws when the band is null.
            if (columnBand == null) { throw new ArgumentNullException(); }
            summaryTable = new XRTable();
            columnBand.Controls.Add(summaryTable);
            summaryTable.BeginInit();
            XRTableRow summaryRow = new XRTableRow();
            summaryTable.Controls.Add(summaryRow);

            int index = 0;
            BrowseDataSourceColumn prevCol = null;
            XRTableCell lastCell = null;
            foreach (BrowseDataSourceColumn column in RegisterDataSource.Columns)
            {
                if (prevCol == null || prevCol.ShowTotal || column.ShowTotal)
                {
                    lastCell = AddSummaryColumnTableCell(summaryRow, index, column);
                }
                else
                {
                    // lastCell is set here, because the first column always creates a cell.
                    lastCell.WidthF += column.Width + ColumnPadding.Left + ColumnPadding.Right;
                }
                index++;
                prevCol = column;
            }


            // One 320-wide cell per barcode column, with the index running on past the register
            // columns.
            foreach (BrowseDataSourceColumn column in barCodeColumns)
            {
                if (column != null)
                {
                    lastCell = AddSummaryColumnTableCell(summaryRow, index, column);
                    lastCell.WidthF = BARCODEWIDTH + ColumnPadding.Left + ColumnPadding.Right;
                }
                index++;
                prevCol = column;
            }





            summaryTable.AdjustSize();
            summaryTable.EndInit();
            return summaryRow;
        }

        /// <summary>
        /// Adds one summary cell for column at columnIndex. A column without ShowTotal gets an
        /// empty cell of the same width; a total column gets a per-group custom summary, driven
        /// either by the column's CustomSummary or by a decimal sum kept in a closure.
        /// </summary>
        private XRTableCell AddSummaryColumnTableCell(XRTableRow row, int columnIndex, BrowseDataSourceColumn column)
        {
            XRTableCell cell = new XRTableCell();
            row.Controls.Add(cell);
            cell.WidthF = column.Width + ColumnPadding.Left + ColumnPadding.Right;
            cell.TextAlignment = column.Alignment;
            cell.Padding = this.ColumnPadding;
            if (column.ShowTotal)
            {
                // Running per group, so the summary starts again for each group of the band the
                // cell lies in.
                cell.Summary.Running = SummaryRunning.Group;
                string format = "{0:" + column.PictureMask + "}";
                if (String.IsNullOrEmpty(column.PictureMask))
                    format = column.FieldType.GetDefaultFormatString(column.DecimalCount);
                cell.Summary.FormatString = format;

                if (column.CustomSummary != null)
                {
                    var summary = column.CustomSummary;

                    // Before printing, the row is made tall enough for the custom result text.
                    cell.BeforePrint += (s, e) =>
                        {
                            AdjustSummaryTableHeight(row, cell, summary);
                        };
                    cell.Summary.Func = SummaryFunc.Custom;
                    // Reset, each row and the final result are all passed to the column's
                    // ICustomSummary, which receives the whole current item rather than one value.
                    cell.SummaryReset += (s, e) =>
                        {
                            summary.Reset();
                        };
                    cell.SummaryRowChanged += (s, e) =>
                        {
                            IBrowseDataSourceItem item = GetCurrentDataSourceItem();

                            summary.Add(item);

                        };
                    cell.SummaryGetResult += (s, e) =>
                        {
                            e.Result = summary.Result();
                            e.Handled = true;
                        };

                    // The binding gives the summary a column to run over; the printed text comes
                    // from SummaryGetResult.
                    cell.DataBindings.Add("Text", DataSource,
                                          column.ColumnId.ToString());
                }

                else
                {
                    // Each cell has its own running total, captured by the three handlers below;
                    // reset sets it back to 0 for each new group.
                    decimal summaryValue = 0.0M;
                    cell.Summary.Func = SummaryFunc.Custom;
                    cell.SummaryReset += (s, e) =>
                        {
                            summaryValue = 0.0M;
                        };

                    int currentColumnIndex = columnIndex;

                    cell.SummaryRowChanged += (s, e) =>
                        {
                            IBrowseDataSourceItem item = GetCurrentDataSourceItem();

                            // A row counts only when there is an item, it is not excluded from
                            // summaries and this column is visible for it; a null item is treated
                            // as excluded.
                            if (!(item?.ExcludeFromSummaries ?? true) && item.Visible[currentColumnIndex])
                            {
                                var itemValue = GetCurrentColumnValue(column.ColumnId.ToString());
                                // Only boxed decimals are added, so a DBNull or a value of another
                                // numeric type is skipped; rows holding 10.5 and 4.5 give 15.0.
                                if (itemValue is decimal)
                                {
                                    summaryValue += (decimal)itemValue;
                                }
                            }
                        };
                    cell.SummaryGetResult += (s, e) =>
                        {
                            e.Result = summaryValue;
                            e.Handled = true;
                        };

                    cell.DataBindings.Add("Text", DataSource,
                                          column.ColumnId.ToString());
                }
            }
            return cell;
        }


        /// <summary>
        /// Grows the row to the measured height of a non-empty string result in the cell's font,
        /// never shrinking it. Measuring goes through the parent MelrefenRapport, so under any
        /// other parent only AdjustSize runs; a non-string result leaves the height unchanged.
        /// </summary>
        private void AdjustSummaryTableHeight(XRTableRow row, XRTableCell cell, ICustomSummary summary)
        {
            var melrefenReport = Parent as MelrefenRapport;
            if (melrefenReport != null)
            {
                string result = summary.Result() as string;
                if (result != null && !result.Equals(string.Empty))
                {
                    float newHeight = melrefenReport.CallMeasureString(result, cell.Font).Height;
                    row.HeightF = Math.Max(newHeight, row.HeightF);
                }
            }
            summaryTable.AdjustSize();



        }

        #endregion

        #region Group and Total

        /// <summary>
        /// Adds the band structure: a header and a footer per group option, then the repeating
        /// column header band, then the grand-total bands when showTotals is true. Options are
        /// taken last to first, and each option's column ids are resolved to register columns, so
        /// every id must match a column.
        /// </summary>
        internal void InitGrouping()
        {

            if (RegisterDataSource.GroupOptions.Count > 0)
            {
                // Any grouping gives the root report a bookmark, alongside the bookmarks the group
                // headers set.
                RootReport.Bookmark = "Innhold";
            }

            foreach (BrowseGroupOption groupOption in RegisterDataSource.GroupOptions.Reverse())
            {
                List<BrowseDataSourceColumn> columns = new List<BrowseDataSourceColumn>();
                foreach (int feltID in groupOption.FeltId)
                {
                    columns.Add(RegisterDataSource.Columns.Where(c => c.ColumnId == feltID).FirstOrDefault());
                }

                InitGroupHeader(groupOption, columns);
                InitGroupFooter(groupOption, columns);

            }



            // create the column headers
            InitColumnHeaders();

            if (showTotals)
            {
                InitColumnTotals();
            }
        }

        /// <summary>
        /// Adds a header band without group fields and a footer holding a summary row styled with
        /// TotalsAppearance; with no group fields, the footer's summaries cover the whole data set.
        /// </summary>
        private void InitColumnTotals()
        {
            Bands.Add(new GroupHeaderBand());
            var groupFooter = new GroupFooterBand();
            Bands.Add(groupFooter);
            groupFooter.HeightF = 2;
            groupFooter.GroupUnion = GroupFooterUnion.WithLastDetail;
            // The local name holds the returned row, not a table, so the appearance goes on the
            // row.
            var summaryTable = InitSummaryColumnsFromDataSource(groupFooter);

            summaryTable.SetAppearance(TotalsAppearance);
        }


        /// <summary>
        /// Creates m_ColumnHeaders, repeated on every page, plus an empty footer to pair with it.
        /// With ColumnHeaderPosition.WithDetails it gets level 0, the group level closest to the
        /// detail rows, so the captions print below the group headers.
        /// </summary>
        private void InitColumnHeaders()
        {
            m_ColumnHeaders = new GroupHeaderBand();
            m_ColumnHeaders.RepeatEveryPage = true;


            Bands.Add(m_ColumnHeaders);
            GroupFooterBand m_ColumnFooter = new GroupFooterBand();
            Bands.Add(m_ColumnFooter);

            if (this.ColumnHeaderPosition == global::PrintSystem.ColumnHeaderPosition.WithDetails)
            {
                m_ColumnHeaders.Level = 0;

            }

        }

        /// <summary>
        /// Builds the footer for one group option: an optional summary row whose description cell
        /// names the group values, an optional page break after each group but the last, and one
        /// label per custom summary stacked below.
        /// </summary>
        private void InitGroupFooter(BrowseGroupOption groupOption, List<BrowseDataSourceColumn> columns)
        {
            var groupFooter = new GroupFooterBand();
            Bands.Add(groupFooter);
            groupFooter.GroupUnion = GroupFooterUnion.WithLastDetail;
            groupFooter.HeightF = 2;



            if (groupOption.SummaryLocation == GroupSummaryLocation.Footer ||
                groupOption.SummaryLocation == GroupSummaryLocation.Both)
            {
                XRTableRow summaryRow = InitSummaryColumnsFromDataSource(groupFooter);
                summaryRow.SetAppearance(groupOption.FooterAppearance ?? this._DefaultGroupFooterAppearance);

                XRTableCell descriptionCell = GetDescriptionCell(summaryRow);
                if (descriptionCell != null)
                {
                    descriptionCell.TextAlignment = TextAlignment.TopLeft;
                    // The description is built when the footer prints, from the current row's
                    // group values, giving text such as Region: North, Type: A.
                    descriptionCell.BeforePrint += (s, e) =>
                        {
                            var result = CreateGroupHeaderDescription(columns);
                            descriptionCell.Text = result;
                        };
                }


            }

            if (groupOption.PageBreak == GroupPageBreakLocation.Footer)
            {
                groupFooter.PageBreak = PageBreak.AfterBandExceptLastEntry;
            }

            // custom summaries per group
            XRLabel summary = null;
            // Each custom summary gets its own label, with a per-group custom summary that is fed
            // the whole current item.
            foreach (var customSum in groupOption.CustomSummaries)
            {
                XRLabel sumLabel = new XRLabel();
                groupFooter.Controls.Add(sumLabel);
                sumLabel.Summary.Func = SummaryFunc.Custom;
                sumLabel.Summary.Running = SummaryRunning.Group;
                sumLabel.SummaryReset += (s, e) => { customSum.Value.Reset(); };
                sumLabel.SummaryRowChanged += (s, e) => { customSum.Value.Add(GetCurrentDataSourceItem()); };
                sumLabel.SummaryGetResult += (s, e) =>
                    {
                        e.Result = customSum.Value.Result();
                        e.Handled = true;
                    };

                sumLabel.WidthF = RootReport.GetPrintableWidth();
                // Binding to the first group column only gives the summary a column to run over,
                // so at least one group column is needed; the text comes from SummaryGetResult.
                sumLabel.DataBindings.Add("Text", DataSource,
                                          columns[0].ColumnId.ToString());

                // The first label starts 10 below the band's height at this point (2 + 10 = 12);
                // each later one starts at the bottom of the label before it.
                sumLabel.TopF = summary != null ? summary.BottomF : groupFooter.HeightF + 10;
                summary = sumLabel;



            }
        }

        /// <summary>
        /// Adds a group header grouped on the option's columns in their listed order, with its
        /// appearance, an optional page break before each group and, if ShowHeader is set, the
        /// header content placed 30 down.
        /// </summary>
        private void InitGroupHeader(BrowseGroupOption groupOption, List<BrowseDataSourceColumn> columns)
        {
            var header = new GroupHeaderBand();
            Bands.Add(header);
            header.HeightF = 2;
            header.GroupUnion = GroupUnion.WithFirstDetail;

            // set up group fields for grouping.
            foreach (var column in columns)
            {
                header.GroupFields.Add(new GroupField(column.ColumnId.ToString()));
            }
            header.SetAppearance(groupOption.HeaderAppearance ?? this._DefaultGroupHeaderAppearance);

            if (groupOption.PageBreak == GroupPageBreakLocation.Header)
            {
                header.PageBreak = PageBreak.BeforeBand;
            }


            if (groupOption.ShowHeader)
            {
                XRControl groupControl = CreateHeaderControls(groupOption, columns, header);
                groupControl.TopF = 30;

                // Options are processed last to first, so the control made just before belongs to
                // the next option in the list; pointing its BookmarkParent here nests the
                // bookmarks of later options under those of earlier ones.
                if (prevGroupControl != null)
                    prevGroupControl.BookmarkParent = groupControl;
                prevGroupControl = groupControl;
            }
        }


        /// <summary>
        /// Joins Caption: value for each group column with a comma and space, using the current
        /// row's values, such as Customer: 42, Region: North; the first column, found by reference,
        /// gets no separator.
        /// </summary>
        private string CreateGroupHeaderDescription(List<BrowseDataSourceColumn> columns)
        {

            StringBuilder description = new StringBuilder();
            foreach (BrowseDataSourceColumn column in columns)
            {
                if (column != columns[0]) description.Append(", ");
                description.AppendFormat("{0}: {1}", column.Caption, GetCurrentColumnValue(column.ColumnId.ToString()));
            }

            return description.ToString();
        }


        /// <summary>
        /// Returns the control that carries the group bookmark: the summary table when summaries go
        /// in the header, otherwise a full-width label. Either way, the description text is set and
        /// used as the bookmark when the band prints.
        /// </summary>
        private XRControl CreateHeaderControls(BrowseGroupOption groupOption, List<BrowseDataSourceColumn> columns, GroupHeaderBand header)
        {
            XRControl topLevelControl = null;
            if (groupOption.SummaryLocation == GroupSummaryLocation.Header ||
                groupOption.SummaryLocation == GroupSummaryLocation.Both)
            {
                XRTableRow row = InitSummaryColumnsFromDataSource(header);
                row.SetAppearance(groupOption.HeaderAppearance ?? this._DefaultGroupHeaderAppearance);

                var descriptionCell = GetDescriptionCell(row);
                // The table rather than the row is returned, so the caller's TopF offset moves the
                // whole table.
                topLevelControl = row.Table;
                if (descriptionCell != null)
                {
                    descriptionCell.TextAlignment = TextAlignment.TopLeft;
                    descriptionCell.BeforePrint += (s, e) =>
                        {
                            var result = CreateGroupHeaderDescription(columns);
                            descriptionCell.Text = result;
                            descriptionCell.Bookmark = result;
                        };
                }



            }
            else
            {
                XRLabel headerValue = new XRLabel();
                header.Controls.Add(headerValue);

                headerValue.BeforePrint += (s, e) => {

                                               var result = CreateGroupHeaderDescription(columns);
                    headerValue.Text = result;
                    headerValue.Bookmark = result;
                    
                                           };

                headerValue.WidthF = RootReport.GetPrintableWidth();
                topLevelControl = headerValue;

            }

            return topLevelControl;
        }


        private XRTableCell GetDescriptionCell(XRTableRow row)
        {
            // Picks the first column whose ShowTotal is false, and that column's position in the
            // column list is used directly as the index into the summary row's cells. If every
            // column shows a total, there is no description cell and null is returned.
            int descriptionIndex = RegisterDataSource.Columns.Select((c, index) => new { c, index })
                                             .Where(col => col.c.ShowTotal == false)
                                             .Select(col => col.index)
                                             .DefaultIfEmpty(-1)
                                             .First();
            if (descriptionIndex < 0)
                return null;

            // The position equals the cell index because every column before the first non-total
            // one shows a total and so has its own cell; for columns T, T, N, N the description
            // goes in cell 2, which spans both N columns.
            return row.Cells[descriptionIndex];
        }

        private void BindTextToGroupDescription(string formatString, BrowseDataSourceColumn column, XRLabel descriptionCell)
        {
            // create a description from the grouped columns. 
            var ss = string.Format(formatString, column.Caption, "{0}");
            descriptionCell.DataBindings.Add("Text",
                                              DataSource,
                                              column.ColumnId.ToString(),
                                              ss);


        }


        #endregion

        #region Sorting

        /// <summary>
        /// Adds a detail sort field for each sort id that matches a column, in the listed order;
        /// ids with no matching column are skipped.
        /// </summary>
        internal void InitSorting()
        {
            foreach (var sortField in RegisterDataSource.SortFields)
            {
                var column = RegisterDataSource.Columns.Where(c => c.ColumnId == sortField).FirstOrDefault();
                if (column != null)
                {
                    DetailBand detail = Bands[BandKind.Detail] as DetailBand;
                    if (detail != null)
                        detail.SortFields.Add(new GroupField(column.ColumnId.ToString()));

                }
            }
        }

        #endregion


        /// <summary>
        /// Reads the item from the current row's _DataSourceItem column; it is null when there is
        /// no current row, the row is not a DataRowView or the value is not an item. Every per-row
        /// handler above goes through this.
        /// </summary>
        protected IBrowseDataSourceItem GetCurrentDataSourceItem()
        {
            DataRowView current = GetCurrentRow() as DataRowView;
            return current?.Row["_DataSourceItem"] as IBrowseDataSourceItem;
        }

        /// <summary>
        /// Opens an init block on the detail table; EndPrint adjusts the table's size and closes
        /// the block, so the two must run as a pair.
        /// </summary>
        public override void BeginPrint()
        {
            table.BeginInit();
        }

        public override void EndPrint()
        {
            table.AdjustSize();
            table.EndInit();
        }

        #region Grid settings
        public TreeListGetCellVisibility GetCellVisibility { get; set; }
        /// <summary>
        /// Read once, when the column header band is created.
        /// </summary>
        public ColumnHeaderPosition ColumnHeaderPosition { get; set; }
        #endregion

        
    }

}
