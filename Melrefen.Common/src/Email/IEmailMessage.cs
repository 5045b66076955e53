using System.Collections.Generic;

namespace Melrefen.Common.Email
{
    public interface IEmailMessage
    {
        bool PlainText { get; set; }
        /// <summary>
        /// Every list has a setter, so callers may replace or null a list, not only add to it.
        /// </summary>
        IList<string> Attachments { get; set; }
        IList<string> BccRecipients { get; set; }
        IList<string> CcRecipients { get; set; }
        string Body { get; set; }
        string Subject { get; set; }
        IList<string> ToRecipients { get; set; }
        IList<EmbeddedImage> EmbeddedImages { get; set; }
    }
}
