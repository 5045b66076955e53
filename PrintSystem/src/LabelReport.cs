/*
 * Lays out label sub-reports in a grid on one detail band, measured in tenths of a millimeter with
 * zero page margins. AddLabel picks each label's column from a running counter modulo
 * nrLabelsHorizontal and moves down one labelHeight after each full row. AddNewPage inserts a page
 * break at the current height. labelWidth, labelHeight and nrLabelsHorizontal must be set before
 * the first AddLabel call; a zero nrLabelsHorizontal throws DivideByZeroException.
 */
using DevExpress.XtraReports.UI;

namespace PrintSystem
{
    public class LabelReport : MelrefenRapport
    {
        public LabelReport()
        {
            BeginUpdate();
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Bands.Clear();
            var detailSection = new DetailBand();
            Bands.Add(detailSection);

            this.m_activeSection = detailSection;

            m_printSystem = new PrintBasicSystem(this);

            
            EndUpdate();
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PrintingSystem.StartPrint += StartPrint;
        }

        public int labelWidth { get; set; }
        public int labelHeight { get; set; }

        public int nrLabelsVertical { get; set; }
        public int nrLabelsHorizontal { get; set; }

        /// <summary>
        /// The empty override keeps the zero margins set in the constructor.
        /// </summary>
        public override void SetMargins(int Top, int Bottom, int Left, int Right)
        {
        }

        private int curHeight = 0;
        private int curLocation = 0;

        public void AddNewPage()
        {
            var newPage = new XRPageBreak();
            m_activeSection.Controls.Add(newPage);
            // The page break goes at the current height, and curHeight then moves down one unit.
            newPage.Location = new System.Drawing.Point(0, curHeight++);
        }

        public void AddLabel(XtraReport label, bool labelBorder)
        {
            var rapportwidth = PageWidth;
            var rapportheight = PageHeight;

            var subReport = new XRSubreport();
            m_activeSection.Controls.Add(subReport);
            subReport.ReportSource = label;
            // Example: with 3 labels across and labelWidth 700, labels 0, 1 and 2 get x values of
            // 0, 700 and 1400; curHeight then grows by labelHeight, and label 3 starts again at x
            // 0.
            var xpos = labelWidth * (curLocation % nrLabelsHorizontal);
            subReport.LocationF = new System.Drawing.PointF(xpos, curHeight);
            subReport.HeightF = labelHeight;

            if (labelBorder)
                PrintRectangle(System.Drawing.Color.Transparent, System.Drawing.Color.Black, (xpos / 10.0), (curHeight / 10.0), (labelWidth / 10.0), (labelHeight / 10.0));
            curLocation++;
            if (curLocation % nrLabelsHorizontal == 0)
                curHeight += labelHeight;

            // Restores the page size read at the start of the method.
            PageWidth = rapportwidth;
            PageHeight = rapportheight;
        }
    }
}
