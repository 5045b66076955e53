using DevExpress.XtraCharts;

namespace PrintSystem {
    public partial class GanttChart {
        /// <summary>
        /// Creates the named series with the Gantt view of ViewType.
        /// </summary>
        public void AddSeries(string name) {
            var view = ViewType == GanttViewType.SideBySide ? DevExpress.XtraCharts.ViewType.SideBySideGantt : DevExpress.XtraCharts.ViewType.Gantt;
            series[name] = new Series(name, view);
        }
    }
}
