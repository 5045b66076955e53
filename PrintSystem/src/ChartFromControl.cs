/*
 * Copies a ChartControl's chart into a new XRChart for printing. It hides the point labels on each
 * copied series, then sizes the chart just before it prints to the page area between the margins.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace PrintSystem {
    public class ChartFromControl:MelrefenChart {
        ChartControl chartControl;
        /// <summary>
        /// Must be set before CreateXRChart, which reads it.
        /// </summary>
        public void SetChartControl(ChartControl value) { chartControl = value; }

        internal override XRChart CreateXRChart() {
            XRChart chart = new XRChart();
            ((IChartContainer)chart).Chart.Assign(((IChartContainer)chartControl).Chart);

            foreach(Series series in chart.Series) {
                series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            }

            chart.BeforePrint += (s, e) => {
                chart.WidthF = chart.RootReport.PageWidth - chart.RootReport.Margins.Left - chart.RootReport.Margins.Right;
                chart.HeightF = chart.RootReport.PageHeight - chart.RootReport.Margins.Top - chart.RootReport.Margins.Bottom - 250;
            };
            return chart;
        }
    }
}
