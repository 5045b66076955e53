// Stand-in for the NetOffice.OutlookApi.Enums namespace.
namespace NetOffice.OutlookApi.Enums
{
    /// <summary>
    /// Each enum declares only one member.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlBodyFormat
    {
        olFormatHTML = 2
    }

    public enum OlDefaultFolders
    {
        olFolderSentMail = 5
    }

    public enum OlAttachmentType
    {
        olEmbeddeditem = 5
    }
}
