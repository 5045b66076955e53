namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// The totals of a specification report, in print order. An ISpesTotals gives each as a
    /// decimal property of the same name.
    /// </summary>
    public enum ReportTotalType
    {
        SumEksMva,
        Mva,
        SumInklMva
    }
}
