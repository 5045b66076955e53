/*
 * A Windows Forms control for writing and reading one e-mail message. The To field's text is the
 * only store of recipients: each read of Recipients parses it again, and SelectRecipient writes it
 * back through the setter. ViewerMode switches between editing and a read-only view that shows
 * sender and sent time. On Send, an EmailMessage is built from the current field contents, the
 * body as plain text or HTML depending on which body setter ran last, and attachments from the
 * file list box, then passed to ExecutingService. The attach button is wired in the constructor to
 * a nested handler that adds the chosen files to that list box.
 */
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    using Common.Email;
    using DevExpress.XtraRichEdit;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Kontrollbruker sin e-post verktøy.
    /// </summary>
    public partial class MelrefenEmail : System.Windows.Forms.UserControl
    {
        private bool m_ViewerMode;
        /// <summary>
        /// PlainTextMessage sets this to true and Message sets it to false; send uses it both for
        /// the message flag and to pick which body text to read, and it starts false, so the HTML
        /// body is used until PlainTextMessage is assigned.
        /// </summary>
        private bool m_PlainText;
        private EmailRecipient m_Sender;
        private System.DateTime? m_SentTime;

        public MelrefenEmail()
        {
            InitializeComponent();
            // Wired after InitializeComponent because the button and list box exist only from then
            // on; ChooseAttachmentFiles supplies the paths the handler adds.
            this.attachButtonItem.ItemClick += new AddAttachmentEventHandler(this.fileListBox1, ChooseAttachmentFiles).ItemClick;
        }

        /// <summary>
        /// Tjenesten som sender meldingen når brukeren trykker Send.
        /// </summary>
        public IEmailService ExecutingService { get; set; }

        /// <summary>
        /// Mottakerne brukeren kan velge blant (Til...).
        /// </summary>
        public List<EmailRecipient> SelectableRecipients { get; } = new List<EmailRecipient>();

        /// <summary>
        /// I visningsmodus kan meldingen bare leses: avsender og tid vises, og den kan ikke sendes.
        /// </summary>
        public bool ViewerMode
        {
            get
            {
                return m_ViewerMode;
            }
            set
            {
                m_ViewerMode = value;
                // bar1 is hidden and the edit fields are locked in viewer mode, while the from and
                // sent labels are visible only in viewer mode, so the two groups are always shown
                // opposite to each other.
                this.bar1.Visible = !value;
                this.toButton.Enabled = !value;
                this.toEdit.ReadOnly = value;
                this.subjectEdit.ReadOnly = value;
                this.richEditControl1.ReadOnly = value;
                this.fileListBox1.ViewerMode = value;
                this.fromLabel.Visible = this.fromText.Visible = value;
                this.sentLabel.Visible = this.sentText.Visible = value;
            }
        }

        public FileViewers.IViewerController ViewerController
        {
            get
            {
                return this.fileListBox1.ViewerController;
            }
            set
            {
                this.fileListBox1.ViewerController = value;
            }
        }

        public EmailRecipient Sender
        {
            get
            {
                return m_Sender;
            }
            set
            {
                m_Sender = value;
                // FormatRecipient returns an empty string for null, so assigning null blanks the
                // label.
                this.fromText.Text = FormatRecipient(value);
            }
        }

        public System.DateTime? SentTime
        {
            get
            {
                return m_SentTime;
            }
            set
            {
                m_SentTime = value;
                // The "g" format gives the short date and short time of the current culture; null
                // clears the text.
                this.sentText.Text = value.HasValue ? value.Value.ToString("g") : string.Empty;
            }
        }

        /// <summary>
        /// De valgte mottakerne, slik de står i Til-feltet (adresser skilt med ';').
        /// </summary>
        public List<EmailRecipient> Recipients
        {
            get
            {
                List<EmailRecipient> recipients = new List<EmailRecipient>();
                foreach (string part in this.toEdit.Text.Split(';'))
                {
                    if (part.Trim().Length == 0)
                    {
                        continue;
                    }
                    try
                    {
                        System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(part.Trim());
                        recipients.Add(new EmailRecipient() { Email = address.Address, DisplayName = address.DisplayName });
                    }
                    catch (System.FormatException)
                    {
                        recipients.Add(new EmailRecipient() { Email = part.Trim() });
                    }
                }
                return recipients;
            }
            set
            {
                // Each recipient is written as FormatRecipient gives it and joined with "; ", so
                // reading and then writing the list normalises spacing and formatting of the whole
                // field.
                this.toEdit.Text = string.Join("; ", value.ConvertAll(FormatRecipient));
            }
        }

        /// <summary>
        /// Legger mottakeren til i Til-feltet, om den ikke står der fra før.
        /// </summary>
        public void SelectRecipient(EmailRecipient recipient)
        {
            List<EmailRecipient> recipients = Recipients;
            if (!recipients.Exists(r => string.Equals(r.Email, recipient.Email, System.StringComparison.OrdinalIgnoreCase)))
            {
                recipients.Add(recipient);
                Recipients = recipients;
            }
        }

        public string PlainTextMessage
        {
            get
            {
                return this.richEditControl1.Text;
            }
            set
            {
                m_PlainText = true;
                this.richEditControl1.Text = value;
            }
        }

        /// <summary>
        /// Meldingen som HTML.
        /// </summary>
        public string Message
        {
            get
            {
                return this.richEditControl1.HtmlText;
            }
            set
            {
                m_PlainText = false;
                this.richEditControl1.HtmlText = value;
            }
        }

        /// <summary>
        /// Both parts give "Name &lt;email&gt;"; only a name or only an address gives that part
        /// alone; null gives an empty string.
        /// </summary>
        private static string FormatRecipient(EmailRecipient recipient)
        {
            if (recipient == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(recipient.DisplayName))
            {
                return recipient.Email;
            }
            return string.IsNullOrEmpty(recipient.Email) ? recipient.DisplayName : string.Format("{0} <{1}>", recipient.DisplayName, recipient.Email);
        }

        private List<string> ChooseAttachmentFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog() { Multiselect = true, Title = "Legg ved filer" })
            {
                // Cancelling the dialog returns an empty list, so the attach handler adds nothing
                // and shows no message.
                return dialog.ShowDialog(this) == DialogResult.OK ? new List<string>(dialog.FileNames) : new List<string>();
            }
        }

        private void toButton_Click(object sender, System.EventArgs e)
        {
            // A new menu is built on each click from SelectableRecipients, so changes to that list
            // show up the next time the button is pressed.
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (EmailRecipient recipient in SelectableRecipients)
            {
                // Each menu item's delegate uses its own recipient, so clicking an item adds that
                // recipient.
                EmailRecipient chosen = recipient;
                menu.Items.Add(FormatRecipient(recipient), null, delegate { SelectRecipient(chosen); });
            }
            // Shown at the lower-left corner of the To button.
            menu.Show(this.toButton, 0, this.toButton.Height);
        }

        /// <summary>
        /// Sender meldingen slik den står i skjemaet gjennom ExecutingService.
        /// </summary>
        private void sendButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EmailMessage message = new EmailMessage();
            message.PlainText = m_PlainText;
            foreach (EmailRecipient recipient in Recipients)
            {
                // Only the address is passed; display names are dropped, and an entry that did not
                // parse is passed as its raw text.
                message.ToRecipients.Add(recipient.Email);
            }
            message.Subject = this.subjectEdit.Text;
            message.Body = m_PlainText ? PlainTextMessage : Message;
            // Items are read as FileInfo, matching what the attach handler adds to the list box.
            foreach (FileInfo file in this.fileListBox1.Items)
            {
                message.Attachments.Add(file.FullName);
            }

            try
            {
                // Only EmailConfigurationException is turned into an error message here; any other
                // exception from Send leaves this handler.
                ExecutingService.Send(message);
            }
            catch (EmailConfigurationException ex)
            {
                MessageBox.Show(ex.Message, "Klarte ikke å sende e-post", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Holds a caption, an active flag and an executor for one save choice; nothing in this
        /// control reads it.
        /// </summary>
        public class SaveOption
        {
            public SaveOption()
            {
            }

            public string Caption { get; set; }
            public bool Active { get; set; }
            public SaveOptionExecutor Executor { get; set; }
        }

        /// <summary>
        /// Builds the click handler for adding attachments; the delegate supplies the chosen file
        /// paths and the list box receives them.
        /// </summary>
        internal class AddAttachmentEventHandler
        {
            private Melrefen.CustomForms.UserControls.FileListBox.FileListBox m_FileListBox;
            private GetAttachmentFilePaths m_GetAttachmentFilePaths;


            internal AddAttachmentEventHandler(Melrefen.CustomForms.UserControls.FileListBox.FileListBox listBox, GetAttachmentFilePaths getAttachmentFilePaths)
            {
                m_GetAttachmentFilePaths = getAttachmentFilePaths;
                m_FileListBox = listBox;
            }

            internal void ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
                // With no delegate nothing happens and no message is shown.
                if (m_GetAttachmentFilePaths != null)
                {
                    List<string> filePaths = m_GetAttachmentFilePaths();
                    // Example: two chosen paths where only the first exists: the first is added as
                    // a FileInfo and the second is listed in one message afterwards.
                    List<string> invalidPaths = new List<string>();
                    foreach (var path in filePaths)
                    {
                        try
                        {
                            // A path that is missing or throws an IOException is collected instead
                            // of aborting the loop, so the remaining files are still added.
                            if (File.Exists(path))
                            {
                                FileInfo fileInfo = new FileInfo(path);
                                m_FileListBox.Items.Add(fileInfo);
                            }
                            else
                            {
                                invalidPaths.Add(path);
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            invalidPaths.Add(path);
                        }
                    }
                    // All missing paths are reported in one message box, one path per line, after
                    // the valid ones were added.
                    if (invalidPaths.Count > 0)
                    {
                        string message = string.Empty;
                        foreach (var path in invalidPaths)
                        {
                            // Each path ends with CR LF, so the message box shows one path per
                            // line.
                            message += path + "\r\n";
                        }
                        MessageBox.Show(message, "Finner ikke valgte fil/ene.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }
    }
}
