namespace Melrefen.Common.DataSource
{
    public interface ICustomSummary
    {
        /// <summary>
        /// Intended call order: Reset, then Add for each item, then Result.
        /// </summary>
        void Reset();
        void Add(IBrowseDataSourceItem item);
        object Result();
    }
}
