namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// Footer precedes Header here, unlike GroupPageBreakLocation, so compare by name, not number.
    /// </summary>
    public enum GroupSummaryLocation
    {
        None,
        Footer,
        Header,
        Both
    }
}
