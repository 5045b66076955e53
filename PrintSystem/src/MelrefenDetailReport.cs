/*
 * Nested detail report that joins its parent report and sets up zero-height report header,
 * repeating group header, detail and group footer bands. Callers choose an active section and
 * optionally a panel, and AddToActiveBand places each new control there. The printing and barcode
 * methods are empty hooks for subclasses.
 */
using DevExpress.XtraReports.UI;
using Melrefen.Common;
using System.Drawing;
using DevExpress.XtraPrinting;
using Melrefen.Common.DataSource;

namespace PrintSystem {

    public class MelrefenDetailReport : DetailReportBand {
        private ReportHeaderBand m_ReportHeaderBand;
        private GroupHeaderBand m_GroupHeaderBand;
        private GroupFooterBand m_GroupFooterBand;
        protected DetailBand m_DetailBand;
        private XRControl m_activeSection;
        private TopTextPanel m_activeGroupHdrPanel;
        private XRPanel m_activeDetailPanel;

        public MelrefenDetailReport(XtraReport parentReport, string reportName) {
            //Initial Settings - Avoiding to trigger events unnecessarily
            parentReport.BeginUpdate();
            if(parentReport != null)
                parentReport.Bands.Add(this);
            Name = reportName;
            m_ReportHeaderBand = new ReportHeaderBand();
            m_GroupHeaderBand = new GroupHeaderBand();
            m_GroupFooterBand = new GroupFooterBand();
            m_DetailBand = new DetailBand();
            // The group header is printed again at the top of each page the report spans.
            m_GroupHeaderBand.RepeatEveryPage = true;

            Bands.AddRange(new Band[] { m_ReportHeaderBand, m_GroupHeaderBand, m_DetailBand, m_GroupFooterBand });
            parentReport.EndUpdate();
            //Removing the unnecessary height of Bands
            m_ReportHeaderBand.HeightF = 0;
            m_GroupHeaderBand.HeightF = 0;
            m_GroupFooterBand.HeightF = 0;
            m_DetailBand.HeightF = 0;
            m_activeSection = m_DetailBand;
        }


        public PrintBasicSystem PrintSystem {
            get {
                // Throws NullReferenceException if the root report is not an MelrefenRapport.
                return (RootReport as MelrefenRapport).PrintSystem;
            }
        }

        /// <summary>
        /// Page width minus the root report's left and right margins, e.g. 850 - 100 - 100 = 650.
        /// </summary>
        public int PrintableWidth() {
            XtraReport rep = RootReport;
            return rep.PageWidth - rep.Margins.Left - rep.Margins.Right;
        }

        /// <summary>
        /// Clears both panels, so later controls go straight to the new section until
        /// SetActivePanel is called.
        /// </summary>
        public void SetActiveSection(XRControl section) {
            m_activeGroupHdrPanel = null;
            m_activeDetailPanel = null;
            m_activeSection = section;
        }

        public virtual void BeginPrint() { }

        public virtual void EndPrint() { }

        public void AddToActiveBand(XRControl c) {
            // A detail-band section uses the detail panel; any other section uses the group-header
            // panel.
            XRPanel currPanel = (m_activeSection is DetailBand) ? m_activeDetailPanel : m_activeGroupHdrPanel;
            if(currPanel != null) {
                // The width is saved and restored around Add so the control keeps its width inside
                // the panel.
                float savedWidth = c.WidthF;
                currPanel.Controls.Add(c);
                c.WidthF = savedWidth;
                // Widens the panel to leave 4 units right of the control, e.g. RightF 120 in a
                // 100-wide panel makes it 124; panels are never shrunk here.
                if(c.RightF + 4 > currPanel.WidthF)
                    currPanel.WidthF = c.RightF + 4;
            } else
                if(m_activeSection != null) {
                m_activeSection.Controls.Add(c);
                m_activeSection.Controls.SetChildIndex(c, 0);
            }
        }

        public void SetActivePanel(XRPanel pnl) {
            // In a detail section any panel, null included, becomes the detail panel; elsewhere
            // only a TopTextPanel or null changes the group-header panel, and other panels are
            // ignored.
            if(m_activeSection is DetailBand)
                m_activeDetailPanel = pnl;
            else
                if(pnl is TopTextPanel)
                m_activeGroupHdrPanel = pnl as TopTextPanel;
            else
                if(pnl == null)
                m_activeGroupHdrPanel = null;
        }

        void MelrefenRapportPrintProgress(object sender, PrintProgressEventArgs e) {
        }


        public virtual void AddBarCodeCell(string barcodeString, BarCodeType barcodeType) {
        }

        public virtual void AddBarCodeCell(string barcodeString, BarCodeType barcodeType, BorderSide borders, Font font, Color foreColor, Color backColor) {
        }

    }

}
