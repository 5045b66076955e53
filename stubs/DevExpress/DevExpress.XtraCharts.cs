// Stand-in for the DevExpress.XtraCharts namespace.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Charts.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts
{
    public enum ViewType
    {
        Bar,
        Line,
        Pie,
        Gantt,
        SideBySideGantt
    }

    public enum LegendMarkerMode
    {
        Marker,
        CheckBox,
        CheckBoxAndMarker,
        None
    }

    public class Legend
    {
        private DefaultBoolean visibility = DefaultBoolean.Default;
        internal Action Changed;

        public LegendMarkerMode MarkerMode { get; set; }

        public DefaultBoolean Visibility
        {
            get { return visibility; }
            set { visibility = value; Changed?.Invoke(); }
        }
    }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values)
        {
            Argument = argument;
            Values = values;
        }

        /// <summary>A range point, as a Gantt bar from the first date to the second.</summary>
        public SeriesPoint(object argument, params DateTime[] dateTimeValues)
        {
            Argument = argument;
            DateTimeValues = dateTimeValues;
            Values = dateTimeValues.Select(d => d.ToOADate()).ToArray();
        }

        public object Argument { get; set; }
        public double[] Values { get; set; }
        public DateTime[] DateTimeValues { get; }
        public string MatchingText { get; set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
    }

    public class SeriesLabel
    {
        public string TextPattern { get; set; }
    }

    public class Series : ISeries
    {
        private bool visible = true;

        public Series(string name, ViewType view)
        {
            Name = name;
            View = view;
        }

        public string Name { get; set; }
        public ViewType View { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public string CrosshairLabelPattern { get; set; }
        public SeriesLabel Label { get; } = new SeriesLabel();
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        internal Action Changed;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed?.Invoke(); }
        }

        System.Collections.IList ISeries.ActualPoints
        {
            get { return Points; }
        }

        /// <summary>A series of the same name, view, labels and points, with a point list of its own.</summary>
        public virtual object Clone()
        {
            Series copy = new Series(Name, View) { CrosshairLabelPattern = CrosshairLabelPattern, LabelsVisibility = LabelsVisibility, Visible = Visible };
            copy.Label.TextPattern = Label.TextPattern;
            foreach (SeriesPoint point in Points)
                copy.Points.Add(point);
            return copy;
        }
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
        public void AddRange(Series[] series)
        {
            foreach (Series s in series)
                Add(s);
        }
    }

    public class ChartTitle
    {
        public string Text { get; set; }
    }

    public class ChartTitleCollection : ObservableCollection<ChartTitle>
    {
    }

    /// <summary>Draws the titles, then the visible series (bars, lines or a pie from the first value of each point), then the legend; draws anew when they change.</summary>
    public class ChartControl : Control, IChartContainer
    {
        private Chart chart;

        Chart IChartContainer.Chart
        {
            get { return chart ?? (chart = new Chart(Series, Legend)); }
        }

        private static readonly Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray };

        public ChartControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Series.CollectionChanged += (s, e) =>
            {
                foreach (Series series in Series)
                    series.Changed = Invalidate;
                Invalidate();
            };
            Titles.CollectionChanged += (s, e) => Invalidate();
            Legend.Changed = Invalidate;
        }

        public Legend Legend { get; } = new Legend();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int y = 4;
            foreach (ChartTitle title in Titles)
            {
                g.DrawString(title.Text, Font, Brushes.Black, 4, y);
                y += Font.Height + 2;
            }
            List<Series> shown = Series.Where(s => s.Visible).ToList();
            // The legend is only a list of series names. MarkerMode is ignored, so no check boxes
            // appear and a click cannot hide a series, unlike DevExpress in the CheckBox modes.
            bool legend = Legend.Visibility != DefaultBoolean.False && shown.Count > 0;
            Rectangle area = new Rectangle(10, y + 4, Width - (legend ? 130 : 20), Height - y - 14);
            if (area.Width < 10 || area.Height < 10) return;
            double max = Math.Max(1, shown.SelectMany(s => s.Points).Select(p => p.Values.FirstOrDefault()).DefaultIfEmpty(0).Max());
            // Series labels, TextPattern, LabelsVisibility and CrosshairLabelPattern are not drawn
            // here, unlike in DevExpress.
            for (int n = 0; n < shown.Count; n++)
            {
                Series s = shown[n];
                Brush brush = new SolidBrush(palette[n % palette.Length]);
                int count = s.Points.Count;
                if (s.View == ViewType.Pie)
                {
                    double sum = s.Points.Sum(p => p.Values.FirstOrDefault());
                    float angle = 0;
                    // Every pie series is drawn in the same square, so several pies overlap here.
                    // DevExpress draws them side by side.
                    int d = Math.Min(area.Width, area.Height);
                    for (int i = 0; i < count && sum > 0; i++)
                    {
                        float sweep = (float)(360 * s.Points[i].Values.FirstOrDefault() / sum);
                        g.FillPie(new SolidBrush(palette[i % palette.Length]), area.X, area.Y, d, d, angle, sweep);
                        angle += sweep;
                    }
                    continue;
                }
                // Gantt and SideBySideGantt series draw nothing here, unlike in DevExpress, which
                // draws their range bars.
                PointF[] line = new PointF[count];
                for (int i = 0; i < count; i++)
                {
                    float slot = area.Width / (float)count;
                    float h = (float)(area.Height * s.Points[i].Values.FirstOrDefault() / max);
                    if (s.View == ViewType.Bar)
                        g.FillRectangle(brush, area.X + i * slot + n * slot / shown.Count, area.Bottom - h, slot / shown.Count - 2, h);
                    line[i] = new PointF(area.X + i * slot + slot / 2, area.Bottom - h);
                }
                if (s.View == ViewType.Line && count > 1)
                    g.DrawLines(new Pen(brush, 2), line);
            }
            if (legend)
            {
                for (int n = 0; n < shown.Count; n++)
                {
                    g.FillRectangle(new SolidBrush(palette[n % palette.Length]), area.Right + 10, area.Y + n * 18, 12, 12);
                    g.DrawString(shown[n].Name, Font, Brushes.Black, area.Right + 26, area.Y + n * 18);
                }
            }
        }
    }
}
