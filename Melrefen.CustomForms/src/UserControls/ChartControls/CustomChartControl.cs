/*
 * Wraps a DevExpress ChartControl that fills the control. The view type chosen decides the legend
 * setup and the label format of each series. To switch type, a caller calls ResetChart and then
 * adds series with the same type. The inner chart is also available through GetChartControl.
 */
namespace Melrefen.CustomForms.UserControls.ChartControls
{
    using DevExpress.Utils;
    using DevExpress.XtraCharts;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CustomChartControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ChartControl chart;

        /// <summary>
        /// The chart is docked and added before InitializeComponent runs.
        /// </summary>
        public CustomChartControl(ViewType viewType)
        {
            this.chart = new ChartControl();
            this.chart.Dock = DockStyle.Fill;
            this.ChartSetup(viewType);
            this.Controls.Add(this.chart);

            InitializeComponent();
        }

        private void ChartSetup(ViewType viewType)
        {
            // Bar charts get checkbox markers but a hidden legend. Line charts get checkbox
            // markers and keep the current visibility. Pie charts get a visible legend. Other view
            // types change nothing.
            switch (viewType)
            {
                case ViewType.Bar:

                    this.chart.Legend.MarkerMode = LegendMarkerMode.CheckBox;
                    this.chart.Legend.Visibility = DefaultBoolean.False;
                    break;

                case ViewType.Line:

                    this.chart.Legend.MarkerMode = LegendMarkerMode.CheckBox;
                    break;

                case ViewType.Pie:
                    
                    this.chart.Legend.Visibility = DefaultBoolean.True;
                    break;
            }
        }

        public void ResetChart(ViewType viewType)
        {
            // Only the series are cleared. Titles and legend settings that ChartSetup does not
            // touch remain, so going from Pie to Line leaves the legend visible.
            this.chart.Series.Clear();
            this.ChartSetup(viewType);
        }

        public void ChangeLegendVisibility(DefaultBoolean value)
        {
            this.chart.Legend.Visibility = value;
        }

        public void AddSeries(Series series, ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.Bar:
                    // {V:N2} shows the value with two decimals; for example, 3.14159 shows as
                    // "3.14".
                    series.CrosshairLabelPattern = "{V:N2}";
                    break;
                case ViewType.Line:
                    // {S} adds the series name before the value.
                    series.CrosshairLabelPattern = "{S}: {V:N2}";
                    break;
                case ViewType.Pie:
                    // {A} is the point's argument. The labels are hidden, so the pattern applies
                    // only if they are made visible.
                    series.Label.TextPattern = "{A}: {V:N2}";
                    series.LabelsVisibility = DefaultBoolean.False;
                    break;
            }

            this.chart.Series.Add(series);
            
        }

        public void setSeriesVisible(int index, bool value)
        {
            // The index follows the order in which the series were added.
            chart.Series[index].Visible = value;
        }

        public void SetChartName(string name)
        {
            ChartTitle chartTitle = new ChartTitle
            {
                Text = name
            };

            // Each call adds another title next to any existing ones.
            this.chart.Titles.Add(chartTitle);
        }

        public void SeriesCrosshairLabelPattern(string pattern)
        {
            // Applies only to the series present now, and replaces the patterns set per type in
            // AddSeries.
            foreach (Series series in this.chart.Series)
            {
                series.CrosshairLabelPattern = pattern;
            }
        }

        public ChartControl GetChartControl()
        {
            return this.chart;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Koden nedenfor ble generert av designeren Windows Skjemautforming

        /// <summary> 
        /// Påkrevd metode for Designer-støtte – ikke endre 
        /// innholdet i denne metoden med kodeeditoren.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
