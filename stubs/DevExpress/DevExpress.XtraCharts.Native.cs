// Stand-in for the DevExpress.XtraCharts.Native namespace.
using System.Linq;

namespace DevExpress.XtraCharts.Native
{
    public interface IChartContainer
    {
        Chart Chart { get; }
    }

    /// <summary>The series and legend behind a chart control or a report chart.</summary>
    public class Chart
    {
        internal Chart(SeriesCollection series, Legend legend)
        {
            Series = series;
            Legend = legend;
        }

        internal SeriesCollection Series { get; }
        internal Legend Legend { get; }

        /// <summary>Copies the other chart's series (with their points) and its legend visibility.</summary>
        public void Assign(Chart chart)
        {
            Series.Clear();
            foreach (Series source in chart.Series)
            {
                var copy = new Series(source.Name, source.View) { LabelsVisibility = source.LabelsVisibility, Visible = source.Visible };
                copy.Label.TextPattern = source.Label.TextPattern;
                foreach (SeriesPoint point in source.Points.ToList())
                    copy.Points.Add(point);
                Series.Add(copy);
            }
            Legend.Visibility = chart.Legend.Visibility;
        }
    }
}
