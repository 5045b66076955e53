// Stand-in for the DevExpress.XtraReports.UI namespace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.Pdf.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Preview;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Imitates the XtraReports report classes. Controls inherit font, colours, borders, padding
    /// and alignment from their parents, and a report keeps its bands in a BandCollection.
    /// CreateDocument hands the report to DocumentBuilder, which sorts the data rows, walks the
    /// bands row by row, raises BeforePrint and the summary events, applies data bindings and lays
    /// each band out as a Block of bricks in report units. PageOutput places those blocks on Pages,
    /// converting to document units and starting a new page when a brick overflows or a break is
    /// forced, while BlockOutput gathers a subreport into one block that its parent places inline.
    /// ExportToPdf, ExportToXlsx and printing all read the finished Pages, and each first builds
    /// the document if it has not been built yet.
    /// </summary>
    public enum BandKind
    {
        Detail,
        GroupHeader,
        GroupFooter,
        PageHeader,
        ReportHeader,
        ReportFooter,
        TopMargin,
        BottomMargin,
        DetailReport,
        SubBand
    }

    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter
    }

    public static class ReportUnitExtensions
    {
        public static float ToDpi(this ReportUnit unit)
        {
            return unit == ReportUnit.TenthsOfAMillimeter ? 254f : 100f;
        }
    }

    public enum GroupUnion
    {
        None,
        WithFirstDetail
    }

    public enum GroupFooterUnion
    {
        None,
        WithLastDetail
    }

    public enum PageBreak
    {
        None,
        BeforeBand,
        AfterBand,
        BeforeBandExceptFirstEntry,
        AfterBandExceptLastEntry
    }

    public enum SummaryFunc
    {
        Sum,
        Custom
    }

    public enum SummaryRunning
    {
        None,
        Group,
        Report
    }

    public enum PrintOnPages
    {
        AllPages,
        NotWithReportFooter
    }

    public enum LineDirection
    {
        Horizontal,
        Vertical,
        Slant,
        BackSlant
    }

    public enum VerticalContentSplitting
    {
        Exact,
        Smart
    }

    public enum HorizontalAnchorStyles
    {
        None,
        Left,
        Right,
        Both
    }

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount)
        {
            PageIndex = pageIndex;
            PageCount = pageCount;
        }

        public int PageIndex { get; }
        public int PageCount { get; }
        public bool Cancel { get; set; }
    }

    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);

    public class SummaryGetResultEventArgs : EventArgs
    {
        public object Result { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void SummaryGetResultHandler(object sender, SummaryGetResultEventArgs e);

    /// <summary>
    /// There is no sort order here, so every group and sort field sorts rows ascending. In
    /// XtraReports, each GroupField carries a SortOrder that can be ascending, descending or none.
    /// </summary>
    public class GroupField
    {
        public GroupField(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
    }

    public class XRBinding
    {
        internal XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public void Add(string propertyName, object dataSource, string dataMember)
        {
            Add(propertyName, dataSource, dataMember, null);
        }

        public void Add(string propertyName, object dataSource, string dataMember, string formatString)
        {
            Add(new XRBinding(propertyName, dataSource, dataMember, formatString));
        }
    }

    public class XRControlCollection : IEnumerable<XRControl>
    {
        private readonly XRControl owner;
        private readonly List<XRControl> items = new List<XRControl>();

        internal XRControlCollection(XRControl owner)
        {
            this.owner = owner;
        }

        public int Count { get { return items.Count; } }
        public XRControl this[int index] { get { return items[index]; } }

        public void Add(XRControl control)
        {
            control.Parent?.Controls.items.Remove(control);
            items.Add(control);
            control.Parent = owner;
        }

        public void AddRange(XRControl[] controls)
        {
            foreach (XRControl control in controls)
                Add(control);
        }

        public void Remove(XRControl control)
        {
            if (items.Remove(control))
                control.Parent = null;
        }

        public void Clear()
        {
            foreach (XRControl control in items)
                control.Parent = null;
            items.Clear();
        }

        public void SetChildIndex(XRControl control, int index)
        {
            items.Remove(control);
            items.Insert(Math.Min(index, items.Count), control);
        }

        public IEnumerator<XRControl> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A report element in report units. Font, colours, borders, padding and alignment are taken
    /// from the parent until set (an empty colour sets it back to the parent's).
    /// </summary>
    public class XRControl : Component
    {
        internal static readonly Font DefaultFont = new Font("Arial", 9.75f);
        private XRControlCollection controls;
        private Font font;
        private Color? foreColor, backColor, borderColor;
        private BorderSide? borders;
        private float? borderWidth;
        private PaddingInfo? padding;
        private TextAlignment? textAlignment;

        public XRControlCollection Controls { get { return controls ?? (controls = new XRControlCollection(this)); } }
        public XRControl Parent { get; internal set; }
        public string Name { get; set; }
        public virtual string Text { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Bookmark and BookmarkParent are stored but never read in this stub, so no document map
        /// is built. In XtraReports, a bookmark adds the control to the document map under its
        /// bookmark parent.
        /// </summary>
        public string Bookmark { get; set; }
        public XRControl BookmarkParent { get; set; }
        /// <summary>
        /// Stored but never read in this stub, so a control keeps its place and width when its
        /// container is resized. In XtraReports, horizontal anchoring makes the control follow or
        /// stretch with the container's edges.
        /// </summary>
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public bool Visible { get; set; } = true;
        public float Dpi { get; set; } = 100f;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        /// <summary>
        /// Never read by the layout here, so a control's bricks can land on different pages. In
        /// XtraReports, KeepTogether moves the control's content to the next page so that it prints
        /// whole.
        /// </summary>
        public bool KeepTogether { get; set; }
        public bool WordWrap { get; set; } = true;
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();

        public float LeftF { get; set; }
        public float TopF { get; set; }
        public virtual float WidthF { get; set; }
        public virtual float HeightF { get; set; }
        public float RightF { get { return LeftF + WidthF; } }
        public float BottomF { get { return TopF + HeightF; } }

        public PointFloat LocationF
        {
            get { return new PointFloat(LeftF, TopF); }
            set { LeftF = value.X; TopF = value.Y; }
        }

        public SizeF SizeF
        {
            get { return new SizeF(WidthF, HeightF); }
            set { WidthF = value.Width; HeightF = value.Height; }
        }

        public RectangleF BoundsF
        {
            get { return new RectangleF(LeftF, TopF, WidthF, HeightF); }
            set { LeftF = value.X; TopF = value.Y; WidthF = value.Width; HeightF = value.Height; }
        }

        public Font Font { get { return font ?? Parent?.Font ?? DefaultFont; } set { font = value; } }
        public Color ForeColor { get { return foreColor ?? Parent?.ForeColor ?? Color.Black; } set { foreColor = value.IsEmpty ? (Color?)null : value; } }
        public Color BackColor { get { return backColor ?? Parent?.BackColor ?? Color.Transparent; } set { backColor = value.IsEmpty ? (Color?)null : value; } }
        public Color BorderColor { get { return borderColor ?? Parent?.BorderColor ?? Color.Black; } set { borderColor = value.IsEmpty ? (Color?)null : value; } }
        public BorderSide Borders { get { return borders ?? Parent?.Borders ?? BorderSide.None; } set { borders = value; } }
        public float BorderWidth { get { return borderWidth ?? Parent?.BorderWidth ?? 1f; } set { borderWidth = value; } }
        public PaddingInfo Padding { get { return padding ?? Parent?.Padding ?? new PaddingInfo(); } set { padding = value; } }
        public TextAlignment TextAlignment { get { return textAlignment ?? Parent?.TextAlignment ?? TextAlignment.TopLeft; } set { textAlignment = value; } }

        /// <summary>The report or detail report that holds this control.</summary>
        public XtraReportBase Report
        {
            get
            {
                for (XRControl c = Parent; c != null; c = c.Parent)
                    if (c is XtraReportBase)
                        return (XtraReportBase)c;
                return this as XtraReportBase;
            }
        }

        public XtraReport RootReport
        {
            get
            {
                XtraReport root = this as XtraReport;
                for (XRControl c = Parent; c != null; c = c.Parent)
                    root = c as XtraReport ?? root;
                return root;
            }
        }

        public event PrintEventHandler BeforePrint;
        public event PrintOnPageEventHandler PrintOnPage;

        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            foreach (XRControl child in Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T descendant in child.AllControls<T>())
                    yield return descendant;
            }
        }

        internal bool RaiseBeforePrint()
        {
            var e = new PrintEventArgs();
            BeforePrint?.Invoke(this, e);
            return !e.Cancel;
        }

        internal bool HasPrintOnPage { get { return PrintOnPage != null; } }

        internal bool RaisePrintOnPage(int pageIndex, int pageCount)
        {
            var e = new PrintOnPageEventArgs(pageIndex, pageCount);
            PrintOnPage?.Invoke(this, e);
            return !e.Cancel;
        }
    }

    public class XRSummary
    {
        public SummaryFunc Func { get; set; }
        public SummaryRunning Running { get; set; }
        public string FormatString { get; set; }
    }

    public class XRLabel : XRControl
    {
        private XRSummary summary;

        public bool Multiline { get; set; }
        public XRSummary Summary { get { return summary ?? (summary = new XRSummary()); } }
        public event EventHandler SummaryReset;
        public event EventHandler SummaryRowChanged;
        public event SummaryGetResultHandler SummaryGetResult;

        internal bool IsSummary { get { return summary != null && summary.Running != SummaryRunning.None; } }

        internal void RaiseSummaryReset()
        {
            SummaryReset?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseSummaryRowChanged()
        {
            SummaryRowChanged?.Invoke(this, EventArgs.Empty);
        }

        internal string GetSummaryText()
        {
            var e = new SummaryGetResultEventArgs();
            SummaryGetResult?.Invoke(this, e);
            // The result comes only from SummaryGetResult handlers, whatever Func is set to, so a
            // Sum summary with no handler prints an empty text. XtraReports computes the total of
            // the bound values itself.
            return string.IsNullOrEmpty(Summary.FormatString) ? Convert.ToString(e.Result) : string.Format(Summary.FormatString, e.Result);
        }
    }

    public class XRTableCell : XRLabel
    {
        public int Width { get { return (int)WidthF; } }

        public Color GetEffectiveForeColor()
        {
            return ForeColor;
        }
    }

    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        private readonly XRTableRow row;

        internal XRTableCellCollection(XRTableRow row)
        {
            this.row = row;
        }

        private List<XRTableCell> Cells { get { return row.Controls.OfType<XRTableCell>().ToList(); } }
        public int Count { get { return Cells.Count; } }
        public XRTableCell this[int index] { get { return Cells[index]; } }

        public void Add(XRTableCell cell)
        {
            row.Controls.Add(cell);
        }

        public IEnumerator<XRTableCell> GetEnumerator()
        {
            return Cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        public XRTableCellCollection Cells { get; }
        public XRTable Table { get { return Parent as XRTable; } }
        public double Weight { get; set; } = 1.0;
    }

    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        private readonly XRTable table;

        internal XRTableRowCollection(XRTable table)
        {
            this.table = table;
        }

        private List<XRTableRow> Rows { get { return table.Controls.OfType<XRTableRow>().ToList(); } }
        public int Count { get { return Rows.Count; } }
        public XRTableRow this[int index] { get { return Rows[index]; } }

        public void Add(XRTableRow row)
        {
            table.Controls.Add(row);
        }

        public IEnumerator<XRTableRow> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Rows stacked top down, each row's cells left to right by their widths.</summary>
    public class XRTable : XRControl
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            AdjustSize();
        }

        /// <summary>Places the cells and rows and sizes the table to them; an unsized row gets one line of its font.</summary>
        public void AdjustSize()
        {
            float top = 0, width = 0;
            foreach (XRTableRow row in Rows)
            {
                float left = 0, height = row.HeightF;
                foreach (XRTableCell cell in row.Cells)
                {
                    cell.LeftF = left;
                    left += cell.WidthF;
                    height = Math.Max(height, cell.HeightF);
                }
                if (height == 0)
                    height = row.Cells.Select(c => PdfFonts.LineHeight(c.Font) * ReportScale(c) + c.Padding.Top + c.Padding.Bottom).DefaultIfEmpty(0).Max();
                row.TopF = top;
                row.HeightF = height;
                row.WidthF = left;
                foreach (XRTableCell cell in row.Cells)
                    cell.HeightF = height;
                top += height;
                width = Math.Max(width, left);
            }
            WidthF = Math.Max(WidthF, width);
            HeightF = top;
        }

        internal static float ReportScale(XRControl control)
        {
            XtraReport report = control.RootReport;
            return (report != null ? report.ReportUnit.ToDpi() : 254f) / PdfFonts.Dpi;
        }
    }

    public class XRPanel : XRControl
    {
    }

    public class XRRichText : XRControl
    {
        public string Rtf { get; set; }

        /// <summary>
        /// Setting Text stores the value as RTF in this stub, and the getter parses it back as RTF.
        /// In XtraReports, Text sets the plain-text content and Rtf holds the formatted content.
        /// </summary>
        public override string Text
        {
            get
            {
                var document = new XtraRichEdit.API.Native.Document();
                document.SetRtf(Rtf);
                return document.Text.Replace('\f', '\n').TrimEnd('\n');
            }
            set { Rtf = value; }
        }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRPageBreak : XRControl
    {
        public Point Location
        {
            get { return new Point((int)LeftF, (int)TopF); }
            set { LeftF = value.X; TopF = value.Y; }
        }
    }

    public class XRPageInfo : XRLabel
    {
        /// <summary>
        /// Never read in this stub. The brick always shows the one-based page number passed through
        /// Format. In XtraReports, PageInfo chooses what is shown, such as the page number, the
        /// page of total, or the date and time.
        /// </summary>
        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }
    }

    public class XRCheckBox : XRLabel
    {
        public bool Checked { get; set; }
    }

    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; }
        public bool AutoModule { get; set; }
        public bool ShowText { get; set; } = true;
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
    }

    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }
        public float LineWidth { get; set; } = 1;
        public DashStyle LineStyle { get; set; }
    }

    public class XRChart : XRControl, IChartContainer
    {
        private readonly Chart chart;

        public XRChart()
        {
            chart = new Chart(Series, Legend);
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public Legend Legend { get; } = new Legend();

        Chart IChartContainer.Chart
        {
            get { return chart; }
        }
    }

    public class XRTableOfContentsLevel
    {
        public Font Font { get; set; }
        public PaddingInfo Padding { get; set; }
    }

    public class XRTableOfContentsTitle : XRTableOfContentsLevel
    {
        public string Text { get; set; }
    }

    /// <summary>Shows its title; the entries are not listed.</summary>
    public class XRTableOfContents : XRControl
    {
        public XRTableOfContentsTitle LevelTitle { get; } = new XRTableOfContentsTitle();
        public XRTableOfContentsLevel LevelDefault { get; } = new XRTableOfContentsLevel();
    }

    public class XRWatermark
    {
        public string Text { get; set; }
        public Color ForeColor { get; set; } = Color.Red;
        public DirectionMode TextDirection { get; set; }
        public Font Font { get; set; } = new Font("Arial", 60f);
    }

    public class SubBandCollection : Collection<SubBand>
    {
        private readonly Band owner;

        internal SubBandCollection(Band owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, SubBand item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    public abstract class Band : XRControl
    {
        protected Band()
        {
            SubBands = new SubBandCollection(this);
        }

        internal abstract BandKind Kind { get; }
        public SubBandCollection SubBands { get; }
        public virtual PageBreak PageBreak { get; set; }
    }

    public class DetailBand : Band
    {
        internal override BandKind Kind { get { return BandKind.Detail; } }
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
    }

    public abstract class GroupBand : Band
    {
        internal BandCollection Owner;
        public bool RepeatEveryPage { get; set; }

        /// <summary>Level 0 is next to the detail band; a band added later gets the next level out.</summary>
        public int Level
        {
            get { return Owner?.LevelOf(this) ?? 0; }
            set { Owner?.SetLevel(this, value); }
        }
    }

    public class GroupHeaderBand : GroupBand
    {
        internal override BandKind Kind { get { return BandKind.GroupHeader; } }
        internal GroupFooterBand Footer;
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        /// <summary>
        /// Never read here, so a group header can end a page while its first detail row starts the
        /// next. In XtraReports, WithFirstDetail keeps the header on the same page as the first
        /// detail row.
        /// </summary>
        public GroupUnion GroupUnion { get; set; }
    }

    public class GroupFooterBand : GroupBand
    {
        internal override BandKind Kind { get { return BandKind.GroupFooter; } }
        /// <summary>
        /// Never read here, so a footer can be separated from the group's last detail row. In
        /// XtraReports, WithLastDetail keeps the footer on the same page as that row.
        /// </summary>
        public GroupFooterUnion GroupUnion { get; set; }
    }

    public class PageHeaderBand : Band
    {
        internal override BandKind Kind { get { return BandKind.PageHeader; } }
        /// <summary>
        /// Never read in this stub; PageOutput prints the page header on every page. In
        /// XtraReports, NotWithReportFooter leaves the header off the page that holds the report
        /// footer.
        /// </summary>
        public PrintOnPages PrintOn { get; set; }
    }

    public class ReportHeaderBand : Band
    {
        internal override BandKind Kind { get { return BandKind.ReportHeader; } }
    }

    public class ReportFooterBand : Band
    {
        internal override BandKind Kind { get { return BandKind.ReportFooter; } }
        public bool PrintAtBottom { get; set; }
    }

    public class TopMarginBand : Band
    {
        internal override BandKind Kind { get { return BandKind.TopMargin; } }
    }

    public class BottomMarginBand : Band
    {
        internal override BandKind Kind { get { return BandKind.BottomMargin; } }
    }

    public class SubBand : Band
    {
        internal override BandKind Kind { get { return BandKind.SubBand; } }
    }

    /// <summary>The bands of a report; group headers and footers keep their levels here.</summary>
    public class BandCollection : IEnumerable<Band>
    {
        private readonly XtraReportBase owner;
        private readonly List<Band> bands = new List<Band>();
        private readonly List<GroupHeaderBand> headers = new List<GroupHeaderBand>();
        internal readonly List<GroupFooterBand> UnpairedFooters = new List<GroupFooterBand>();

        internal BandCollection(XtraReportBase owner)
        {
            this.owner = owner;
        }

        public int Count { get { return bands.Count; } }

        public Band this[BandKind kind]
        {
            get { return bands.FirstOrDefault(b => b.Kind == kind); }
        }

        /// <summary>The group headers, outermost first.</summary>
        internal IEnumerable<GroupHeaderBand> GroupHeaders { get { return Enumerable.Reverse(headers); } }

        /// <summary>A band already here stays where it is.</summary>
        public void Add(Band band)
        {
            if (bands.Contains(band))
                return;
            bands.Add(band);
            band.Parent = owner;
            var header = band as GroupHeaderBand;
            if (header != null)
            {
                header.Owner = this;
                headers.Add(header);
            }
            var footer = band as GroupFooterBand;
            if (footer != null)
            {
                footer.Owner = this;
                GroupHeaderBand pair = bands.OfType<GroupHeaderBand>().FirstOrDefault(h => h.Footer == null);
                if (pair != null)
                    pair.Footer = footer;
                else
                    UnpairedFooters.Add(footer);
            }
        }

        public void AddRange(Band[] range)
        {
            foreach (Band band in range)
                Add(band);
        }

        public void Clear()
        {
            foreach (Band band in bands)
                band.Parent = null;
            bands.Clear();
            headers.Clear();
            UnpairedFooters.Clear();
        }

        internal int LevelOf(GroupBand band)
        {
            var header = band as GroupHeaderBand ?? headers.FirstOrDefault(h => h.Footer == band);
            return header != null ? headers.IndexOf(header) : 0;
        }

        /// <summary>Moves a group header, with its footer, to another level.</summary>
        internal void SetLevel(GroupBand band, int level)
        {
            var header = band as GroupHeaderBand ?? headers.FirstOrDefault(h => h.Footer == band);
            if (header == null || !headers.Remove(header))
                return;
            headers.Insert(Math.Max(0, Math.Min(level, headers.Count)), header);
        }

        public IEnumerator<Band> GetEnumerator()
        {
            return bands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XtraReportBase : Band
    {
        private object currentRow;

        public XtraReportBase()
        {
            Bands = new BandCollection(this);
        }

        internal override BandKind Kind { get { return BandKind.DetailReport; } }
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public event EventHandler DataSourceDemanded;

        internal void RaiseDataSourceDemanded()
        {
            DataSourceDemanded?.Invoke(this, EventArgs.Empty);
        }

        internal void SetCurrentRow(object row)
        {
            currentRow = row;
        }

        /// <summary>A DataRowView for a DataTable source, else the item of the list.</summary>
        public object GetCurrentRow()
        {
            return currentRow;
        }

        public object GetCurrentColumnValue(string columnName)
        {
            var view = currentRow as DataRowView;
            if (view != null)
                return view[columnName];
            return currentRow?.GetType().GetProperty(columnName)?.GetValue(currentRow);
        }

        /// <summary>The rows to print, sorted by the group fields (outermost first) and the detail band's sort fields.</summary>
        internal IList<object> GetRows()
        {
            IEnumerable<object> rows;
            var table = DataSource as DataTable;
            if (DataSource == null)
                return new object[] { null };
            if (table != null)
                rows = new DataView(table).Cast<DataRowView>();
            else if (DataSource is IEnumerable && !(DataSource is string))
                rows = ((IEnumerable)DataSource).Cast<object>();
            else
                rows = new[] { DataSource };
            var fields = Bands.GroupHeaders.SelectMany(h => h.GroupFields).ToList();
            var detail = Bands[BandKind.Detail] as DetailBand;
            if (detail != null)
                fields.AddRange(detail.SortFields);
            IOrderedEnumerable<object> sorted = null;
            foreach (GroupField field in fields)
            {
                Func<object, object> key = row => FieldValue(row, field.FieldName);
                sorted = sorted == null ? rows.OrderBy(key, FieldComparer.Instance) : sorted.ThenBy(key, FieldComparer.Instance);
            }
            return (sorted ?? rows).ToList();
        }

        internal static object FieldValue(object row, string field)
        {
            var view = row as DataRowView;
            object value = view != null ? view[field] : row?.GetType().GetProperty(field)?.GetValue(row);
            return value is DBNull ? null : value;
        }

        private class FieldComparer : IComparer<object>
        {
            internal static readonly FieldComparer Instance = new FieldComparer();

            public int Compare(object x, object y)
            {
                return Comparer<object>.Default.Compare(x, y);
            }
        }
    }

    public class DetailReportBand : XtraReportBase
    {
    }

    /// <summary>
    /// A report: CreateDocument runs the report's own events and bindings over its data and lays the
    /// bands out plainly on pages (no layout engine); ExportToPdf writes those pages with PDFsharp.
    /// </summary>
    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        private static readonly Dictionary<PaperKind, SizeF> paperSizesMm = new Dictionary<PaperKind, SizeF>
        {
            { PaperKind.A3, new SizeF(297f, 420f) },
            { PaperKind.A4, new SizeF(210f, 297f) },
            { PaperKind.A5, new SizeF(148f, 210f) },
            { PaperKind.Letter, new SizeF(215.9f, 279.4f) },
            { PaperKind.Legal, new SizeF(215.9f, 355.6f) }
        };
        private ReportUnit reportUnit;
        private PaperKind paperKind = PaperKind.Letter;
        private SizeF customSize;
        private bool documentCreated;

        public XtraReport()
        {
            Margins = new Margins(100, 100, 100, 100);
        }

        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystemBase();
        public Margins Margins { get; set; }
        public XRWatermark Watermark { get; } = new XRWatermark();
        public PageList Pages { get; } = new PageList();
        /// <summary>
        /// Not applied when printing in this stub, so Print and PrintDialog start from the settings
        /// they are given. In XtraReports, PrinterName selects the printer the report is sent to.
        /// </summary>
        public string PrinterName { get; set; } = "";
        /// <summary>
        /// Stored but never read in this stub, so no margins warning is shown. In XtraReports, this
        /// controls the warning about margins that lie outside the printer's printable area.
        /// </summary>
        public bool ShowPrintMarginsWarning { get; set; } = true;
        /// <summary>
        /// Stored but never read in this stub, so no status dialog is shown. In XtraReports, this
        /// controls the dialog that shows progress while the report prints.
        /// </summary>
        public bool ShowPrintStatusDialog { get; set; } = true;
        public string Version { get; set; }
        /// <summary>
        /// Never read in this stub. The page layout always moves a brick that would cross the page
        /// bottom onto the next page and never cuts it at the edge. In XtraReports, Exact splits
        /// content at the page boundary.
        /// </summary>
        public VerticalContentSplitting VerticalContentSplitting { get; set; }
        public event EventHandler AfterPrint;
        /// <summary>
        /// Never raised in this stub. In XtraReports, this event fires for each page as it is sent
        /// to the printer.
        /// </summary>
        public event PrintProgressEventHandler PrintProgress;

        /// <summary>Changing the unit converts the margins and the page size.</summary>
        public ReportUnit ReportUnit
        {
            get { return reportUnit; }
            set
            {
                float factor = value.ToDpi() / reportUnit.ToDpi();
                Margins = new Margins((int)Math.Round(Margins.Left * factor), (int)Math.Round(Margins.Right * factor), (int)Math.Round(Margins.Top * factor), (int)Math.Round(Margins.Bottom * factor));
                customSize = new SizeF(customSize.Width * factor, customSize.Height * factor);
                reportUnit = value;
            }
        }

        public PaperKind PaperKind
        {
            get { return paperKind; }
            set { paperKind = value; }
        }

        private SizeF PageSize
        {
            get
            {
                SizeF mm;
                // Paper kinds other than these five fall back to the custom size. That size is
                // zero by zero until PageWidth or PageHeight is set. XtraReports knows the size of
                // each standard paper kind.
                if (paperKind == PaperKind.Custom || !paperSizesMm.TryGetValue(paperKind, out mm))
                    return customSize;
                float perMm = ReportUnit.ToDpi() / 25.4f;
                return new SizeF((float)Math.Round(mm.Width * perMm), (float)Math.Round(mm.Height * perMm));
            }
        }

        public int PageWidth
        {
            get { return (int)PageSize.Width; }
            set { customSize = new SizeF(value, PageSize.Height); paperKind = PaperKind.Custom; }
        }

        public int PageHeight
        {
            get { return (int)PageSize.Height; }
            set { customSize = new SizeF(PageSize.Width, value); paperKind = PaperKind.Custom; }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Builds the pages anew, then raises AfterPrint.</summary>
        public void CreateDocument()
        {
            Pages.Clear();
            new DocumentBuilder(this).Build();
            documentCreated = true;
            AfterPrint?.Invoke(this, EventArgs.Empty);
        }

        internal void CreateIfEmpty()
        {
            if (!documentCreated)
                CreateDocument();
        }

        public void ExportToPdf(string path)
        {
            CreateIfEmpty();
            using (var stream = File.Create(path))
                PageExport.WritePdf(Pages, stream, Watermark);
        }

        public void ExportToXlsx(string path)
        {
            CreateIfEmpty();
            PageExport.WriteXlsx(Pages, path);
        }

        /// <summary>Asks for the printer and pages when a printer is installed, then prints.</summary>
        public void PrintDialog()
        {
            CreateIfEmpty();
            var settings = new PrinterSettings { MaximumPage = Pages.Count, FromPage = 1, ToPage = Pages.Count };
            if (PrinterSettings.InstalledPrinters.Count > 0)
                using (var dialog = new System.Windows.Forms.PrintDialog { PrinterSettings = settings, AllowSomePages = true, UseEXDialog = true })
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
            Print(settings);
        }

        /// <summary>
        /// Raises PrintingSystem.StartPrint with the PrintDocument and prints the pages in its range.
        /// With no printer installed the pages go to a PDF file instead (see PageExport).
        /// </summary>
        internal void Print(PrinterSettings settings)
        {
            CreateIfEmpty();
            if (PageExport.PrintToFileWhenNoPrinter(Pages, settings, string.IsNullOrEmpty(Name) ? "Report" : Name, Watermark) != null)
                return;
            using (var document = new PrintDocument { PrinterSettings = settings, DocumentName = Name ?? "Report" })
            {
                PrintingSystem.OnStartPrint(document);
                int first = settings.FromPage > 0 ? Math.Min(settings.FromPage, Pages.Count) - 1 : 0;
                int last = settings.ToPage > 0 ? Math.Min(settings.ToPage, Pages.Count) - 1 : Pages.Count - 1;
                int index = first;
                document.PrintPage += (s, e) =>
                {
                    e.Graphics.PageUnit = GraphicsUnit.Display;
                    PageExport.DrawOnGraphics(Pages[index], index, e.Graphics, 100f / PdfFonts.Dpi, Watermark);
                    e.HasMorePages = ++index <= last;
                };
                document.Print();
            }
        }
    }

    public class PageList : List<Page>
    {
    }

    public class ReportPrintTool : IDisposable
    {
        private readonly XtraReport report;

        public ReportPrintTool(XtraReport report)
        {
            this.report = report;
            PreviewRibbonForm = new PrintPreviewRibbonFormEx();
        }

        public PrintingSystemBase PrintingSystem { get { return report.PrintingSystem; } }
        public PrintPreviewRibbonFormEx PreviewRibbonForm { get; }

        public void ShowRibbonPreviewDialog()
        {
            report.CreateIfEmpty();
            PreviewRibbonForm.ShowReport(report);
        }

        public void Print()
        {
            report.Print(new PrinterSettings());
        }

        public void Dispose()
        {
            PreviewRibbonForm.Dispose();
        }
    }

    /// <summary>
    /// Lays the report out on pages: bands top down in report units, data rows, groups, summaries,
    /// subreports inline, page breaks; then PrintOnPage for what landed on each page.
    /// </summary>
    internal class DocumentBuilder
    {
        private readonly XtraReport root;
        private readonly HashSet<XtraReportBase> demanded = new HashSet<XtraReportBase>();
        private readonly Dictionary<Band, int> entries = new Dictionary<Band, int>();
        private readonly Dictionary<XRLabel, SummaryScope> scopes = new Dictionary<XRLabel, SummaryScope>();

        internal DocumentBuilder(XtraReport root)
        {
            this.root = root;
        }

        private class SummaryScope
        {
            internal bool Closed;
            internal readonly List<StrongBox<string>> Pending = new List<StrongBox<string>>();
        }

        internal void Build()
        {
            if (!root.RaiseBeforePrint())
                return;
            var output = new PageOutput(this, root);
            output.NewPage();
            PrintReport(root, output);
            int count = root.Pages.Count;
            for (int i = 0; i < count; i++)
                root.Pages[i].Bricks.RemoveAll(b => !PrintOnPage(b, i, count));
        }

        private static bool PrintOnPage(Brick brick, int index, int count)
        {
            XRControl control = brick.Control;
            if (control == null || !control.HasPrintOnPage)
                return true;
            string text = brick.LateText?.Value ?? brick.Text;
            control.Text = text;
            if (!control.RaisePrintOnPage(index, count))
                return false;
            if (control.Text != text)
            {
                brick.Text = control.Text;
                brick.LateText = null;
            }
            return true;
        }

        /// <summary>Report header, then per row the group headers that start, the detail band and the detail reports, the group footers that end; then the report footer.</summary>
        internal void PrintReport(XtraReportBase report, IOutput output)
        {
            if (demanded.Add(report))
                report.RaiseDataSourceDemanded();
            IList<object> rows = report.GetRows();
            List<GroupHeaderBand> headers = report.Bands.GroupHeaders.ToList();
            var groupSummaries = headers.ToDictionary(h => h, h => SummaryLabels(h).Concat(SummaryLabels(h.Footer)).Where(l => l.Summary.Running == SummaryRunning.Group).ToList());
            var reportSummaries = report.Bands.Where(b => !(b is GroupBand) && !(b is XtraReportBase)).SelectMany(SummaryLabels)
                                        .Concat(headers.SelectMany(h => SummaryLabels(h).Concat(SummaryLabels(h.Footer))).Where(l => l.Summary.Running == SummaryRunning.Report)).ToList();
            OpenScopes(reportSummaries);
            foreach (ReportHeaderBand header in report.Bands.OfType<ReportHeaderBand>().ToList())
                PrintBand(header, output, report);
            string[] previous = null;
            for (int i = 0; i < rows.Count; i++)
            {
                report.SetCurrentRow(rows[i]);
                string[] keys = GroupKeys(headers, rows[i]);
                int start = previous == null ? 0 : FirstChange(keys, previous);
                for (int k = start; k < headers.Count; k++)
                {
                    OpenScopes(groupSummaries[headers[k]]);
                    Block printed = PrintBand(headers[k], output, report);
                    if (printed != null && headers[k].RepeatEveryPage)
                        output.PushRepeat(headers[k], printed);
                }
                previous = keys;
                foreach (XRLabel label in groupSummaries.Values.SelectMany(l => l).Concat(reportSummaries))
                    label.RaiseSummaryRowChanged();
                foreach (DetailBand detail in report.Bands.OfType<DetailBand>().ToList())
                    PrintBand(detail, output, report);
                foreach (XtraReportBase detailReport in report.Bands.OfType<XtraReportBase>().ToList())
                {
                    if (detailReport.PageBreak == PageBreak.BeforeBand)
                        output.PageBreak();
                    if (detailReport.Visible && detailReport.RaiseBeforePrint())
                        PrintReport(detailReport, output);
                    if (detailReport.PageBreak == PageBreak.AfterBand)
                        output.PageBreak();
                }
                bool last = i == rows.Count - 1;
                int end = last ? 0 : FirstChange(GroupKeys(headers, rows[i + 1]), keys);
                for (int k = headers.Count - 1; k >= end; k--)
                {
                    CloseScopes(groupSummaries[headers[k]]);
                    if (headers[k].RepeatEveryPage)
                        output.PopRepeat(headers[k]);
                    if (headers[k].Footer != null)
                        PrintBand(headers[k].Footer, output, report, last);
                }
            }
            CloseScopes(reportSummaries);
            if (rows.Count > 0)
                foreach (GroupFooterBand footer in report.Bands.UnpairedFooters.ToList())
                    PrintBand(footer, output, report, true);
            foreach (ReportFooterBand footer in report.Bands.OfType<ReportFooterBand>().ToList())
                PrintBand(footer, output, report);
        }

        private static string[] GroupKeys(List<GroupHeaderBand> headers, object row)
        {
            return headers.Select(h => string.Join("\u0001", h.GroupFields.Select(f => Convert.ToString(XtraReportBase.FieldValue(row, f.FieldName))))).ToArray();
        }

        /// <summary>The outermost group whose key differs; the count of groups when none does.</summary>
        private static int FirstChange(string[] keys, string[] other)
        {
            int k = 0;
            while (k < keys.Length && keys[k] == other[k])
                k++;
            return k;
        }

        private static IEnumerable<XRLabel> SummaryLabels(Band band)
        {
            return band == null ? Enumerable.Empty<XRLabel>() : band.AllControls<XRLabel>().Where(l => l.IsSummary);
        }

        private void OpenScopes(IEnumerable<XRLabel> labels)
        {
            foreach (XRLabel label in labels)
            {
                scopes[label] = new SummaryScope();
                label.RaiseSummaryReset();
            }
        }

        private void CloseScopes(IEnumerable<XRLabel> labels)
        {
            foreach (XRLabel label in labels)
            {
                SummaryScope scope;
                if (!scopes.TryGetValue(label, out scope) || scope.Closed)
                    continue;
                scope.Closed = true;
                foreach (StrongBox<string> pending in scope.Pending)
                    pending.Value = label.GetSummaryText();
            }
        }

        /// <summary>Returns a copy of what was printed, or null when the band is not printed.</summary>
        internal Block PrintBand(Band band, IOutput output, XtraReportBase report, bool lastEntry = false)
        {
            if (!band.Visible || !band.RaiseBeforePrint())
                return null;
            int count;
            entries.TryGetValue(band, out count);
            entries[band] = count + 1;
            if (band.PageBreak == PageBreak.BeforeBand || (band.PageBreak == PageBreak.BeforeBandExceptFirstEntry && count > 0))
                output.PageBreak();
            var footer = band as ReportFooterBand;
            Block block = LayoutBand(band, report);
            Block copy = block.Copy();
            output.Append(block, footer != null && footer.PrintAtBottom);
            if (band.PageBreak == PageBreak.AfterBand || (band.PageBreak == PageBreak.AfterBandExceptLastEntry && !lastEntry))
                output.PageBreak();
            foreach (SubBand subBand in band.SubBands.ToList())
                PrintBand(subBand, output, report);
            return copy;
        }

        internal Block LayoutBand(Band band, XtraReportBase report)
        {
            XtraReport owner = report as XtraReport ?? report.RootReport ?? root;
            Block block = LayoutChildren(band, owner.PageWidth - owner.Margins.Left - owner.Margins.Right);
            block.Height = Math.Max(block.Height, band.CanShrink ? 0 : band.HeightF);
            return block;
        }

        /// <summary>
        /// The children top down; one that comes out taller (or shrinks away) moves the ones below
        /// it by the difference.
        /// </summary>
        private Block LayoutChildren(XRControl container, float width)
        {
            var block = new Block();
            var placed = new List<KeyValuePair<float, float>>();
            float bottom = 0;
            foreach (XRControl control in container.Controls.ToList().OrderBy(c => c.TopF))
            {
                if (!control.Visible)
                    continue;
                ApplyBindings(control);
                bool printed = control.RaiseBeforePrint();
                float shift = placed.Where(p => p.Key <= control.TopF + 0.01f).Select(p => p.Value).DefaultIfEmpty(0).Max();
                float top = control.TopF + shift;
                float height;
                if (control is XRPageBreak)
                {
                    if (printed)
                        block.Breaks.Add(top);
                    continue;
                }
                if (printed)
                {
                    Block content = LayoutControl(control, width - control.LeftF);
                    block.Append(content, control.LeftF, top);
                    height = content.Height;
                }
                else
                    height = control.CanShrink ? 0 : control.HeightF;
                placed.Add(new KeyValuePair<float, float>(control.BottomF, shift + height - control.HeightF));
                bottom = Math.Max(bottom, top + height);
            }
            block.Height = bottom;
            return block;
        }

        private static void ApplyBindings(XRControl control)
        {
            foreach (XRBinding binding in control.DataBindings)
            {
                object value = control.Report?.GetCurrentColumnValue(binding.DataMember);
                if (value is DBNull)
                    value = null;
                switch (binding.PropertyName)
                {
                    case "Rtf":
                        ((XRRichText)control).Rtf = value as string;
                        break;
                    case "CheckState":
                        ((XRCheckBox)control).Checked = value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        control.Text = value == null ? "" : string.IsNullOrEmpty(binding.FormatString) ? Convert.ToString(value) : string.Format(binding.FormatString, value);
                        break;
                }
            }
        }

        /// <summary>One control (already through BeforePrint) with its children, at its own origin.</summary>
        private Block LayoutControl(XRControl control, float available)
        {
            float width = control.WidthF > 0 ? control.WidthF : Math.Max(0, available);
            var subreport = control as XRSubreport;
            if (subreport != null)
            {
                var content = new Block();
                if (subreport.ReportSource != null)
                {
                    var output = new BlockOutput();
                    PrintReport(subreport.ReportSource, output);
                    content = output.Block;
                    content.Scale(ReportDpi(control) / subreport.ReportSource.ReportUnit.ToDpi());
                }
                float height = subreport.CanShrink ? content.Height : Math.Max(content.Height, control.HeightF);
                var framed = new Block { Height = height };
                framed.Bricks.Add(Frame(control, new RectangleF(0, 0, control.WidthF > 0 ? control.WidthF : content.Bricks.Select(b => b.Rect.Right).DefaultIfEmpty(0).Max(), height)));
                framed.Append(content, 0, 0);
                return BordersOnTop(framed);
            }
            var table = control as XRTable;
            if (table != null)
                return LayoutTable(table, width);
            var brick = Frame(control, new RectangleF(0, 0, width, control.HeightF));
            Block children = LayoutChildren(control, width);
            float textHeight = 0;
            float k = ReportDpi(control) / PdfFonts.Dpi;
            if (control is XRLabel || control is XRRichText || control is XRBarCode || control is XRTableOfContents)
            {
                brick.Text = control is XRTableOfContents ? ((XRTableOfContents)control).LevelTitle.Text : control.Text;
                brick.Font = control is XRTableOfContents ? ((XRTableOfContents)control).LevelTitle.Font ?? control.Font : control.Font;
                var pageInfo = control as XRPageInfo;
                if (pageInfo != null)
                {
                    string format = string.IsNullOrEmpty(pageInfo.Format) ? "{0}" : pageInfo.Format;
                    brick.PageText = index => string.Format(format, index + 1);
                    brick.Text = string.Format(format, 1);
                }
                var label = control as XRLabel;
                if (label != null && label.IsSummary)
                    SummaryText(label, brick);
                var checkBox = control as XRCheckBox;
                if (checkBox != null)
                    brick.Checked = checkBox.Checked;
                float box = checkBox != null ? 44 * k : 0;
                if (control.WidthF <= 0 && available <= 0)
                    brick.Rect.Width = width = PdfFonts.MeasureText(brick.Text, brick.Font).Width * k + brick.Padding.Left + brick.Padding.Right + box;
                float inner = width - brick.Padding.Left - brick.Padding.Right - box;
                int lines = string.IsNullOrEmpty(brick.Text) ? 1 : PdfFonts.Wrap(brick.Text, brick.Font, brick.WordWrap ? inner / k : float.MaxValue).Count;
                textHeight = lines * PdfFonts.LineHeight(brick.Font) * k + brick.Padding.Top + brick.Padding.Bottom;
                if (checkBox != null)
                    textHeight = Math.Max(textHeight, 34 * k);
            }
            var picture = control as XRPictureBox;
            if (picture != null)
            {
                brick.Image = picture.Image;
                brick.Sizing = picture.Sizing;
                brick.ImageAlignment = picture.ImageAlignment;
            }
            var line = control as XRLine;
            if (line != null)
            {
                brick.Rect = new RectangleF(Math.Min(0, control.WidthF), Math.Min(0, control.HeightF), Math.Abs(control.WidthF), Math.Abs(control.HeightF));
                brick.Line = line.LineDirection;
                brick.LineWidth = line.LineWidth;
            }
            var chart = control as XRChart;
            if (chart != null)
                ChartDrawing.Prepare(chart, brick, k);
            float height2 = control.HeightF;
            if (control.CanGrow || control.HeightF <= 0)
                height2 = Math.Max(height2, Math.Max(textHeight, children.Height));
            if (control.CanShrink && control is XRPanel)
                height2 = children.Height;
            if (line == null && chart == null)
                brick.Rect.Height = height2;
            var result = new Block { Height = Math.Max(height2, brick.Rect.Bottom) };
            result.Bricks.Add(brick);
            result.Append(children, 0, 0);
            return BordersOnTop(result);
        }

        private Block LayoutTable(XRTable table, float width)
        {
            var block = new Block();
            block.Bricks.Add(Frame(table, RectangleF.Empty));
            float y = 0, right = 0;
            foreach (XRTableRow row in table.Rows.ToList())
            {
                ApplyBindings(row);
                if (!row.Visible || !row.RaiseBeforePrint())
                    continue;
                var cells = new List<Block>();
                float x = 0, height = row.CanGrow ? 0 : row.HeightF;
                foreach (XRTableCell cell in row.Cells.ToList())
                {
                    ApplyBindings(cell);
                    Block content = cell.RaiseBeforePrint() ? LayoutControl(cell, cell.WidthF) : new Block { Bricks = { new Brick() } };
                    content.Bricks[0].Rect.Width = cell.WidthF;
                    if (row.CanGrow || row.HeightF <= 0)
                        height = Math.Max(height, content.Height);
                    content.Move(x, 0);
                    cells.Add(content);
                    x += cell.WidthF;
                }
                foreach (Block cell in cells)
                {
                    cell.Bricks[0].Rect.Height = height;
                    block.Append(cell, 0, y);
                }
                y += height;
                right = Math.Max(right, x);
            }
            block.Bricks[0].Rect = new RectangleF(0, 0, Math.Max(table.WidthF, right), y);
            block.Height = y;
            return BordersOnTop(block);
        }

        /// <summary>The borders of a control with content inside are drawn after that content, so it does not cover them.</summary>
        private static Block BordersOnTop(Block block)
        {
            Brick frame = block.Bricks[0];
            if (block.Bricks.Count > 1 && frame.Borders != BorderSide.None)
            {
                block.Bricks.Add(new Brick { Rect = frame.Rect, Borders = frame.Borders, BorderColor = frame.BorderColor, BorderWidth = frame.BorderWidth });
                frame.Borders = BorderSide.None;
            }
            return block;
        }

        private void SummaryText(XRLabel label, Brick brick)
        {
            SummaryScope scope;
            if (!scopes.TryGetValue(label, out scope) || scope.Closed)
            {
                brick.Text = label.GetSummaryText();
                return;
            }
            brick.LateText = new StrongBox<string>("");
            scope.Pending.Add(brick.LateText);
        }

        private static float ReportDpi(XRControl control)
        {
            for (XRControl c = control; c != null; c = c.Parent)
                if (c is XtraReport)
                    return ((XtraReport)c).ReportUnit.ToDpi();
            return 254f;
        }

        private static Brick Frame(XRControl control, RectangleF rect)
        {
            return new Brick
            {
                Rect = rect,
                Control = control,
                ForeColor = control.ForeColor,
                BackColor = control.BackColor,
                BorderColor = control.BorderColor,
                Borders = control.Borders,
                BorderWidth = control.BorderWidth,
                Alignment = control.TextAlignment,
                Padding = control.Padding,
                WordWrap = control.WordWrap || control is XRRichText
            };
        }
    }

    /// <summary>Laid-out bricks relative to a top-left origin, its height and forced page breaks.</summary>
    internal class Block
    {
        internal List<Brick> Bricks = new List<Brick>();
        internal readonly List<float> Breaks = new List<float>();
        internal float Height;

        internal void Append(Block other, float dx, float dy)
        {
            other.Move(dx, dy);
            Bricks.AddRange(other.Bricks);
            Breaks.AddRange(other.Breaks);
        }

        internal void Move(float dx, float dy)
        {
            foreach (Brick brick in Bricks)
                brick.Move(dx, dy);
            for (int i = 0; i < Breaks.Count; i++)
                Breaks[i] += dy;
        }

        internal void Scale(float factor)
        {
            if (factor == 1f)
                return;
            foreach (Brick brick in Bricks)
            {
                brick.Rect = new RectangleF(brick.Rect.X * factor, brick.Rect.Y * factor, brick.Rect.Width * factor, brick.Rect.Height * factor);
                PaddingInfo p = brick.Padding;
                brick.Padding = new PaddingInfo((int)(p.Left * factor), (int)(p.Right * factor), (int)(p.Top * factor), (int)(p.Bottom * factor));
            }
            for (int i = 0; i < Breaks.Count; i++)
                Breaks[i] *= factor;
            Height *= factor;
        }

        internal Block Copy()
        {
            var copy = new Block { Height = Height, Bricks = Bricks.Select(b => b.Clone()).ToList() };
            copy.Breaks.AddRange(Breaks);
            return copy;
        }
    }

    internal interface IOutput
    {
        void Append(Block block, bool atBottom);
        void PageBreak();
        void PushRepeat(GroupHeaderBand header, Block printed);
        void PopRepeat(GroupHeaderBand header);
    }

    /// <summary>Gathers a subreport's content into one block.</summary>
    internal class BlockOutput : IOutput
    {
        internal readonly Block Block = new Block();

        public void Append(Block block, bool atBottom)
        {
            float height = block.Height;
            Block.Append(block, 0, Block.Height);
            Block.Height += height;
        }

        public void PageBreak()
        {
            Block.Breaks.Add(Block.Height);
        }

        public void PushRepeat(GroupHeaderBand header, Block printed)
        {
        }

        public void PopRepeat(GroupHeaderBand header)
        {
        }
    }

    /// <summary>
    /// Places blocks on the root report's pages: margins and page header on each new page, group
    /// headers that repeat, a new page where a brick does not fit or a break is forced.
    /// </summary>
    internal class PageOutput : IOutput
    {
        private readonly DocumentBuilder builder;
        private readonly XtraReport report;
        private readonly float toDoc;
        private readonly List<KeyValuePair<GroupHeaderBand, Block>> repeats = new List<KeyValuePair<GroupHeaderBand, Block>>();
        private Page page;
        private float y, contentStart;

        internal PageOutput(DocumentBuilder builder, XtraReport report)
        {
            this.builder = builder;
            this.report = report;
            toDoc = PdfFonts.Dpi / report.ReportUnit.ToDpi();
        }

        private float Top { get { return report.Margins.Top; } }
        private float Bottom { get { return report.PageHeight - report.Margins.Bottom; } }

        internal void NewPage()
        {
            page = new Page(new SizeF(report.PageWidth * toDoc, report.PageHeight * toDoc));
            report.Pages.Add(page);
            foreach (Band margin in report.Bands.Where(b => b is TopMarginBand || b is BottomMarginBand).ToList())
                if (margin.Visible && margin.RaiseBeforePrint())
                    Place(builder.LayoutBand(margin, report), margin is TopMarginBand ? 0 : Bottom);
            y = Top;
            foreach (PageHeaderBand header in report.Bands.OfType<PageHeaderBand>().ToList())
                if (header.Visible && header.RaiseBeforePrint())
                    y += Place(builder.LayoutBand(header, report), y);
            foreach (var repeat in repeats)
                y += Place(repeat.Value.Copy(), y);
            contentStart = y;
        }

        private float Place(Block block, float top)
        {
            foreach (Brick brick in block.Bricks)
                Place(brick, top, page);
            return block.Height;
        }

        private void Place(Brick brick, float top, Page target)
        {
            brick.Move(report.Margins.Left, top);
            brick.Rect = new RectangleF(brick.Rect.X * toDoc, brick.Rect.Y * toDoc, brick.Rect.Width * toDoc, brick.Rect.Height * toDoc);
            if (toDoc != 1f)
            {
                PaddingInfo p = brick.Padding;
                brick.Padding = new PaddingInfo((int)(p.Left * toDoc), (int)(p.Right * toDoc), (int)(p.Top * toDoc), (int)(p.Bottom * toDoc));
            }
            target.Bricks.Add(brick);
        }

        /// <summary>Bricks are placed top down but keep the block's drawing order on their page.</summary>
        public void Append(Block block, bool atBottom)
        {
            if (atBottom && y + block.Height <= Bottom)
                y = Bottom - block.Height;
            float origin = y, shift = 0;
            var breaks = block.Breaks.OrderBy(b => b).ToList();
            var placed = new List<Tuple<int, Page, float>>();
            foreach (int i in Enumerable.Range(0, block.Bricks.Count).OrderBy(i => block.Bricks[i].Rect.Top).ToList())
            {
                Brick brick = block.Bricks[i];
                while (breaks.Count > 0 && breaks[0] <= brick.Rect.Top)
                {
                    if (origin + breaks[0] - shift > contentStart)
                    {
                        NewPage();
                        origin = y;
                        shift = breaks[0];
                    }
                    breaks.RemoveAt(0);
                }
                float top = origin + brick.Rect.Top - shift;
                if (top + brick.Rect.Height > Bottom && top > contentStart + 0.5f && brick.Rect.Height <= Bottom - Top)
                {
                    NewPage();
                    origin = y;
                    shift = brick.Rect.Top;
                }
                placed.Add(Tuple.Create(i, page, origin - shift));
            }
            foreach (var p in placed.OrderBy(p => p.Item1))
                Place(block.Bricks[p.Item1], p.Item3, p.Item2);
            y = origin + block.Height - shift;
            if (breaks.Any(b => b < block.Height))
                PageBreak();
        }

        public void PageBreak()
        {
            if (y > contentStart)
                NewPage();
        }

        public void PushRepeat(GroupHeaderBand header, Block printed)
        {
            repeats.Add(new KeyValuePair<GroupHeaderBand, Block>(header, printed));
        }

        public void PopRepeat(GroupHeaderBand header)
        {
            repeats.RemoveAll(r => r.Key == header);
        }
    }

    /// <summary>A report chart drawn plainly: a row per point with its argument and a bar over the value range, and a legend.</summary>
    internal static class ChartDrawing
    {
        private static readonly Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray };

        internal static void Prepare(XRChart chart, Brick brick, float k)
        {
            var series = chart.Series.Where(s => s.Visible).ToList();
            var points = series.SelectMany((s, n) => s.Points.Select(p => new { Series = s, Index = n, Point = p })).ToList();
            Font font = chart.Font;
            float lineHeight = PdfFonts.LineHeight(font);
            if (brick.Rect.Height <= 0)
                brick.Rect.Height = (points.Count + 1) * lineHeight * 1.5f * k;
            bool legend = chart.Legend.Visibility != DefaultBoolean.False && series.Count > 0;
            double min = points.SelectMany(p => p.Point.Values.Length > 1 ? p.Point.Values : new[] { 0d }.Concat(p.Point.Values)).DefaultIfEmpty(0).Min();
            double max = points.SelectMany(p => p.Point.Values).DefaultIfEmpty(1).Max();
            brick.Custom = (canvas, r) =>
            {
                float legendWidth = legend ? series.Max(s => PdfFonts.MeasureText(s.Name, font).Width) + 80 : 0;
                float labelWidth = points.Select(p => PdfFonts.MeasureText(Convert.ToString(p.Point.Argument), font).Width).DefaultIfEmpty(0).Max() + 20;
                float barLeft = r.Left + labelWidth, barWidth = Math.Max(1, r.Width - labelWidth - legendWidth - 20);
                float row = points.Count > 0 ? r.Height / points.Count : 0;
                for (int i = 0; i < points.Count; i++)
                {
                    var p = points[i];
                    float top = r.Top + i * row;
                    canvas.DrawText(Convert.ToString(p.Point.Argument), font, Color.Black, r.Left, top + (row - lineHeight) / 2);
                    double from = p.Point.Values.Length > 1 ? p.Point.Values[0] : 0, to = p.Point.Values.LastOrDefault();
                    float x1 = barLeft + (float)((from - min) / Math.Max(max - min, 1e-9) * barWidth);
                    float x2 = barLeft + (float)((to - min) / Math.Max(max - min, 1e-9) * barWidth);
                    canvas.FillRect(new RectangleF(x1, top + row * 0.2f, Math.Max(2, x2 - x1), row * 0.6f), palette[p.Index % palette.Length]);
                    if (p.Series.LabelsVisibility != DefaultBoolean.False && !string.IsNullOrEmpty(p.Series.Label.TextPattern))
                        canvas.DrawText(LabelText(p.Series, p.Point), font, Color.Black, x1 + 10, top + (row - lineHeight) / 2);
                }
                if (legend)
                    for (int n = 0; n < series.Count; n++)
                    {
                        float top = r.Top + n * lineHeight * 1.2f;
                        canvas.FillRect(new RectangleF(r.Right - legendWidth, top + lineHeight * 0.2f, 40, lineHeight * 0.6f), palette[n % palette.Length]);
                        canvas.DrawText(series[n].Name, font, Color.Black, r.Right - legendWidth + 60, top);
                    }
            };
        }

        private static string LabelText(Series series, SeriesPoint point)
        {
            string Value(int i) => point.DateTimeValues != null ? point.DateTimeValues[i].ToShortDateString() : point.Values[i].ToString(CultureInfo.CurrentCulture);
            string text = series.Label.TextPattern.Replace("{A}", Convert.ToString(point.Argument)).Replace("{S}", series.Name);
            if (point.Values.Length > 0)
                text = text.Replace("{V1}", Value(0)).Replace("{V}", Value(0));
            if (point.Values.Length > 1)
                text = text.Replace("{V2}", Value(1));
            return text;
        }
    }
}
