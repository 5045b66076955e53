namespace Melrefen.Common.DataSource
{
    public interface ISpesDataSourceItem : IBrowseDataSourceItem
    {
        SpesItemType ItemType { get; }
        bool HasSubLevel { get; }
        /// <summary>
        /// Each sub-level is itself an ISpesDataSource, so levels can nest.
        /// </summary>
        ISpesDataSource CreateSubLevelDataSource(ISpesDataSource parent);
    }
}
