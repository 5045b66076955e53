/*
 * A plain IEmailMessage carrier whose lists start empty, whose Body and Subject start as empty
 * strings, and whose PlainText starts false. The setters still accept null lists, which the
 * Outlook and SMTP services skip.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melrefen.Common.Email
{
    public class EmailMessage : IEmailMessage
    {
        public EmailMessage()
        {
        }

        #region IEmailMessage Members

        public bool PlainText { get; set; }
        public IList<string> Attachments { get; set; } = new List<string>();

        public IList<string> BccRecipients { get; set; } = new List<string>();

        public IList<string> CcRecipients { get; set; } = new List<string>();

        public string Body { get; set; } = "";

        public string Subject { get; set; } = "";

        public IList<string> ToRecipients { get; set; } = new List<string>();

        public IList<EmbeddedImage> EmbeddedImages { get; set; } = new List<EmbeddedImage>();
        #endregion
    }
}
