namespace Melrefen.Common.DataSource
{
    public enum SpesItemType
    {
        /// <summary>
        /// Normal is value 0, the default for an unset item type.
        /// </summary>
        Normal,
        Comment,
        PageBreak
    }
}
