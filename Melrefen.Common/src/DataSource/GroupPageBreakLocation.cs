namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// None is value 0, so an unset location defaults to it.
    /// </summary>
    public enum GroupPageBreakLocation
    {
        None,
        Header,
        Footer
    }
}
