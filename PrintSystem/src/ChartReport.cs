/*
 * Hosts a MelrefenChart in the detail band of a nested report, building a fresh XRChart from it
 * each time the band prints.
 */
using DevExpress.XtraReports.UI;
using Melrefen.Common;

namespace PrintSystem {
    public class ChartReport:MelrefenDetailReport {
        public ChartReport(XtraReport parentReport, string name) : base(parentReport, name) {
            DetailBand detailBand = (DetailBand)Bands[BandKind.Detail];
            // Kept by the handler so the chart from the previous pass can be removed.
            XRChart addedChart = null;
            detailBand.BeforePrint += (s, e) => {
                // A new XRChart replaces the previous one on every BeforePrint of the detail band.
                if (addedChart != null)
                    detailBand.Controls.Remove(addedChart);
                // Chart must be assigned before the band first prints.
                XRChart reportChart = chart.CreateXRChart();
                detailBand.Controls.Add(reportChart);
                addedChart = reportChart;
            };
        }

        MelrefenChart chart;
        public MelrefenChart Chart {
            get { return chart; }
            set { chart = value; }
        }
    }


    
}
