/*
 * Sends mail through Outlook via NetOffice COM interop. The constructor creates an Outlook
 * application and one HTML mail item, and captures the body Outlook puts in that item as the
 * default signature. Send fills that same item from an IEmailMessage, routes the sent copy into a
 * named subfolder of Sent Items, then shows or sends it and raises MessageSent. COM and argument
 * failures while connecting or sending are rethrown as EmailConfigurationException with
 * user-facing text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using NetOffice.OutlookApi;
using NetOffice.OutlookApi.Enums;
using NetOffice;

namespace Melrefen.Common.Email
{
    public class EmailServiceOutlook : IEmailService
    {
        #region Fields
        Application m_Outlook;
        /// <summary>
        /// This is the single mail item that every Send call fills. Recipients and attachments are
        /// added to whatever is already on it.
        /// </summary>
        MailItem m_Item;
        /// <summary>
        /// Holds the item's HTML body as read in the constructor, which GetDefaultSignature
        /// returns.
        /// </summary>
        string m_Signature;
        #endregion

        #region Properties
        /// <summary>
        /// When true, Send opens the item for the user instead of sending it.
        /// </summary>
        public bool ShowDialog { get; set; }
        #endregion

        #region Constructors
        public EmailServiceOutlook()
        {
            try
            {
                m_Outlook = new Application();
                m_Item = m_Outlook.CreateItem(OlItemType.olMailItem) as MailItem;
                m_Item.BodyFormat = OlBodyFormat.olFormatHTML;
                // Outlook inserts the default signature into a new item's body once its inspector
                // is obtained. Reading HTMLBody after this line therefore captures that signature.
                _Inspector insp = m_Item.GetInspector;
                m_Signature = m_Item.HTMLBody;
            }
            catch (ArgumentException aex)
            {
                // An ArgumentException here is reported as Outlook being unavailable, with the
                // original exception kept as inner.
                EmailConfigurationException confEx = new EmailConfigurationException("Klarte ikke å sende epost på grunn av manglende kontakt med Outlook.\n " +
                    "Sjekk at Outlook er installert på datamaskinen.", aex);
                throw confEx;
            }
            catch (COMException comEx)
            {
                // For COM failures, the inner exception's message, when present, is appended to
                // the fixed text.
                string errorMessage = "Klarte ikke å sende epost på grunn av manglende kontakt med Outlook.";
                if (comEx.InnerException != null)
                {
                    errorMessage += " " + comEx.InnerException.Message;
                }
                EmailConfigurationException confEx = new EmailConfigurationException(errorMessage, comEx);
                throw confEx;
            }
        }
        #endregion

        #region Methods
        public string GetDefaultSignature()
        {
            return m_Signature;
        }

        public bool Send(IEmailMessage message)
        {
            string melrefenOutboxName = "Sendt fra Melrefen";
            MAPIFolder outboxFolder = m_Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            // The folder is matched by exact name among the direct subfolders of Sent Items, and
            // it is created on the first send that finds it missing.
            MAPIFolder melrefenOutbox = outboxFolder.Folders.Where(f => f.Name == melrefenOutboxName).FirstOrDefault();
            if (melrefenOutbox == null)
            {
                melrefenOutbox = outboxFolder.Folders.Add(melrefenOutboxName);
            }

            // Outlook saves the sent copy into this folder instead of Sent Items itself.
            m_Item.SaveSentMessageFolder = melrefenOutbox;
            if (message.ToRecipients != null)
            {
                foreach (string to in message.ToRecipients)
                {
                    // Each address is appended after a semicolon to whatever the field already
                    // holds. The same applies to CC and BCC, and null lists are skipped.
                    m_Item.To += ";" + to;
                }
            }
            if (message.CcRecipients != null)
            {
                foreach (string cc in message.CcRecipients)
                {
                    m_Item.CC += ";" + cc;
                }
            }
            if (message.BccRecipients != null)
            {
                foreach (string bcc in message.BccRecipients)
                {
                    m_Item.BCC += ";" + bcc;
                }
            }
            if (message.Attachments != null)
            {
                foreach (string attachment in message.Attachments)
                {
                    m_Item.Attachments.Add(attachment);
                }
            }
            if (message.EmbeddedImages != null)
            {
                foreach (EmbeddedImage embedded in message.EmbeddedImages)
                {
                    // Each image is attached as an embedded item. The message's ContentId for it
                    // is then written onto the attachment through its property accessor.
                    NetOffice.OutlookApi.Attachment imageAttachment = m_Item.Attachments.Add(embedded.Path, OlAttachmentType.olEmbeddeditem);
                    imageAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001E", embedded.ContentId);
                }
            }
            
            m_Item.Subject = message.Subject;

            // Assigning HTMLBody replaces the whole body, including the signature present since
            // construction. GetDefaultSignature returns that text for callers who build it into
            // Body.
            if (message.PlainText)
                m_Item.Body = message.Body;
            else
                m_Item.HTMLBody = message.Body;

            try
            {
                // Display leaves the sending to the user. MessageSent is still raised and true is
                // returned, exactly as after Send.
                if (ShowDialog)
                {
                    m_Item.Display();
                }
                else
                {
                    m_Item.Send();
                }
            }
            catch (COMException comEx)
            {
                // Only a COMException from Display or Send is wrapped here. Failures while setting
                // up the folder, recipients or attachments pass out unchanged.
                string errorMessage = "Klarte ikke å sende epost.";
                if (comEx.InnerException != null)
                {
                    errorMessage += " " + comEx.InnerException.Message;
                }
                EmailConfigurationException confEx = new EmailConfigurationException(errorMessage, comEx);
                throw confEx;
            }

            if (MessageSent != null)
                MessageSent(this, null);

            return true;
        }
        #endregion
        #region IEmailService Members

        public event EventHandler MessageSent;

        #endregion
    }
}
