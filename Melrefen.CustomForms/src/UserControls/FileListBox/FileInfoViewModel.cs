namespace Melrefen.CustomForms.UserControls.FileListBox
{
    /// <summary>
    /// Denne inneholder vedleggets navn og hvilket ID det har i bildenes cache.
    /// </summary>
    internal class FileInfoViewModel
    {
        /// <summary>
        /// Shown as the item text through DisplayMember.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Index into the icon cache, or -1 when there is no icon.
        /// </summary>
        public int ImageIndex { get; set; }
    }
}
