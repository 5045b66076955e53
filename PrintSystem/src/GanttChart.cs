/*
 * Collects named chart series and their points, then builds an XRChart from independent copies of
 * them. AddPoint and SetLabelTextPattern create a series on first use of its name, so callers need
 * no separate setup step. At print time the chart tags the first point of its first series.
 */
using System;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Charts.Native;
using DevExpress.Utils;

namespace PrintSystem {
    public partial class GanttChart:MelrefenChart {
        /// <summary>
        /// Keyed by series name with the default case-sensitive comparison, so names differing only
        /// in case are separate series.
        /// </summary>
        Dictionary<string, Series> series = new Dictionary<string, Series>();
        public GanttViewType ViewType { get; set; } = GanttViewType.SideBySide;
        public bool ShowLegend { get; set; } = true;

        public void AddPoint(string seriesName, SeriesPoint point) {
            EnsureSeriesExists(seriesName);
            series[seriesName].Points.Add(point);
        }

        public void SetLabelTextPattern(string seriesName, string pattern) {
            EnsureSeriesExists(seriesName);
            // A null, empty or whitespace pattern hides the series labels instead; a pattern set
            // earlier is left on the Label.
            if(!String.IsNullOrWhiteSpace(pattern))
                series[seriesName].Label.TextPattern = pattern;
            else
                series[seriesName].LabelsVisibility = DefaultBoolean.False;
        }

        private void EnsureSeriesExists(string seriesName) {
            if(!series.ContainsKey(seriesName)) {
                AddSeries(seriesName);
            }
        }

        internal override XRChart CreateXRChart() {
            XRChart reportChart = new XRChart();
            reportChart.Legend.Visibility = ShowLegend ? DefaultBoolean.True : DefaultBoolean.False;
            // Copies of the Series objects held in the dictionary are added, so each chart built
            // from this instance owns its own series.
            reportChart.Series.AddRange(series.Values.Select(s => (Series)s.Clone()).ToArray());
            reportChart.BeforePrint += (s, e) => {
                // Series.Max below would throw on an empty sequence, so a chart without series
                // stops here.
                if (reportChart.Series.Count == 0)
                    return;
                if (reportChart.Series[0].Points.Count != 0) {
                    // The first point of the first series is tagged only when it exists.
                    reportChart.Series[0].Points[0].MatchingText = "seg 1";
                }

                float maxTotal = Convert.ToSingle(reportChart.Series.Max((ISeries series) => series.ActualPoints.Count));
                float maxWidth = (reportChart.BorderWidth - 4) * 28.35f;
                float chartHeight = maxWidth / maxTotal;
            };


            return reportChart;
        }
    }
}
