/*
 * Builds a DevExpress report at run time and lets callers place text, numbers, rich text,
 * barcodes, images, lines, rectangles, checkboxes and panels on it. The constructor creates the
 * bands and a separate cover-page report, with lengths kept in tenths of a millimetre. Most Print
 * and Set methods take millimetres and multiply by 10. New controls go to the active section
 * through AddToActiveBand, which passes them on to the active detail report when one is set.
 * BeforePrint handlers fix panel sizes and positions once content is known, AfterPrint puts the
 * cover pages in front, and StartPrint copies paper source, page range and copies to the printer.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

using DevExpress.XtraReports.UI;

using DevExpress.XtraPrinting;
using System.Linq;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPrinting.BarCode;
using System.Drawing.Printing;
using Melrefen.Common.DataSource;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace PrintSystem
{
	#region class MelrefenRapport
	/// <summary>
	/// All layout values inside the report are tenths of a millimetre, because the constructor sets
	/// ReportUnit to TenthsOfAMillimeter; millimetre-based members divide or multiply by 10 at
	/// their boundary.
	/// </summary>
	public class MelrefenRapport : XtraReport
	{
        #region Fields
        /// <summary>
        /// RawKind value that StartPrint compares with the printer's paper sources; when nothing
        /// matches, the printer's default source is kept.
        /// </summary>
        private int m_PaperSource;
        /// <summary>
        /// Start of the page range for StartPrint: -1 prints only the last page, and 0 together
        /// with m_ToPage 0 leaves the printer's range as it is.
        /// </summary>
        private int m_FromPage;
        /// <summary>
        /// End of the page range; 0 while m_FromPage is non-zero means up to the printer's
        /// MaximumPage.
        /// </summary>
        private int m_ToPage;
        /// <summary>
        /// Copy count written to PrinterSettings.Copies on every StartPrint.
        /// </summary>
        private Int16 m_NumberOfCopies;
        /// <summary>
        /// Helper created in the constructor around this report; it supplies the default font, the
        /// colours and the text width measurement used for labels.
        /// </summary>
        protected PrintBasicSystem m_printSystem;
        /// <summary>
        /// Band or panel that receives new controls while no detail report is active; the
        /// constructor points it at the detail band.
        /// </summary>
        protected XRControl m_activeSection;
        /// <summary>
        /// Panel that PrintTopTextField, PrintReportHeader and AdjustRelativePosition write into
        /// and read lastLabel from; SetActiveSection and PanelFinish reset it to null.
        /// </summary>
        protected TopTextPanel m_activeTopTextPanel;
        /// <summary>
        /// Set by SetActivePanel only while the active section is a DetailBand.
        /// </summary>
        protected XRPanel m_activeDetailPanel;
        /// <summary>
        /// Assigned only in InitializeComponent; the constructor creates its own bands instead.
        /// </summary>
        private TopMarginBand topMarginBand1;
        private DetailBand detailBand1;
        private BottomMarginBand bottomMarginBand1;

        /// <summary>
        /// When not null, SetActiveSection, SetActivePanel and AddToActiveBand pass their work to
        /// this detail report instead of this report.
        /// </summary>
        protected MelrefenDetailReport m_ActiveDetailReport;

        /// <summary>
        /// Separate report for the cover page; MelrefenRapport_AfterPrint renders it and puts its
        /// pages in front of this report's pages.
        /// </summary>
        public XtraReport FrontPageReport { get; } = new XtraReport();
        /// <summary>
        /// Panel in the cover report's detail band that callers fill; while it has no controls, no
        /// cover pages are added.
        /// </summary>
        public XRPanel FrontPage { get; } = new XRPanel();
        /// <summary>
        /// Top panel of the three stacked in the report header; AddForcedHeader appends labels to
        /// it one below the other.
        /// </summary>
        public XRPanel ForcedHeadersSection { get; } = new XRPanel();
        /// <summary>
        /// Middle report-header panel, moved below ForcedHeadersSection just before printing.
        /// </summary>
        public XRPanel HeaderFirstPageSection { get; } = new XRPanel();
        /// <summary>
        /// Bottom report-header panel, moved below HeaderFirstPageSection just before printing.
        /// </summary>
        public XRPanel QueryInfoSection { get; } = new XRPanel();
        /// <summary>
        /// Angir hvorvidt footeren skal utelates på siste side.
        /// </summary>
        protected bool m_SuppressFooterOnLastPage;
        /// <summary>
        /// Checked by BottomMarginBand_PrintOnPage for page index 0; the constructor sets it to
        /// false and the last-page flag to true.
        /// </summary>
        protected bool m_SuppressFooterOnFirstPage;
        #endregion

        #region constructor
        public MelrefenRapport()
		{
            // Bands are added between BeginUpdate and EndUpdate, so the layout changes are applied
            // as one batch.
            BeginUpdate();
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Bands.Add(new TopMarginBand());

            PageHeaderBand pageHeader = new PageHeaderBand();
            Bands.Add(pageHeader);
            // The page header is left off any page that carries the report footer; with height 0
            // it takes no space until controls are added to it.
            pageHeader.PrintOn = PrintOnPages.NotWithReportFooter;
            pageHeader.HeightF = 0;

            DetailBand detail = new DetailBand();
            Bands.Add(detail);


            ReportFooterBand footer = new ReportFooterBand();
            Bands.Add(footer);
            footer.HeightF = 0;
            // PrintAtBottom places the report footer at the foot of the last page; Rfb_BeforePrint
            // sets its height from its controls.
            footer.PrintAtBottom = true;
            footer.BeforePrint += Rfb_BeforePrint;

            Bands.Add(new BottomMarginBand());
            PrintProgress += MelrefenRapportPrintProgress;
            this.AfterPrint += MelrefenRapport_AfterPrint;
            // The helper is built after the bands exist and before any Print method is called,
            // because SetLabelProperties and the colour fallbacks depend on it.
            m_printSystem = new PrintBasicSystem(this);
            // The detail band is the default target for AddToActiveBand until SetActiveSection or
            // a detail report changes it.
            this.m_activeSection = detail;
            // InitReportHeaderBand looks this band up by kind and casts it, so the band has to be
            // added before that call.
            var reportHeaderBand = new ReportHeaderBand();
            Bands.Add(reportHeaderBand);
            reportHeaderBand.HeightF = 0;
            EndUpdate();


            // The cover page is a separate report with one detail band that holds the FrontPage
            // panel. It is printed and merged in MelrefenRapport_AfterPrint.
            FrontPageReport.BeginUpdate();
            FrontPageReport.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            var fpDB = new DetailBand();
            FrontPageReport.Bands.Add(fpDB);
            FrontPageReport.EndUpdate();
            // The cover panel goes into the cover report's only detail band at the top-left
            // corner, starting at height 0 and growing with its content.
            FrontPageReport.Bands[BandKind.Detail].Controls.Add(this.FrontPage);
            FrontPage.LocationF = new System.Drawing.PointF(0F, 0F);
            FrontPage.HeightF = 0;
            FrontPage.CanGrow = true;
            // DetailBand_BeforePrint resizes the cover panel each time the cover report prints.
            fpDB.BeforePrint += DetailBand_BeforePrint;

            // This has to run after the ReportHeaderBand is added; otherwise the lookup returns
            // null and setting its height throws.
            InitReportHeaderBand();

            // StartPrint runs when the printing system sends the document to a printer, and
            // applies paper source, page range and copies there.
            this.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(StartPrint);
            // By default the bottom-margin footer controls are hidden on the last page and shown
            // on the first.
            m_SuppressFooterOnLastPage = true;
            m_SuppressFooterOnFirstPage = false;
        }

        /// <summary>
        /// Reads each footer control's TopF as an upward distance, turns it into a downward offset
        /// from a shared baseline and sizes the band to fit. With no controls, both maxima stay 0
        /// and the footer gets height 0.
        /// </summary>
        private void Rfb_BeforePrint(object sender, PrintEventArgs e)
        {
            var rfb = sender as ReportFooterBand;
            if(rfb != null)
            {
                float MaxHeight = 0;
                float MaxOver = 0;
                // find links most overskrive and maks høyde
                foreach (XRControl xc in rfb.Controls)
                {
                    // MaxOver becomes the largest of any control's height or top, and MaxHeight
                    // the largest amount by which a control's height exceeds its top.
                    float bt = Math.Max(xc.HeightF, xc.TopF);
                    if (bt > MaxOver)
                        MaxOver = bt;
                    if(xc.HeightF > xc.TopF)
                    {
                        float dist = xc.HeightF - xc.TopF;
                        if (dist > MaxHeight)
                            MaxHeight = dist;
                    }
                }
                // The band height is the baseline MaxOver plus the deepest overhang MaxHeight.
                MaxOver +=  MaxHeight;
                foreach (XRControl xc in rfb.Controls)
                {                   
                    // New top equals the old MaxOver minus the old top. Example: A (top 0, height
                    // 50) and B (top 100, height 30) give MaxOver 100 and MaxHeight 50, then 150.
                    // A moves to 100 and ends at 150, B moves to 0, and the band is 150 high.
                    xc.TopF = MaxOver - MaxHeight - xc.TopF;
                }
                rfb.HeightF = MaxOver;
            }
        }
        private void DetailBand_BeforePrint(object sender, PrintEventArgs e)
        {
            // The cover panel first shrinks or grows around its children, then spans the full page
            // width of the cover report.
            FrontPage.FitToContent();
            FrontPage.WidthF = FrontPageReport.PageWidth;
        }

        /// <summary>
        /// Runs after this report's document is built. It creates the cover report's document and
        /// puts its pages at the front, but only when FrontPage holds controls.
        /// </summary>
        private void MelrefenRapport_AfterPrint(object sender, EventArgs e)
        {
            if (this.FrontPage.Controls.Count > 0)
            {

                FrontPageReport.CreateDocument();
                // Page numbering continues across the combined page list once the cover pages are
                // added.
                this.PrintingSystem.ContinuousPageNumbering = true;
                // When a table of contents is shown, this report's first page is removed before
                // the cover pages are inserted.
                if(TableOfContents.Visible)
                    this.Pages.RemoveAt(0);
                // Pages are walked in reverse and each is inserted at index 0, so the cover keeps
                // its order. Cover pages 1 and 2 are inserted as 2 and then 1, which leaves 1, 2
                // in front of the report.
                foreach (var page in FrontPageReport.Pages.Reverse<DevExpress.XtraPrinting.Page>())
                    this.Pages.Insert(0, page);
            }
        }

        /// <summary>
        /// Places the three header panels in the report header and creates the table of contents
        /// hidden, so TableOfContents is not null for MelrefenRapport_AfterPrint even if
        /// PrintTableOfContents is never called.
        /// </summary>
        private void InitReportHeaderBand()
        {
            var rhb = (ReportHeaderBand)this.Bands[BandKind.ReportHeader];
            rhb.HeightF = 0;

            TableOfContents = new XRTableOfContents();
            TableOfContents.Visible = false; 

            rhb.Controls.Add(ForcedHeadersSection);
            ForcedHeadersSection.LocationF = new System.Drawing.PointF(0F, 0F);
            ForcedHeadersSection.HeightF = 0;
            ForcedHeadersSection.CanGrow = true;

            rhb.Controls.Add(HeaderFirstPageSection);
            // The tops 0, 2 and 4 hold only until the BeforePrint handler below stacks the panels
            // by their real heights.
            HeaderFirstPageSection.LocationF = new System.Drawing.PointF(0F, 2F);
            HeaderFirstPageSection.HeightF = 0;
            HeaderFirstPageSection.CanGrow = true;

            rhb.Controls.Add(QueryInfoSection);
            QueryInfoSection.LocationF = new System.Drawing.PointF(0F, 4F);
            QueryInfoSection.HeightF = 0;
            QueryInfoSection.CanGrow = true;

            // Runs before the report header prints: fits each panel to its content, stretches each
            // to the printable width and stacks them so each starts at the previous one's bottom.
            rhb.BeforePrint += (object s, PrintEventArgs e) => {

                this.ForcedHeadersSection.FitToContent();
                this.HeaderFirstPageSection.FitToContent();
                this.QueryInfoSection.FitToContent();

                // PrintableWidth is in tenths of a millimetre, the same unit as WidthF, so no
                // conversion is needed.
                this.ForcedHeadersSection.WidthF = this.PrintableWidth();
                this.HeaderFirstPageSection.WidthF = this.PrintableWidth();
                this.QueryInfoSection.WidthF = this.PrintableWidth();

                // The order matters: HeaderFirstPageSection has to be placed before
                // QueryInfoSection reads its BottomF.
                this.HeaderFirstPageSection.TopF = this.ForcedHeadersSection.BottomF;
                this.QueryInfoSection.TopF = this.HeaderFirstPageSection.BottomF;

                //hvis reportheaderband ikke har flere controls en element med forcedheaders, headersection og enq elementet - stop utskriften av reportheader-bandet
                if (rhb.Controls.Count <= 3)
                {
                    // The header band is cancelled only when it holds just the three panels and
                    // all are empty. A table of contents added by PrintTableOfContents raises the
                    // count above three and keeps the band printing.
                    if ((ForcedHeadersSection.Controls.Count == 0)
                        && (HeaderFirstPageSection.Controls.Count == 0)
                        && (QueryInfoSection.Controls.Count == 0))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (FrontPage.Controls.Count > 0)
                    TableOfContents.LocationF = new System.Drawing.PointF(0F, 0F);
            };

        }
        #endregion

        #region Properties
        /// <summary>
        /// Created hidden in InitReportHeaderBand; PrintTableOfContents makes it visible and adds
        /// it to the report header.
        /// </summary>
        public XRTableOfContents TableOfContents { get; set; }
        public BottomMarginBand BottomMargin
        {
            // The as cast returns null when the report has no BottomMarginBand.
            get { return this.Bands[BandKind.BottomMargin] as BottomMarginBand; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hooked to PrintingSystem.StartPrint in the constructor; adjusts the outgoing
        /// PrintDocument from the stored paper source, page range and copy fields.
        /// </summary>
        protected void StartPrint(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
        {
            // The first source whose RawKind equals m_PaperSource becomes the default page source,
            // and the loop stops there.
            for (int i = 0; i < e.PrintDocument.PrinterSettings.PaperSources.Count; i++)
            {
                if (e.PrintDocument.PrinterSettings.PaperSources[i].RawKind == m_PaperSource)
                {
                    e.PrintDocument.DefaultPageSettings.PaperSource = e.PrintDocument.PrinterSettings.PaperSources[i];
                    break;
                }
            }

            // -1 selects the last page only: FromPage and ToPage both become the printer's
            // MaximumPage.
            if (m_FromPage == -1)
            {
                e.PrintDocument.PrinterSettings.FromPage = e.PrintDocument.PrinterSettings.MaximumPage;
                e.PrintDocument.PrinterSettings.ToPage = e.PrintDocument.PrinterSettings.MaximumPage;
            }
            else if (m_FromPage != 0 || m_ToPage != 0)
            {
                e.PrintDocument.PrinterSettings.FromPage = m_FromPage;

                if (m_ToPage == 0)
                    e.PrintDocument.PrinterSettings.ToPage = e.PrintDocument.PrinterSettings.MaximumPage;
                else
                    e.PrintDocument.PrinterSettings.ToPage = m_ToPage;
            }
            e.PrintDocument.PrinterSettings.Copies = m_NumberOfCopies;
        }

        /// <summary>
        /// AddToActiveBand attaches this to controls it places in a TopMarginBand; it hides such a
        /// control on the first page, index 0.
        /// </summary>
        void TopMarginBand_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if(e.PageIndex == 0)
                e.Cancel = true;
        }
        /// <summary>
        /// RawKind of the wanted printer paper source, read in StartPrint.
        /// </summary>
        public int PaperSource
        {
            get
            {
                return m_PaperSource;
            }
            set
            {
                m_PaperSource = value;
            }
        }

        /// <summary>
        /// -1 means last page only; see StartPrint for how 0 is handled.
        /// </summary>
        public int FromPage
        {
            get
            {
                return m_FromPage;
            }
            set
            {
                m_FromPage = value;
            }
        }

        public int ToPage
        {
            get
            {
                return m_ToPage;
            }
            set
            {
                m_ToPage = value;
            }
        }

        public Int16 NumberOfCopies
        {
            get
            {
                return m_NumberOfCopies;
            }
            set
            {
                m_NumberOfCopies = value;
            }
        }

        /// <summary>
        /// Read by BottomMarginBand_PrintOnPage while pages are generated, so it has to be set
        /// before the document is created.
        /// </summary>
        public bool SuppressFooterOnLastPage
        {
            get { return m_SuppressFooterOnLastPage ; }
            set { m_SuppressFooterOnLastPage = value; }
        }

        public bool SuppressFooterOnFirstPage
        {
            get { return m_SuppressFooterOnFirstPage; }
            set { m_SuppressFooterOnFirstPage = value; }
        }

        public PrintBasicSystem PrintSystem { get { return m_printSystem; } }

        public XRControl ActiveSection
        {
            get { return m_activeSection; }
        }

        public MelrefenDetailReport ActiveDetailReport
        {
            get { return m_ActiveDetailReport; }
        }

        /// <summary>
        /// Adds a new detail report band and makes it the active target, so later AddToActiveBand,
        /// SetActiveSection and SetActivePanel calls go to it until EndDetailReport.
        /// </summary>
        public MelrefenDetailReport CreateDetailReport(string reportName)
        {
            var dr = new MelrefenDetailReport(this,reportName);
            Bands.Add(dr);
            m_ActiveDetailReport = dr;
            return dr;
        }

        public RegisterRapport CreateRegisterRapport(string reportName, IRegisterDataSource dataSource)
        {
            var rr = new RegisterRapport(this, reportName, dataSource);
            this.m_ActiveDetailReport = rr;
            // Sorting is set up from this report's BeforePrint, which runs when the report starts
            // building its document.
            this.BeforePrint += (s, e) => { rr.InitSorting(); };
            return rr;
        }
        /// <summary>
        /// Becomes the active detail report in the same way as CreateDetailReport.
        /// </summary>
        public GridRapport CreateGridRapport(string reportName)
        {
            var gr = new GridRapport(this, reportName);
            this.m_ActiveDetailReport = gr;
            return gr;
        }

        /// <summary>
        /// Leaves m_ActiveDetailReport unchanged.
        /// </summary>
        public SpesReport CreateSpesReport(ISpesDataSource dataSource, ISpesTotals totals)
        {
            return new SpesReport(this, dataSource, totals);
        }

        /// <summary>
        /// Created with an empty report name and does not change the active detail report.
        /// </summary>
        public ChartReport CreateChartReport()
        {
            return new ChartReport(this, "");
        }



        public void EndDetailReport()
        {
            EndDetailReport(m_ActiveDetailReport);
        }

        /// <summary>
        /// Ends the given detail report if it is not null, then sends new controls back to this
        /// report's detail band, whichever detail report was active before.
        /// </summary>
        public void EndDetailReport(MelrefenDetailReport detailReport)
        {
            if (detailReport != null)
                detailReport.EndPrint();
            // Cleared first, so the section is set here and not forwarded to the detail report.
            m_ActiveDetailReport = null;
            this.SetActiveSection(this.Bands[DevExpress.XtraReports.UI.BandKind.Detail]);
        }

        /// <summary>
        /// Set all margins
        /// </summary>
        /// <param name="Top">Top margin in mm</param>
        /// <param name="Bottom">Bottom margin in mm</param>
        /// <param name="Left">Left margin in mm</param>
        /// <param name="Right">Right margin in mm</param>
        public virtual void SetMargins(int Top, int Bottom, int Left, int Right)
        {
            // Band heights and Margins are set from the same millimetre values: Top 15 gives a top
            // margin band 150 high and Margins.Top 150.
            this.Bands[BandKind.TopMargin].HeightF = Top * 10;
            this.Bands[BandKind.BottomMargin].HeightF = Bottom * 10;
            this.Margins.Left = Left * 10;
            this.Margins.Right = Right * 10;
            this.Margins.Bottom = Bottom *10;
            this.Margins.Top = Top * 10;
            this.VerticalContentSplitting = VerticalContentSplitting.Smart;
        }

        /// <summary>
        /// Returns the page height in mm 
        /// </summary>
        /// <returns>double</returns>
        public double GetPageHeight()
        {
            // PageHeight is in tenths of a millimetre; a PageHeight of 2970 returns 297.0.
            return PageHeight / 10.0;
        }
        /// <summary>
        /// Returns the page width mm
        /// </summary>
        /// <returns>double</returns>
        public double GetPageWidth()
        {
            return PageWidth / 10.0;
        }

        /// <summary>
        /// Returns the header height in mm
        /// </summary>
        /// <returns>Page header height in mm</returns>
        public double GetPageHeaderHeight()
        {
            // Stays 0 until controls or code give the page header a height, because the
            // constructor creates it with height 0.
            return this.Bands[BandKind.PageHeader].HeightF / 10.0;
        }

        /// <summary>
        /// Returns the top margin in 1/10 of mm
        /// </summary>
        /// <returns>top margin</returns>
        private float GetTopMargin_()
        {
            // Reads the height of the top margin band, which SetMargins sets and SetTopMargin does
            // not change.
            return Bands[BandKind.TopMargin].HeightF;
        }

        public double GetTopMargin()
        {
            return GetTopMargin_() / 10.0;
        }

        public void SetTopMargin(double margin)
        {
            // The cast truncates: 12.37 mm becomes 123 tenths, not 124.
            this.Margins.Top = (int)(margin * 10);
        }

        private int GetLeftMargin_()
        {
            // Value in tenths of a millimetre, as set by SetMargins or SetLeftMargin.
            return this.Margins.Left;
        }

        /// <summary>
        /// Returns the left margin in mm
        /// </summary>
        /// <returns>Left margin in mm</returns>
        public double GetLeftMargin()
        {
            return GetLeftMargin_()/10.0;
        }

        /// <summary>
        /// Set left margin to the width in mm param
        /// </summary>
        /// <param name="margin">width in mm</param>
        public void SetLeftMargin(double margin)
        {
            // Truncated like SetTopMargin: 7.99 mm gives 79.
            this.Margins.Left = (int)(margin * 10);
        }

        private int GetRightMargin_()
        {
            return Margins.Right;
        }

        /// <summary>
        /// Returns the right margin in mm
        /// </summary>
        /// <returns>Right margin in mm</returns>
        public double GetRightMargin()
        {
            return GetRightMargin_()/10.0;
        }
        public void SetRightMargin(double margin)
        {
            this.Margins.Right = (int)(margin * 10);
        }

        private float GetBottomMargin_()
        {
            // Reads the bottom margin band's height, which SetMargins sets and SetBottomMargin
            // does not change.
            return Bands[BandKind.BottomMargin].HeightF;
        }

        public double GetBottomMargin()
        {
            return GetBottomMargin_()/10.0;
        }

        public void SetBottomMargin(double margin)
        {
            // Writes Margins.Bottom only, truncated to whole tenths.
            this.Margins.Bottom = (int)(margin * 10);
        }

        /// <summary>
        /// Finner utskrivbar bredde mellom venstre og høyre marg i 1/10 mm.
        /// </summary>
        /// <returns></returns>
        private int PrintableWidth()
        {
            // Example: PageWidth 2100 with left margin 200 and right margin 150 gives 1750, that
            // is 175 mm.
            return PageWidth - Margins.Left - Margins.Right;
        }

        public double GetPrintableWidth()
        {
            return PrintableWidth() / 10.0;
        }


        /// <summary>
        /// Setter aktiv seksjon, eller sender den videre til aktiv detaljrapport.
        /// Se også SetActivePanel
        /// </summary>
        /// <param name="section"></param>
        public void SetActiveSection(XRControl section)
        {
            if (m_ActiveDetailReport != null)
            {
                m_ActiveDetailReport.SetActiveSection(section);
            }
            else
            {
                // Switching section drops the active top text panel, so top text fields have to be
                // given a new panel afterwards.
                m_activeTopTextPanel = null;
                m_activeSection = section;
            }
        }

        /// <summary>
        /// Legg et element til memberen m_activeSection
        /// Denne må settes med SetActiveSection(PageHeader);
        /// </summary>
        /// <param name="c">XRControl</param>
        public void AddToActiveBand(XRControl c)
        {
            if (m_ActiveDetailReport != null)
            {
                m_ActiveDetailReport.AddToActiveBand(c);
            }
            else if (m_activeSection != null)
            {
                m_activeSection.Controls.Add(c);
                // The new control is moved to index 0 of the section's Controls collection.
                m_activeSection.Controls.SetChildIndex(c, 0);
                // Controls in a TopMarginBand are hidden on the first page, and those in a
                // BottomMarginBand on the first or last page according to the suppress flags.
                if (m_activeSection is TopMarginBand)
                {
                    c.PrintOnPage += new PrintOnPageEventHandler(TopMarginBand_PrintOnPage);
                }

                if (m_activeSection is BottomMarginBand)
                {
                    c.PrintOnPage += new PrintOnPageEventHandler(BottomMarginBand_PrintOnPage);
                }
            }
        }

        /// <summary>
        /// The last page is PageCount minus 1. On a one-page report both checks apply to page 0, so
        /// either flag hides the control.
        /// </summary>
        private void BottomMarginBand_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if (e.PageIndex == e.PageCount-1 && SuppressFooterOnLastPage)
                e.Cancel = true;
            if (e.PageIndex == 0 && SuppressFooterOnFirstPage)
                e.Cancel = true;
        }
        /// <summary>
        /// Setter aktivt top text panel
        /// </summary>
        /// <param name="panel">TopTextPanel</param>
        public void SetActivePanel(TopTextPanel panel)
        {
            this.m_activeTopTextPanel = panel;
        }

        /// <summary>
        /// Setter aktivt panel
        /// </summary>
        /// <param name="pnl">XRPanel</param>
        public void SetActivePanel(XRPanel pnl)
        {
            if (m_ActiveDetailReport != null)
            {
                m_ActiveDetailReport.SetActivePanel(pnl);
            }
            else
            {
                if (m_activeSection is DetailBand)
                    m_activeDetailPanel = pnl;
                else if (pnl == null)
                    this.m_activeTopTextPanel = null;
            }
        }

        void MelrefenRapportPrintProgress(object sender, PrintProgressEventArgs e)
        {
        }

        /// <summary>
        /// Stacks labels in ForcedHeadersSection with a gap of 1 between them. A first label 40
        /// high sits at 0 and makes the section 40 high; the next sits at 41, and with the same
        /// height the section becomes 81 high.
        /// </summary>
        public void AddForcedHeader(string text, ReportAppearance appearance)
        {
            var lbl = new XRLabel();
            lbl.Text = text;
            lbl.SetAppearance(appearance);
            
            float topHeight = this.ForcedHeadersSection.Controls.Count == 0 ? 0 : this.ForcedHeadersSection.BottomF + 1;
            this.ForcedHeadersSection.Controls.Add(lbl);
            lbl.TopF = topHeight;
            // The label is sized to the measured text, using the report font when the appearance
            // has none.
            lbl.SizeF = this.MeasureString(text, appearance.Font ?? Font);
            this.ForcedHeadersSection.HeightF = lbl.BottomF;
        }
        /// <summary>
        /// Creates new centered XRLabel 
        /// </summary>
        /// <param name="topTxtFldParm"></param>
        /// <returns></returns>
        public XRLabel PrintStringCentered(TopTextFieldParameters topTxtFldParm)
        {
            // Builds a centred, unwrapped label 5 mm from the left edge of the active section, at
            // the parameters' TopF in millimetres.
            float width;

            // The measured width is in tenths of a millimetre and is divided by 10 because
            // PrintString expects millimetres. A measurement of 420 gives 42 mm, which becomes a
            // label 420 wide again.
            width = topTxtFldParm.WidthF > 0 ? topTxtFldParm.WidthF : this.RootReport.MeasureString(topTxtFldParm.Tekst, topTxtFldParm.font).Width /10;

            var lbl =  PrintString(topTxtFldParm.TopF, 5, topTxtFldParm.Tekst, width, true);
            if(lbl != null)
            {
                lbl.Font = topTxtFldParm.font != null ? topTxtFldParm.font : topTxtFldParm.font;
                // An empty or transparent foreground falls back to the print system colour; an
                // empty or transparent background stays transparent.
                lbl.ForeColor = (topTxtFldParm.foreColor.IsEmpty || topTxtFldParm.foreColor == Color.Transparent) ? m_printSystem.GetForegroundColor() : topTxtFldParm.foreColor;
                lbl.BackColor = (topTxtFldParm.backColor.IsEmpty || topTxtFldParm.backColor == Color.Transparent) ? Color.Transparent : topTxtFldParm.backColor;
                lbl.Borders = (topTxtFldParm.border)? BorderSide.All : BorderSide.None;

                lbl.WordWrap = false;
                lbl.TextAlignment = TextAlignment.MiddleCenter;
            }
            return lbl;
        }

        /// <summary>
        /// Lager tekst element til utskriftklar-horisontal tekst 
        /// med den gitte fonten
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="vpos"></param>
        /// <param name="hpos"></param>
        /// <param name="txt"></param>
        /// <param name="wdt"></param>
        /// <param name="wrapText"></param>
        private void SetLabelProperties(XRLabel lbl, double vpos, double hpos, string txt, double wdt, bool wrapText)
        {
            lbl.LocationF = new System.Drawing.PointF((float)hpos * 10, (float)vpos * 10);
            lbl.Text = txt;
            lbl.Font = m_printSystem.GetFont();
            lbl.ForeColor = m_printSystem.GetForegroundColor();
            lbl.BackColor = m_printSystem.GetBackgroundColor();
            lbl.HeightF = this.MeasureString(txt, lbl.Font).Height; 
            lbl.WordWrap = wrapText;
            if (wdt > 0)
                lbl.WidthF = (float)(wdt) * 10;
            else
                lbl.WidthF = (float)m_printSystem.GetTextWidth(lbl.Text, lbl.Font);
        }

        /// <summary>
        /// Oppretter tekst element til utskriftklar-horisontal tekst
        /// </summary>
        /// <param name="vpos"></param>
        /// <param name="hpos"></param>
        /// <param name="txt"></param>
        /// <param name="wdt"></param>
        /// <param name="wrapText"></param>
        /// <returns></returns>
        public XRLabel PrintString(double vpos, double hpos, string txt, double wdt, bool  wrapText = true)
        {
            if (m_activeSection != null)
            {
                XRLabel lbl = new XRLabel();
                // The label is added before its properties are set, so it lands at index 0 of the
                // active section or in the active detail report.
                this.AddToActiveBand(lbl);
                SetLabelProperties(lbl, vpos, hpos, txt, wdt, wrapText);
                lbl.KeepTogether = true;
                // These replace the background colour SetLabelProperties took from the print
                // system with Transparent, and remove borders.
                lbl.Borders = BorderSide.None;
                lbl.BackColor = Color.Transparent;
                return lbl;
            }
            else
                return null;
        }
        public XRLabel PrintString(double vpos, double hpos, string txt)
        {
            return PrintString(vpos, hpos, txt, 0, true);
        }

        public XRLabel PrintNumber(double vpos, double hpos, decimal val, double wdt, int antallDesimaler)
        {
            // The decimals count becomes a standard N format: 2 gives N2, so 1234.5 prints with
            // group separators and two decimals in the current culture.
            string format = String.Format("N{0}", antallDesimaler);
            return PrintNumber(vpos,hpos,val,wdt, format);
        }

        public XRLabel PrintNumber(double vpos, double hpos, decimal val, double wdt, string format)
        {
            XRLabel lbl;
            // Number labels are right-aligned so digits line up in a column; a null label means
            // there is no active section.
            lbl = PrintString(vpos, hpos, val.ToString(format), wdt, true);
            if (lbl != null)
                lbl.TextAlignment = TextAlignment.MiddleRight;
            return lbl;
        }

        /// <summary>
        /// Splits an RTF document at form-feed characters. Each piece becomes RTF of its own, and
        /// the form feeds themselves are left out. With no form feed there is one piece holding the
        /// whole document, two form feeds give three pieces, and a form feed at the very start
        /// gives an empty first piece.
        /// </summary>
        public List<RtfSplitObject> RichSplitPageBreaks(string rtfText)
        {
            
            var formatProvider = new RichEditDocumentServer();
            formatProvider.RtfText = rtfText;

            // Sideskift-tegnet (form feed)
            var strSearch = '\f'.ToString();

            // Find all text occurrences and return their ranges. 
            var ranges = formatProvider.Document.FindAll(strSearch, DevExpress.XtraRichEdit.API.Native.SearchOptions.None);

            // The first piece starts at the start of the first paragraph; each later piece starts
            // at the end of the previous match.
            var startPos = formatProvider.Document.Paragraphs[0].Range.Start;
            var splitPages = new List<RtfSplitObject>();

            foreach (var R in ranges)
            {
                var tmpRange = formatProvider.Document.CreateRange(startPos, R.Start.ToInt() - startPos.ToInt());
                splitPages.Add(new RtfSplitObject() { RtfSplitContent = formatProvider.Document.GetRtfText(tmpRange) });
                startPos = R.End;

            }
            DevExpress.XtraRichEdit.API.Native.DocumentRange rangeEnd;
              // The last piece runs from the end of the final match to the end of the last
              // paragraph.
              rangeEnd = formatProvider.Document.CreateRange(startPos,
                     formatProvider.Document.Paragraphs[formatProvider.Document.Paragraphs.Count - 1].Range.End.ToInt() - startPos.ToInt());
            splitPages.Add(new RtfSplitObject() {RtfSplitContent = formatProvider.Document.GetRtfText(rangeEnd)});

            return splitPages;
        }
        /// <summary>
        /// Oppretter XRRichEdit element til det øvre
        /// utskriftklare panelet
        /// </summary>
        /// <param name="vpos">Top og </param>
        /// <param name="hpos">Left</param>
        /// <param name="height">height </param>
        /// <param name="wdt">width</param>
        /// <param name="rtfText">RtfText, som vil bli vist </param>
        /// <returns>XtraRichText</returns>
        public XRRichText PrintRichText(double vpos, double hpos, double height, double wdt, string rtfText)
        {
            XRRichText rt = new XRRichText();
            AddToActiveBand( rt);
            rt.Rtf = rtfText;
            rt.WidthF = (float)wdt * 10;
            rt.HeightF = (float)height * 10;
            rt.LocationF = new System.Drawing.PointF((float)hpos * 10, (float)vpos * 10);
            rt.Borders = BorderSide.None;
            rt.CanGrow = false;

            return rt;
        }



        /// <summary>
        /// Puts rich text into new MelrefenDetailReport instances named RichText. With
        /// splitPageBreaks, there is one per form-feed piece and a page break after each except the
        /// last. Returns the last XRRichText created, or null with no active section.
        /// </summary>
        public XRRichText PrintRichText(double vpos, double hpos, string rtfText, double wdt, bool borders, bool splitPageBreaks = true)
        {
            if (m_activeSection != null)
            {
                XRRichText rt = null;

                if (splitPageBreaks)
                {
                    var paraBreaks = RichSplitPageBreaks(rtfText);
                    // wdt is scaled to tenths once, before the loop, so every piece compares the
                    // same value.
                    wdt = wdt * 10;
                    foreach (var paraItem in paraBreaks)
                    {
                        MelrefenDetailReport detailReport = new MelrefenDetailReport(this, "RichText");
                        rt = new XRRichText();
                        detailReport.AddToActiveBand(rt);

                        System.Drawing.PointF pnt = new System.Drawing.PointF((float)hpos * 10, (float)vpos * 10);
                        rt.Rtf = paraItem.RtfSplitContent;
                        // Width is the printable width minus the left offset and 10 more. With
                        // printable 1750 and hpos 5 the width is 1690, and wdt 100 mm narrows it
                        // to 1000 because 1000 is smaller.
                        rt.WidthF = (float)(this.PrintableWidth() - pnt.X - 10);
                        if (wdt > 0 && wdt < rt.WidthF)
                            rt.WidthF = (float)(wdt);
                        pnt.Y = (0);
                        rt.LocationF = pnt;
                        rt.Borders = borders ? BorderSide.All : BorderSide.None;
                        // Every band except the one holding the final piece ends with a page
                        // break, so each form-feed piece starts on a new page.
                        if (paraBreaks.Last() != paraItem)
                            detailReport.PageBreak = PageBreak.AfterBand;
                    }
                }
                else
                {
                    MelrefenDetailReport detailReport = new MelrefenDetailReport(this, "RichText");
                    rt = new XRRichText();
                    detailReport.AddToActiveBand(rt);

                    System.Drawing.PointF pnt = new System.Drawing.PointF((float)hpos * 10, (float)vpos * 10);
                    rt.Rtf = rtfText;
                    rt.WidthF = (float)(this.PrintableWidth() - pnt.X - 10);
                    wdt = wdt * 10;
                    if (wdt > 0 && wdt < rt.WidthF)
                        rt.WidthF = (float)(wdt);
                    pnt.Y = (0);
                    rt.LocationF = pnt;
                    rt.Borders = borders ? BorderSide.All : BorderSide.None;
                }
                return rt;
            }
            return null;
        }


        /// <summary>
        /// Type code 2 selects EAN-13 and any other value Code 39; the values are millimetres
        /// passed on to the float overload.
        /// </summary>
        public XRBarCode PrintBarCode(double hPos, double vPos, double width, double height, string text, short type)
        {
            BarCodeType barCodeType;
            if (type == 2)
                barCodeType = BarCodeType.Ean13;
            else
                barCodeType = BarCodeType.Code39;
            return PrintBarCode((float)hPos, (float)vPos, (float)width, (float)height, text, barCodeType);
        }
        /// <summary>
        /// Oppretter strekkode element til utskriftklart
        /// document, bruker EAN13 for gyldig 12-sifret tekst, ellers Code39
        /// </summary>
        /// <param name="hPos">Left</param>
        /// <param name="vPos">Top</param>
        /// <param name="width">width </param>
        /// <param name="height">height </param>
        /// <param name="text">texten som skal skrives</param>
        /// <param name="barCodeType">strekkode type</param>
        /// <returns></returns>
        public XRBarCode PrintBarCode(float hPos, float vPos, float width, float height, string text, BarCodeType barCodeType)
        {
            if (m_activeSection != null)
            {
                XRBarCode bc = new XRBarCode();
                AddToActiveBand( bc);
                // EAN-13 is used only for exactly 12 digits. Any other text, including 13 digits
                // or letters, is printed as Code 39 even when EAN-13 was asked for.
                if (barCodeType == BarCodeType.Ean13 && text.Length == 12 && text.All(char.IsDigit))
                {
                    bc.Symbology = new EAN13Generator() { CalcCheckSum = false };
                }
                else
                {
                    bc.Symbology = new Code39Generator { CalcCheckSum = false, WideNarrowRatio = 2.5F};
                }
                bc.Text = text;
                bc.ShowText = false;
                // AutoModule lets the bar width follow the control width, which is the millimetre
                // width multiplied by 10, and the human-readable text is hidden.
                bc.AutoModule = true;
                bc.HeightF = (float)(height) * 10;
                bc.WidthF = (float)(width) * 10;
                bc.LocationF = new System.Drawing.PointF((float)hPos * 10, (float)vPos * 10);
                bc.KeepTogether = true;
                bc.Borders = BorderSide.None;
                bc.BackColor = Color.Transparent;
                return bc;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The title and default levels get fixed padding of 0 at 100 dpi. The table is placed
        /// below the forced headers, query-info and first-page header sections plus 10 units, and
        /// this is worked out just before printing, once those sections have their final heights.
        /// </summary>
        public XRTableOfContents PrintTableOfContents(Font headerFont, Font detailFont)
        {
            // The table of contents object already exists from InitReportHeaderBand; this makes it
            // visible, adds it to the report header and styles its title and entries.
            var rhb = (ReportHeaderBand)this.Bands[BandKind.ReportHeader];
            if (rhb != null)
            {
                TableOfContents.Visible = true;
                rhb.Controls.Add(TableOfContents);
                TableOfContents.LevelTitle.Text = "INNHOLD";
                TableOfContents.LevelTitle.Font = headerFont;
                TableOfContents.LevelTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
                TableOfContents.LevelDefault.Font = detailFont;
                TableOfContents.LevelDefault.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
                TableOfContents.BeforePrint += (s,e)=> {
                    // Example: forced headers 81, query info 0 and first-page header 40 put the
                    // table at 81 + 0 + 40 + 10 = 131.
                    this.TableOfContents.LocationF = new System.Drawing.PointF(0F, this.ForcedHeadersSection.HeightF + this.QueryInfoSection.HeightF + this.HeaderFirstPageSection.HeightF + 10F);
                }; 
                TableOfContents.Name = "Innholdsfortegnelse";
                return TableOfContents;
            }
            return null;
        }

       
        /// <summary>
        /// Oppretter page numbers element til utskriftklart
        /// document
        /// Eksempel: topTxtFldParm.Tekst er format for modifisering med FormatString
        /// topTxtFldParm.Tekst = "Side {0}"
        /// </summary>
        /// <returns></returns>
        public XRPageInfo PrintPagenumbers(TopTextFieldParameters topTxtFldParm)
        {
            if (m_activeSection != null)
            {
                XRPageInfo pageInfo1 = new XRPageInfo();
                this.AddToActiveBand(pageInfo1);
                pageInfo1.LocationF = new System.Drawing.PointF(topTxtFldParm.LeftF, topTxtFldParm.TopF);

                pageInfo1.PageInfo = PageInfo.Number;
                pageInfo1.Format = topTxtFldParm.Tekst;
                // A null font falls back to the print system font; colours follow the same empty
                // or transparent fallbacks as PrintStringCentered.
                pageInfo1.Font = topTxtFldParm.font != null ? topTxtFldParm.font : m_printSystem.GetFont();
                pageInfo1.ForeColor = topTxtFldParm.foreColor.IsEmpty || topTxtFldParm.foreColor == Color.Transparent ? m_printSystem.GetForegroundColor() : topTxtFldParm.foreColor;
                pageInfo1.BackColor = topTxtFldParm.backColor.IsEmpty || topTxtFldParm.backColor == Color.Transparent ? Color.Transparent : topTxtFldParm.backColor;
                pageInfo1.Borders = (topTxtFldParm.border) ? BorderSide.All : BorderSide.None;
                pageInfo1.WidthF = (float)m_printSystem.GetTextWidth(pageInfo1.Format, pageInfo1.Font);

                return pageInfo1;
            }
            return null;
        }

        /// <summary>
        /// Fjerner siste bokstav i feltverdien til feltet
        /// får plass innenfor utskrivbar bredde
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private TopTextField2 ReFitTopText(TopTextField2 field)
        {
            while (field.FieldValue.Length != 0 && field.RightF > this.PrintableWidth())
            {
                field.FieldValue = field.FieldValue.Remove(field.FieldValue.Length - 1);
                field.FitToContent();
            }
            return field;
        }

        /// <summary>
        /// Rebuilds the value one CRLF line at a time and trims after each line is added. Earlier
        /// lines already fit, so only the end of the line just added is cut: "AB\r\nCD" adds AB,
        /// trims, adds the break, then adds CD and trims.
        /// </summary>
        private TopTextField2 ResizeTopText(TopTextField2 field)
        {
            if (field.FieldValue != "")
            {
                string lineBreak = "\r\n";
                string origFieldValue = field.FieldValue;
                field.FieldValue = "";
                string currLine;
                int startIndex = 0;
                int foundIndex = 0;
                for(int i = 0; i < origFieldValue.Length; i++)
                {
                    if( (foundIndex  = origFieldValue.IndexOf(lineBreak, i)) >= 0)
                    {
                        currLine = origFieldValue.Substring(startIndex, foundIndex - startIndex);
                        field.FieldValue += currLine;
                        field = ReFitTopText(field);
                        field.FieldValue += lineBreak;
                        startIndex = i = foundIndex + lineBreak.Length;
                    }
                } 
                currLine = origFieldValue.Substring(startIndex, origFieldValue.Length - startIndex);
                field.FieldValue += currLine;
                field = ReFitTopText(field);
            }

            return field;
        }

        /// <summary>
        /// Oppretter tekst element til utskriftklar-horisontal tekst 
        /// i fonten og posisjonen gitt av parameterne
        /// </summary>
        /// <param name="strValue">Feltets verdi</param>
        /// <param name="strCaption">Feltets ledetekst</param>
        /// <returns></returns>
        public TopTextField PrintTopTextField(TopTextFieldParameters topTxtFldParm, string strValue, string strCaption)
        {
            var TopTextControl = new TopTextField2(m_activeTopTextPanel);

            TopTextControl.LabelAboveText = topTxtFldParm.feltunder;

            SizeF stringSize = this.MeasureString(strValue, topTxtFldParm.feltfont != null ? topTxtFldParm.feltfont : topTxtFldParm.font);
            // Counts lines by newline characters: "a\nb" gives 2. AdjustRelativePosition uses this
            // to get the height of one line.
            int nrOfLines = 1 + Regex.Matches(strValue, "\n").Count;
            TopTextControl.Caption = strCaption;
            TopTextControl.CaptionFont = topTxtFldParm.font;
            TopTextControl.FieldValue = strValue;
            TopTextControl.FieldValueFont = topTxtFldParm.feltfont != null ? topTxtFldParm.feltfont : topTxtFldParm.font;
            TopTextControl.Borders = topTxtFldParm.border ? BorderSide.All : BorderSide.None;
            TopTextControl.BackColor = topTxtFldParm.backColor;
            TopTextControl.ForeColor = topTxtFldParm.foreColor;
            TopTextControl.FitToContent();
            TopTextControl.TopF = topTxtFldParm.TopF;
            TopTextControl.LeftF = topTxtFldParm.LeftF;

            this.AdjustRelativePosition(topTxtFldParm, TopTextControl, stringSize, nrOfLines);

            // Only a field whose right edge passes the printable width is trimmed, line by line,
            // through ResizeTopText.
            if (TopTextControl.RightF > PrintableWidth())
            {
                TopTextControl = ResizeTopText(TopTextControl);
            }
            m_activeTopTextPanel.lastLabel = TopTextControl;
            TopTextControl.Parent?.FitToContent();
            return null;
        }

        /// <summary>
        /// Adds a centred label spanning the printable width to the active top text panel, and
        /// moves that panel to the left edge. m_activeTopTextPanel must be set, because it is used
        /// without a null check.
        /// </summary>
        public void PrintReportHeader(TopTextFieldParameters topTxtFldParm, string strValue)
        {
            var fontStyleLabel = new XRLabel();
            this.m_activeTopTextPanel.Controls.Add(fontStyleLabel);
            SizeF stringSize = this.MeasureString(strValue, topTxtFldParm.feltfont != null ? topTxtFldParm.feltfont : topTxtFldParm.font);
            int nrOfLines = 1 + Regex.Matches(strValue, "\n").Count;
            fontStyleLabel.Text = strValue;
            fontStyleLabel.Font = topTxtFldParm.feltfont != null ? topTxtFldParm.feltfont : topTxtFldParm.font;
            fontStyleLabel.Borders = topTxtFldParm.border ? BorderSide.All : BorderSide.None;
            fontStyleLabel.BackColor = topTxtFldParm.backColor;
            fontStyleLabel.ForeColor = topTxtFldParm.foreColor;
            fontStyleLabel.TopF = topTxtFldParm.TopF ;
            fontStyleLabel.LeftF = topTxtFldParm.LeftF;
            fontStyleLabel.HeightF = stringSize.Height;
            this.AdjustRelativePosition(topTxtFldParm, fontStyleLabel, stringSize, nrOfLines);
            // The label's parent is the active top text panel; moving it to 0 lets a label of
            // printable width fit across the page.
            fontStyleLabel.Parent.LeftF = 0;
            fontStyleLabel.WidthF = this.PrintableWidth();
           
            fontStyleLabel.TextAlignment = TextAlignment.MiddleCenter;

            m_activeTopTextPanel.lastLabel = fontStyleLabel;
            fontStyleLabel.Parent?.FitToContent();
        }

        /// <summary>
        /// Sets a field's top, and for horizontal placement its left, from the last field in the
        /// active top text panel. TopF in the parameters counts lines, not distance.
        /// </summary>
        private void AdjustRelativePosition(TopTextFieldParameters topTxtFldParm, XRControl field, SizeF stringSize, int nrOfLines)
        {
            // A relativPos at its default value, or a panel without a lastLabel, takes the branch
            // that uses the field's own line height.
            XRControl relative = topTxtFldParm.relativPos != default(TopTextFieldRelativPosition) ? m_activeTopTextPanel.lastLabel : null;
            if(relative != null)
            {
                SizeF relStrSize;
                string relString;
                float offset = 0;
                if(relative is TopTextField2)
                {
                    var topTextField = (TopTextField2)relative;
                    relStrSize = this.MeasureString(topTextField.FieldValue, topTextField.FieldValueFont);
                    if (topTextField.LabelAboveText)
                        offset = this.MeasureString(topTextField.Caption, topTextField.CaptionFont).Height;
                    relString = topTextField.FieldValue;
                }
                else
                {
                    relStrSize = this.MeasureString(relative.Text, relative.Font);
                    relString = relative.Text;
                }
                // The nrOfLines argument is replaced by the previous field's line count, so
                // spacing follows that field's line height.
                nrOfLines = 1 + Regex.Matches(relString, "\n").Count;
                if (topTxtFldParm.relativPos == TopTextFieldRelativPosition.Vertical)
                {
                    // Example: previous top 100, value "a\nb" measuring 80 high gives 40 per line;
                    // TopF 1 places the field at 140, plus the caption offset.
                    field.TopF = relative.TopF + (relStrSize.Height / nrOfLines) * topTxtFldParm.TopF + offset;
                }    
                if (topTxtFldParm.relativPos == TopTextFieldRelativPosition.Horizontal)
                {
                    // Horizontal placement adds the previous field's right edge to the left from
                    // the parameters and uses the same top.
                    field.LeftF +=  relative.RightF;
                    field.TopF = relative.TopF + offset;
                }
            }
            else
            {
                field.TopF = (stringSize.Height / nrOfLines) * topTxtFldParm.TopF;
            }
        }

        /// <summary>
        /// Finner label-feltet med Id som argumentet parent og etter morsomhetens skyld
        /// søker den downstream i tree-en av XRControls
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="FeltId"></param>
        /// <returns></returns>
        public XRLabel GetLabel( XRControl parent, int FeltId)
        {
            foreach (XRControl xrc in parent.Controls)
            {
                
                // Labels without an int Tag, such as those PrintString makes, are passed over. The
                // search goes depth first and returns the first match.
                if (xrc is XRLabel && xrc.Tag is int && (int)xrc.Tag == FeltId)
                {
                    return (xrc as XRLabel);
                }
                else
                {
                    // Non-matching controls are searched recursively before the next sibling. The
                    // control passed as parent is never tested itself, only what lies below it.
                    XRLabel lbl = GetLabel(xrc, FeltId);
                    if (lbl != null)
                    {
                        return lbl;
                    }
                }
            }
            return null;

        }


        /// <summary>
        /// Finner label-feltet med Id som argumentet bandKind og etter morsomhetens skyld
        /// søker den downstream i tree-en av XRControls
        /// </summary>
        /// <param name="bandKind"></param>
        /// <param name="FeltId"></param>
        /// <returns></returns>
        public XRLabel GetLabel( BandKind bandKind, int FeltId)
        {
            // Bands[bandKind] is null when the report has no band of that kind, and the search
            // then returns null.
            XRControl bkd = this.Bands[bandKind];
            if (bkd != null)
            {
                return GetLabel(bkd, FeltId);
            }
            return null;
        }

        /// <summary>
        /// Finner label-feltet med Id som argumentet FeltId og etter morsomhetens skyld
        /// søker den downstream i tree-en fra toppTekst og deretter aktiv seksjon.
        /// </summary>
        /// <param name="FeltId"></param>
        /// <returns></returns>
        public XRLabel GetLabel( int FeltId)
        {
            XRLabel lbl = null;
            // The active top text panel is searched first, so a label there wins over one with the
            // same id in the active section.
            if (m_activeTopTextPanel != null)
            {
                lbl =  GetLabel(m_activeTopTextPanel, FeltId);
                if (lbl != null)
                {
                    return lbl;
                }
            }
            if (m_activeSection != null)
            {
                return GetLabel( m_activeSection, FeltId);
            }
            return null;
        }

        /// <summary>
        /// Same search as the matching GetLabel overload, reduced to found or not found.
        /// </summary>
        public bool FindLabel(XRControl parent, int FeltId)
        {
            if (GetLabel( parent, FeltId) == null)
                return false;
            return true;

        }

        public bool FindLabel(BandKind bandKind, int FeltId)
        {
            if (GetLabel(bandKind, FeltId) == null)
                return false;
            return true;

        }

        private bool FindLabel(int FeltId)
        {
            if (GetLabel( FeltId) == null)
                return false;
            return true;

        }

        /// <summary>
        /// Oppretter øvre utskriftklart element
        /// document
        /// </summary>
        /// <returns></returns>
        public TopTextPanel AddTopTextPanel(double vpos, double hpos, double width, double height, short align, bool borders, Color backColor)
        {
            // Returns null without creating a panel when there is no active section.
            if (m_activeSection != null)
            {
                var pnl = new TopTextPanel();
                this.AddToActiveBand(pnl); //legger til panel i aktiv seksjon
                // The panel starts at 400 by 100 tenths of a millimetre at the given millimetre
                // position; its BeforePrint handler below sets its final size.
                pnl.BoundsF = new System.Drawing.RectangleF((float)hpos * 10, (float)vpos * 10, 400, 100);
                
                 // Passing Color.Black leaves the panel's default background unchanged.
                 if (backColor != Color.Black)
                     pnl.BackColor = backColor;
                pnl.Borders = borders ? BorderSide.All : BorderSide.None;
                pnl.CanGrow = false;
                // Before printing, every TopTextField2 with a caption gets the widest caption
                // width, so values line up. For example, widths 120, 200 and 150 all become 200.
                // The panel then takes the largest bottom and right edge of its controls;
                // DefaultIfEmpty turns an empty panel into 0.
                pnl.BeforePrint += (s, e) => {
                        float maxLabelLeft = pnl.AllControls<TopTextField2>().DefaultIfEmpty().Max(ctrl => ctrl != null ? ctrl.CaptionWidth : 0);
                        foreach (var ctrl in pnl.AllControls<TopTextField2>())
                            if(!String.IsNullOrEmpty(ctrl.Caption))
                                ctrl.CaptionWidth = maxLabelLeft;
                        pnl.HeightF = pnl.AllControls<XRControl>().DefaultIfEmpty().Max(ctrl => ctrl != null ? ctrl.BottomF : 0);
                        pnl.WidthF = pnl.AllControls<XRControl>().DefaultIfEmpty().Max(ctrl => ctrl != null ? ctrl.RightF : 0);
                   
                };  
                // Only 1 (left) and 2 (right) set an anchor; other values leave the default.
                switch (align)
                {
                    case 1: // anchor to left

                         pnl.AnchorHorizontal = HorizontalAnchorStyles.Left;
                        break;
                    case 2: // anchor to right

                        pnl.AnchorHorizontal = HorizontalAnchorStyles.Right;
                        break;

                }
                return pnl;
            }
            else
                return null;
        }

        public XRPanel AddPanel(double vpos, double hpos, double width, double height, short align, bool borders, Color backColor)
        {
            if (m_activeSection != null)
            {
                var pnl = new XRPanel();
                AddToActiveBand(pnl); //legger til panel i aktiv seksjon
                // Position and size are millimetres multiplied by 10.
                pnl.BoundsF = new System.Drawing.RectangleF((float)hpos * 10, (float)vpos * 10, (float)width * 10, (float)height * 10);
                if (backColor != Color.Black)
                    pnl.BackColor = backColor;
                pnl.Borders = borders ? BorderSide.All : BorderSide.None;

                // A width or height of 0 lets the panel shrink to its content.
                pnl.CanShrink = (width == 0 || height == 0); // true if any panel size unspecified
                switch (align)
                {
                    case 1: // anchor to left

                        pnl.AnchorHorizontal = HorizontalAnchorStyles.Left;
                        break;
                    case 2: // anchor to right

                        pnl.AnchorHorizontal = HorizontalAnchorStyles.Right;
                        break;

                }
                return pnl;
            }
            else
                return null;
        }

        /// <summary>
        /// Finishes a top text panel: lets it size itself, limits it to the printable width minus
        /// 2, places it by its anchor and clears the active top text panel, so later top text
        /// fields need a new active panel.
        /// </summary>
        public void PanelFinish(TopTextPanel pnl)
        {
            
            pnl.AdjustSizeAndPositions();
            float maxWidth = this.PageWidth - this.Margins.Left - this.Margins.Right - 2;
            if (pnl.WidthF > maxWidth)
            {
                pnl.WidthF = maxWidth;
                
            }
            switch(pnl.AnchorHorizontal)
            {
                case HorizontalAnchorStyles.Left:
                    pnl.LeftF = 0;
                    break;
                case HorizontalAnchorStyles.Right:
                    // Right-anchored panels end at the printable width: printable 1750 with panel
                    // width 600 gives left 1150.
                    pnl.LeftF = PageWidth - this.Margins.Left - this.Margins.Right - pnl.WidthF;
                    break;
                case HorizontalAnchorStyles.Both:
                    pnl.LeftF = 0;
                    // An anchor to both sides stretches the panel across the whole allowed width.
                    pnl.WidthF = maxWidth;
                    break;
            }
            this.m_activeTopTextPanel = null;
        }
        /// <summary>
        /// Oppretter og print checkbox element med spesifisert avmerking til utskriftklart
        /// document
        /// </summary>
        /// <param name="xpos">horisontal posisjon for boksen</param>
        /// <param name="ypos">hvorhen vil boksen vises i utskriftklart dokumentet</param>
        /// <param name="check">Boolean</param>
        /// <returns></returns>
        public XRCheckBox PrintCheckbox(double xpos, double ypos, bool check)
        {
            if (m_activeSection != null)
            {
                XRCheckBox cb = new XRCheckBox();
                AddToActiveBand(cb); //legger til checkbox i aktiv seksjon
                cb.LocationF = new System.Drawing.PointF((float)xpos * 10, (float)ypos * 10);
                cb.Checked = check;
                // The box is 34 by 34 tenths, that is 3.4 mm square, at the millimetre position
                // multiplied by 10.
                cb.SizeF = new System.Drawing.SizeF(34, 34);
                cb.Borders = BorderSide.None;
                cb.KeepTogether = true;
                return cb;
            }
            return null;
        }

        public Info_Image PrintImage(string filename, double xpos, double ypos, float width, float height)
        {
            // Millimetre arguments are turned into a rectangle in tenths of a millimetre before
            // the shared overload is called.
            var r = new System.Drawing.RectangleF((float)xpos * 10, (float)ypos * 10, (width * 10), (height * 10));
            return PrintImage(filename, r);
             
        }
        public Info_Image PrintImage(string filename, int xpos, int ypos, int width, int height)
        {
            var r = new System.Drawing.RectangleF(xpos * 10, ypos*10, width * 10, height*10);
            return PrintImage(filename, r);
        }
        /// <summary>
        /// Print image from path filename. 
        /// </summary>
        /// <param name="filename">Path and filename</param>
        /// <param name="r">Position and size</param>
        public Info_Image PrintImage(string filename, System.Drawing.RectangleF r)
        {
            // Reads the whole file into memory and draws it through the stream overload. A missing
            // or unreadable file shows a message box and returns null; on success Filnavn records
            // the path.
            Info_Image retur = null;
            if (System.IO.File.Exists(filename))
            {
                try
                {

                    byte[] imageData = System.IO.File.ReadAllBytes(filename);
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(imageData);

                    retur = PrintImage(stream, r);
                    retur.Filnavn = filename;
                }
                catch (System.IO.IOException)
                {
                    System.Windows.Forms.MessageBox.Show("IOException" + "\nFinner ikke filen " + filename, "Feil i lasting av bilde", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                catch (System.ArgumentException exArg)
                {
                    System.Windows.Forms.MessageBox.Show("ArgumentException" +
                                    "\nKan ikke laste URIen " + filename + "\n" + exArg.Message,
                                    "Feil i lasting av bilde",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                }
                catch (System.NotSupportedException exNsup)
                {
                    System.Windows.Forms.MessageBox.Show("NotSupportedException" +
                                    "\nIngen støtte for formatet i bildet " + filename + "\n" + exNsup.Message,
                                    "Feil i lasting av bilde",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                }
                catch (System.Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show(exc.GetType().Name +
                                    "\nUkjent feil i utskrift av bildet " + filename + "\n" + exc.Message,
                                    "Feil i lasting av bilde",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Bildet " + filename + " finnes ikke",
                                "Feil i lasting av bilde",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
            }
            return retur;
        }
        public Info_Image PrintImage(System.IO.Stream stream, int xpos, int ypos, int width, int height)
        {
            var r = new System.Drawing.RectangleF(xpos * 10, ypos*10, width * 10, height*10);
           return PrintImage(stream, r);
        }
        public Info_Image PrintImage(System.IO.Stream stream, double xpos, double ypos, double width, double height)
        {
           var r = new System.Drawing.RectangleF((float)xpos * 10, (float)ypos * 10, ((float)width * 10), ((float)height * 10));
           return PrintImage(stream, r);
        }
        /// <summary>
        /// print image from stream. 
        /// </summary>
        /// <param name="stream">Stream containing image</param>
        /// <param name="r">Position and size</param>
        /// <returns></returns>
        public Info_Image PrintImage(System.IO.Stream stream, System.Drawing.RectangleF r )
        {
            // Image.FromStream raises ArgumentException for data that is not a usable image; that
            // case shows a message box and returns null.
            Info_Image retur = null; ;
            try
            {
                System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
                retur = PrintImage(img, r);
            }
            catch (System.ArgumentException exArg)
            {
                System.Windows.Forms.MessageBox.Show("ArgumentException" +
                                "\nKan ikke laste bildet. Bildeformatet kan være av gal type eller bildet kan mangle innhold.\n" + exArg.Message,
                                "Feil i lasting av bilde",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
            }
            return retur;
        }

        /// <summary>
        /// r is already in tenths of a millimetre. With width and height both 0, the image's pixel
        /// size is converted from its own resolution to the value GetReportDpi returns.
        /// </summary>
        public Info_Image PrintImage(System.Drawing.Image image, System.Drawing.RectangleF r)
        {
            if (r.Width == 0 && r.Height == 0)
            {
                // sets size to image size
                r.Height = (float)GraphicsUnitConverter.Convert(image.Height, image.VerticalResolution, this.GetReportDpi());
                r.Width = (float)GraphicsUnitConverter.Convert(image.Width, image.HorizontalResolution, this.GetReportDpi());
            }
            Info_Image retur = new Info_Image();

            if (r.Height == 0)
            { // Scales height with the same ratio as the other image has.
                // A zero height follows the image's aspect ratio: width 500 with an 800 by 600
                // image gives 500 * 600 / 800 = 375.
                r.Height = (r.Width * image.Height / image.Width);
            }
            if (r.Width == 0)
            { // Scales width with the same ratio as the other image has.
                r.Width = (r.Height * image.Width / image.Height);
            }


            // Without an active section no picture box is created, but an Info_Image is still
            // returned, with Position not set.
            if (m_activeSection != null)
            {
                XRPictureBox picBox;
                picBox = new XRPictureBox();
                AddToActiveBand(picBox);
                picBox.Image = image;
                // ZoomImage scales the picture to fit the bounds without distortion and anchors it
                // to the bottom-left corner.
                picBox.Sizing = ImageSizeMode.ZoomImage;
                picBox.ImageAlignment = ImageAlignment.BottomLeft;
                picBox.BoundsF = r;
                picBox.Borders = BorderSide.None;
                retur.Position = r;
            }
            return retur;
        }

        public void PrintLine(decimal xFrom, decimal yFrom, decimal xTo, decimal yTo, Color color, decimal width)
        {
            // Coordinates and width are passed on unchanged, so they are already in the report's
            // tenths of a millimetre.
            var pointFrom = new System.Drawing.PointF((float)xFrom, (float)yFrom);
            var pointTo = new System.Drawing.PointF((float)xTo, (float)yTo);
            this.PrintLine(pointFrom, pointTo, color, width);
        }

        public void PrintLine(double xFrom, double yFrom, double xTo, double yTo, Color color, double width)
        {
            var pointFrom = new System.Drawing.PointF((float)xFrom, (float)yFrom);
            var pointTo = new System.Drawing.PointF((float)xTo, (float)yTo);
            this.PrintLine(pointFrom, pointTo, color, (decimal)width);
        }
        /// <summary>
        /// Oppretter en linje mellom to punkter i aktiv seksjon.
        /// </summary>
        /// <param name="ptFrom"></param>
        /// <param name="ptTo"></param>
        /// <param name="color"></param>
        /// <param name="width"></param>
        public void PrintLine(System.Drawing.PointF ptFrom, System.Drawing.PointF ptTo, Color color, decimal width)
        {
            if (m_activeSection != null)
            {
                if (ptFrom.X == ptTo.X && ptFrom.Y == ptTo.Y) return; // hvis punktene er like, ha ikke til å lage strek.
                float xDistance = ptTo.X - ptFrom.X;
                float yDistance = ptTo.Y - ptFrom.Y;

                XRLine line;
                line = new XRLine();
                AddToActiveBand( line);
                line.LocationF = ptFrom;
                line.SizeF = new System.Drawing.SizeF(xDistance, yDistance);
                line.Padding = 0;

                // Horizontal and vertical lines are detected by a zero distance. For diagonals,
                // (0,0) to (100,50) is Slant and (0,50) to (100,0) is BackSlant.
                if (xDistance == 0)
                    line.LineDirection = LineDirection.Vertical;
                else if (yDistance == 0)
                    line.LineDirection = LineDirection.Horizontal;
                else if ((ptFrom.Y < ptTo.Y && ptFrom.X < ptTo.X) || (ptFrom.Y > ptTo.Y && ptFrom.X > ptTo.X))
                    line.LineDirection = LineDirection.Slant;
                else if ((ptFrom.Y > ptTo.Y && ptFrom.X < ptTo.X) || (ptFrom.Y < ptTo.Y && ptFrom.X > ptTo.X))
                    line.LineDirection = LineDirection.BackSlant;

                // Straight lines are drawn as a single top or left border of the given width;
                // diagonals use the line stroke with borders turned off.
                if (line.LineDirection == LineDirection.Horizontal || line.LineDirection == LineDirection.Vertical)
                {
                    line.BorderWidth = (float)width;
                    line.ForeColor = Color.Transparent;
                    line.BorderColor = color;
                    line.Borders = line.LineDirection == LineDirection.Horizontal
                                       ? BorderSide.Top
                                       : BorderSide.Left;
                }
                else
                {
                    line.LineWidth = (float)width;
                    line.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    line.ForeColor = color;
                    line.BorderColor = Color.Transparent;
                    line.Borders = BorderSide.None;
                    line.BorderWidth = 0;
                }
            }

        }

        public Info_Position PrintRectangle(Color fillColor, Color borderColor, decimal xpos, decimal ypos, decimal width, decimal height)
        {
            // The values are passed on unscaled; the RectangleF overload multiplies them by 10.
            var r = new System.Drawing.RectangleF((float)xpos, (float)ypos, (float)width, (float)height);
            return PrintRectangle(fillColor, borderColor, r);

        }

        public Info_Position PrintRectangle(Color fillColor, Color borderColor, double xpos, double ypos, double width, double height)
        {
            var r = new System.Drawing.RectangleF((float)xpos, (float)ypos, (float)width, (float)height);
           return PrintRectangle(fillColor, borderColor, r);
        }

        /// <summary>
        /// Draws a filled, bordered box in millimetres as an XRLine with all four borders. White
        /// fill counts as transparent, and when both fill and border are transparent nothing is
        /// drawn, but the position is still returned.
        /// </summary>
        public Info_Position PrintRectangle(Color fillColor, Color borderColor, System.Drawing.RectangleF r)
        {
            if (fillColor == Color.White)
                fillColor = Color.Transparent;

            if (fillColor != Color.Transparent || borderColor != Color.Transparent)
            {
                XRLine line = new XRLine();
                AddToActiveBand(line);
                line.LocationF = new System.Drawing.PointF(r.X*10, r.Y*10);
                line.ForeColor = Color.Transparent;
                line.BackColor = fillColor;
                line.BorderColor = borderColor;

                float width = r.Width*10;
                float height = r.Height * 10;
                // A zero size becomes 1 tenth of a millimetre, so a 0 mm width still draws a thin
                // box edge.
                if(width == 0)
                    width = 1;
                if (height == 0)
                    height = 1;
                line.SizeF = new System.Drawing.SizeF(width, height);

                line.BorderWidth = 1;
                line.Borders = BorderSide.All;
                line.Padding = 0;
            }
            
            Info_Position info = new Info_Position();
            // The returned position stays in millimetres and is truncated to whole numbers: 12.7
            // becomes 12.
            info.Position =  new System.Drawing.Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
            return info;
        }
        #endregion

        #region private methods
        #region InitializeComponent
        private void InitializeComponent()
        {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Dpi = 100F;
            this.topMarginBand1.HeightF = 100F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.Dpi = 100F;
            this.detailBand1.HeightF = 100F;
            this.detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 100F;
            this.bottomMarginBand1.HeightF = 100F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // MelrefenRapport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            this.Version = "16.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        /// <summary>
        /// Public wrapper that gives outside code the same measurement the Print methods use for
        /// label heights.
        /// </summary>
        public SizeF CallMeasureString(string strValue, Font font)
        {
            return this.MeasureString(strValue, font);
        }
        #endregion
        #endregion
    }
    #endregion
}
