namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// The totals are read as decimal properties named after ReportTotalType.
    /// </summary>
    public interface ISpesTotals
    {
    }
}
