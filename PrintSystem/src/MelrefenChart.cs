/*
 * Base for chart sources that each produce a printable XRChart.
 */
using DevExpress.XtraReports.UI;

namespace PrintSystem {
    public abstract class MelrefenChart {
        internal abstract XRChart CreateXRChart();
    }
}
