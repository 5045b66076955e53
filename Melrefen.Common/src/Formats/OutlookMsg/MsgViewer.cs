/*
 * Loads an Outlook message from a file or stream, writes its attachments to temporary files, and
 * builds a body string in which inline content points at those files. Load resets the cached
 * sender and recipients, then PreProcessMessage fills the body, attachment list and file list in
 * one pass. The getters read that state or lazily build address lists from the loaded message;
 * GetSender, GetSendersName and GetTime read m_Message directly, so they need Load to have run
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using Melrefen.Common.Formats.OutlookMsg.Internals;
using MessageStorage = MsgReader.Outlook.Storage;

namespace Melrefen.Common.Formats.OutlookMsg {
    public class MsgViewer {
        private MessageStorage.Message m_Message = null;
        private string m_Body;
        /// <summary>
        /// Every extracted attachment and generated icon is written to a path obtained from this
        /// object.
        /// </summary>
        private UserTemp m_TempFiles = new UserTemp();
        private List<Tuple<string, string>> m_Attachments;
        private List<string> m_Files;
        /// <summary>
        /// Recipients and sender are built on first request and cached until the next Load.
        /// </summary>
        private List<MailAddress> m_Recipients = null;
        private MailAddress m_Sender = null;

        public void Load(string filename) {
            Init();
            m_Message = new MessageStorage.Message(filename);
            PreProcessMessage(m_Message, out m_Body, out m_Attachments, out m_Files);
        }

        public void Load(System.IO.Stream stream) {
            Init();
            m_Message = new MessageStorage.Message(stream);
            PreProcessMessage(m_Message, out m_Body, out m_Attachments, out m_Files);
        }

        private void Init() {
            m_Recipients = null;
            m_Sender = null;
        }

        /// <summary>
        /// The search is ordinal and only the first exact match changes: "a-b-a" with "a" replaced
        /// by "x" gives "x-b-a".
        /// </summary>
        private string ReplaceFirstOccurence(string text, string search, string replace) {
            int pos = text.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0) {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// Falls back to "Attachment" when the cleaned name is empty or only dots and spaces, such
        /// as "..".
        /// </summary>
        private static string GetAttachmentTempFileName(string name) {
            string result = FileManager.RemoveInvalidFileNameChars(name);
            if (string.IsNullOrEmpty(result) || result.Trim('.', ' ').Length == 0) {
                return "Attachment";
            }
            return result;
        }

        /// <summary>
        /// The body source order is HTML, then RTF converted to HTML, then plain text, then an
        /// empty HTML page; supportHTML ends false only in the plain-text case, which decides
        /// whether names are HTML-encoded and whether inline objects are placed.
        /// </summary>
        private void PreProcessMessage(MessageStorage.Message message, out string body, out List<Tuple<string, string>> attachments, out List<string> files) {
            bool linked = false;
            bool supportHTML = true;
            attachments = new List<Tuple<string, string>>();
            files = new List<string>();
            bool convertRtfToHtml = false;

            body = message.BodyHtml;
            if (string.IsNullOrEmpty(body)) {
                supportHTML = false;
                body = message.BodyRtf;
                if (body != null) {
                    // Each RTF object placeholder becomes a marker that survives conversion, so
                    // the sorted inline entries can later replace the markers one by one in order.
                    body = body.Replace("\\objattph", "[*[RTFINLINEOBJECT]*]");
                    Internals.Message.RtfToHtmlConverter converter = new Internals.Message.RtfToHtmlConverter();
                    body = converter.ConvertRtfToHtml(body);
                    convertRtfToHtml = true;
                    supportHTML = true;
                } else {
                    body = message.BodyText;
                    if (body == null) {
                        supportHTML = true;
                        body = "<html><head></head><body></body></html>";
                    }
                }
            }
            string filename = FileManager.RemoveInvalidFileNameChars(message.Subject);
            filename = string.IsNullOrEmpty(filename) ? "NoSubject" : filename;

            // Keyed by rendering position, so the final loop fills markers in ascending position
            // order.
            SortedDictionary<int, string> inlineAttachments = new SortedDictionary<int, string>();

            foreach (object attachment in message.Attachments) {
                FileInfo file = null;
                string filenameAttachment = string.Empty;
                int renderingPosition = -1;
                bool isInline = false;
                if (attachment is MessageStorage.Attachment) {
                    MessageStorage.Attachment attach = (MessageStorage.Attachment)attachment;
                    filenameAttachment = attach.FileName;
                    renderingPosition = attach.RenderingPosition;
                    file = new FileInfo(FileManager.FileExistsMakeNew(m_TempFiles.GetTempfilePath(GetAttachmentTempFileName(filenameAttachment))));
                    System.IO.File.WriteAllBytes(file.FullName, attach.Data);
                    isInline = attach.IsInline;
                    // For original HTML bodies, an attachment stays inline only if the body
                    // references its content id, and that cid: reference is rewritten to the temp
                    // file path; in plain-text bodies every attachment becomes a listed file.
                    // RTF-converted bodies keep the attachment's own inline flag.
                    if (!convertRtfToHtml) {
                        if (supportHTML && !string.IsNullOrEmpty(attach.ContentId) && body.Contains(attach.ContentId)) {
                            body = body.Replace("cid:" + attach.ContentId, file.FullName);
                        } else {
                            isInline = false;
                        }
                    }
                } else if (attachment is MessageStorage.Message) {
                    MessageStorage.Message msg = (MessageStorage.Message)attachment;
                    filenameAttachment = msg.FileName;
                    renderingPosition = msg.RenderingPosition;
                    file = new FileInfo(FileManager.FileExistsMakeNew(m_TempFiles.GetTempfilePath(GetAttachmentTempFileName(filenameAttachment))));
                    msg.Save(file.FullName);
                }
                if (file != null) {
                    // Inline attachments appear in the body, so only the others are offered as
                    // files.
                    if (!isInline) {
                        files.Add(file.FullName);
                    }

                    // Positions are SortedDictionary keys, so an attachment whose rendering
                    // position is already taken is moved to the next free position.
                    if (supportHTML && renderingPosition != -1) {
                        while (inlineAttachments.ContainsKey(renderingPosition)) {
                            renderingPosition++;
                        }
                        // Inline items store just the file path; other items store a PNG icon path
                        // and the display name joined by '|', which the final loop splits to
                        // choose between a plain image and an icon with a caption.
                        if (isInline) {
                            inlineAttachments.Add(renderingPosition, file.FullName);
                        } else {
                            using (System.Drawing.Image fileIcon = Internals.Message.RtfFileIcon.GetFileIcon(file.FullName)) {
                                string path = m_TempFiles.GetTempfilePath(Guid.NewGuid() + ".png");
                                fileIcon.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                                inlineAttachments.Add(renderingPosition, path + "|" + filenameAttachment);
                            }
                        }
                    }
                    if (!isInline) {
                        string name = string.Empty;
                        // HTML bodies get HTML-encoded names and plain text keeps the raw name;
                        // the size text comes from the length of the file written to disk.
                        if (supportHTML) {
                            if (linked) {
                                name = "<a href=\"" + System.Web.HttpUtility.HtmlEncode(file.Name) + "\">" + System.Web.HttpUtility.HtmlEncode(filenameAttachment) + "</a> (" + FileManager.GetFileSizeString(file.Length) + ")";
                            } else {
                                name = System.Web.HttpUtility.HtmlEncode(filenameAttachment) + " (" + FileManager.GetFileSizeString(file.Length) + ")";
                            }
                        } else {
                            name = filenameAttachment + " (" + FileManager.GetFileSizeString(file.Length) + ")";
                        }
                        Tuple<string, string> tt = new Tuple<string, string>(name, file.FullName);
                        attachments.Add(tt);
                    }
                }
            }

            if (supportHTML) {
                foreach (KeyValuePair<int, string> entry in inlineAttachments) {
                    // Markers without a matching entry remain in the body, and entries beyond the
                    // number of markers change nothing because ReplaceFirstOccurence then returns
                    // the text unchanged.
                    string[] attachmentParts = entry.Value.Split('|');
                    if (attachmentParts.Length == 2) {
                        body = ReplaceFirstOccurence(body, "[*[RTFINLINEOBJECT]*]", "<table style=\"width: 70px; display: inline; text-align: center; font-family: Times New Roman; font-size: 12pt;\"><tr><td><img alt=\"\" src=\"" + attachmentParts[0] + "\"></td></tr><tr><td>" + System.Web.HttpUtility.HtmlEncode(attachmentParts[1]) + "</td></tr></table>");
                    } else {
                        body = ReplaceFirstOccurence(body, "[*[RTFINLINEOBJECT]*]", "<img alt=\"\" src=\"" + attachmentParts[0] + "\">");
                    }
                }
            }
        }

        public string GetBody() {
            return m_Body;
        }

        /// <summary>
        /// Recipients without an e-mail address are skipped; before any Load the result is an empty
        /// list.
        /// </summary>
        public List<MailAddress> GetRecipients() {
            if (m_Recipients == null) {
                m_Recipients = new List<MailAddress>();
                if (m_Message != null) {
                    foreach (MessageStorage.Recipient recipient in m_Message.Recipients) {
                        if (!string.IsNullOrEmpty(recipient.Email)) {
                            m_Recipients.Add(new MailAddress(recipient.Email, recipient.DisplayName));
                        }
                    }
                }
            }
            return m_Recipients;
        }

        public MailAddress GetSender() {
            if ((m_Sender == null) && !string.IsNullOrEmpty(m_Message.Sender.Email)) {
                m_Sender = new MailAddress(m_Message.Sender.Email, m_Message.Sender.DisplayName);
            }
            return m_Sender;
        }

        public string GetSendersName() {
            return m_Message.Sender.DisplayName;
        }

        /// <summary>
        /// Prefers the sent time and falls back to the received time, both as local time; null when
        /// neither is set.
        /// </summary>
        public DateTime? GetTime() {
            if (!m_Message.SentOn.HasValue) {
                return m_Message.ReceivedOn?.LocalDateTime;
            }
            return m_Message.SentOn?.LocalDateTime;
        }

        /// <summary>
        /// Returns an empty string before Load.
        /// </summary>
        public string GetSubject() {
            string subject = string.Empty;
            if (m_Message != null) {
                subject = m_Message.Subject;
            }
            return subject;
        }

        /// <summary>
        /// Null before Load; afterwards each tuple pairs the display text with the full temp file
        /// path.
        /// </summary>
        public List<Tuple<string, string>> GetAttachments() {
            return m_Attachments;
        }
    }
}
