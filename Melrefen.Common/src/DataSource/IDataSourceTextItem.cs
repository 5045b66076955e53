namespace Melrefen.Common.DataSource
{
    /// <summary>
    /// Items expose these through IBrowseDataSourceItem.Texts, each with its own appearance.
    /// </summary>
    public interface IDataSourceTextItem
    {
        string Text { get; }
        ReportAppearance TextAppearance { get; }
        string Rtf { get; }
    }
}
