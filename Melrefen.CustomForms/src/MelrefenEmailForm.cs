/*
 * A form that wraps a single MelrefenEmail control, docked to fill the window, and offers it
 * through three interfaces. As an IEmailService, Send copies a message into the control with
 * MessageToForm, shows the form modally, and on OK copies the edited recipients, subject and body
 * back with MessageFromForm. As an IEmailViewer, it loads a MsgViewer through the same
 * MessageToForm name, with its sender, time, recipients, body and attachments. IViewer forwards
 * ShowDialog and WindowState to the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net.Mail;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Melrefen.CustomForms.UserControls.MelrefenEmail;
using Melrefen.Common.Formats.OutlookMsg;
using Melrefen.Common.Email;
using Melrefen.CustomForms.FileViewers;

namespace Melrefen.CustomForms
{
    /// <summary>
    /// Summary description for MelrefenEmailFrm.
    /// </summary>
    public class MelrefenEmailForm : DevExpress.XtraEditors.XtraForm, IEmailService, IEmailViewer, IViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Public so callers can reach the control directly; it is created in InitializeComponent.
        /// </summary>
        public Melrefen.CustomForms.UserControls.MelrefenEmail.MelrefenEmail melrefenEmail1;


        public MelrefenEmailForm()
        {
            // Both constructors go through Initialize, so the control always exists before its
            // viewer settings are assigned.
            Initialize(false, null);
        }

        /// <summary>
        /// Oppretter et MelrefenEmailForm med valg for ViewerMode og ViewerController
        /// </summary>
        /// <param name="ViewerMode"></param>
        /// <param name="ViewerController"></param>
        public MelrefenEmailForm(bool ViewerMode, IViewerController ViewerController)
        {
            Initialize(ViewerMode, ViewerController);
        }

        private void Initialize(bool ViewerMode, IViewerController ViewerController)
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the control is created there.
            melrefenEmail1.ViewerMode = ViewerMode;
            melrefenEmail1.ViewerController = ViewerController;
        }

        #region IEmailService implementation

        public IEmailService ExecutingService
        {
            get
            {
                // Reading goes straight to the control, so the value seen is the one the control
                // holds.
                return melrefenEmail1.ExecutingService;
            }
            set
            {
                melrefenEmail1.ExecutingService = value;
                //Fra og med senrt07 så passer jeg på å close formen etter at message er sendt når vi använder formen som en 
                // IEmailService, og også sender event MessageSent.
                melrefenEmail1.ExecutingService.MessageSent += delegate (object sender, System.EventArgs e)
                {
                    if (MessageSent != null)
                        MessageSent(this, null);

                    Close();
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                };
            }
        }

        public event System.EventHandler MessageSent;

        public string GetDefaultSignature()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sender en melding via formen. 
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Send(IEmailMessage message)
        {
            bool messageSent = false;

            // The message fills the form before it is shown, so the user edits its current
            // contents.
            MessageToForm(message);

            // Only OK copies the edits back and returns true; any other result leaves the message
            // untouched and returns false.
            if (ShowDialog() == DialogResult.OK)
            {
                MessageFromForm(message);
                messageSent = true;
            }

            return messageSent;
        }
        #endregion

        #region IEmailViewer implementation

        /// <summary>
        /// Oppdaterer formen med gitt e-postmelding.
        /// </summary>
        /// <param name="message"></param>
        public void MessageToForm(IEmailMessage message)
        {
            foreach (string toRecipient in message.ToRecipients)
            {
                // Each To address is both offered as a choice and selected, so it starts as an
                // active recipient.
                melrefenEmail1.SelectableRecipients.Add(new EmailRecipient() { Email = toRecipient });
                melrefenEmail1.SelectRecipient(new EmailRecipient() { Email = toRecipient });
            }
            
            melrefenEmail1.subjectEdit.Text = message.Subject;

            // The PlainText flag decides which control property gets the body, and MessageFromForm
            // reads that same property back.
            if (message.PlainText)
            {
                melrefenEmail1.PlainTextMessage = message.Body;
            }
            else
            {
                melrefenEmail1.Message = message.Body;
            }

            foreach (string attachment in message.Attachments)
            {
                // Attachments are listed as FileInfo objects built from their paths.
                melrefenEmail1.fileListBox1.Items.Add(new FileInfo(attachment));
            }
        }

        public void MessageToForm(MsgViewer msg)
        {
            MailAddress sender = msg.GetSender();
            // The full sender address is used when present; otherwise only a non-empty name is
            // kept, with a null Email. When neither exists, Sender is left as it was.
            if (sender != null)
            {
                melrefenEmail1.Sender = new EmailRecipient() { DisplayName = sender.DisplayName, Email = sender.Address };
            }
            else if (!String.IsNullOrEmpty(msg.GetSendersName()))
            {
                melrefenEmail1.Sender = new EmailRecipient() { DisplayName = msg.GetSendersName(), Email = null };
            }
            

            melrefenEmail1.SentTime = msg.GetTime();

            System.Collections.Generic.List<EmailRecipient> emailRecipients = new System.Collections.Generic.List<EmailRecipient>();
            foreach (MailAddress to in msg.GetRecipients())
            {
                EmailRecipient emailRecipient = new EmailRecipient() { DisplayName = to.DisplayName, Email = to.Address };
                emailRecipients.Add(emailRecipient);
            }

            // The recipient list is replaced as a whole rather than added to.
            melrefenEmail1.Recipients = emailRecipients;

            melrefenEmail1.subjectEdit.Text = msg.GetSubject();
            melrefenEmail1.Message = msg.GetBody();

            foreach (System.Tuple<string, string> attachment in msg.GetAttachments())
            {
                // Only the second string of each tuple is used, as the path for the listed
                // FileInfo.
                melrefenEmail1.fileListBox1.Items.Add(new FileInfo(attachment.Item2));
            }
        }

        /// <summary>
        /// Oppdaterer maserien med formen data
        /// </summary>
        /// <param name="message"></param>
        public void MessageFromForm(IEmailMessage message)
        {
            // The To field holds every recipient the message had, so it replaces them: one taken
            // out there is not sent to, and duplicates by address are skipped.
            message.ToRecipients.Clear();
            foreach (EmailRecipient toRecipient in melrefenEmail1.Recipients)
            {
                if (!message.ToRecipients.Contains(toRecipient.Email))
                {
                    message.ToRecipients.Add(toRecipient.Email);
                }
            }

            // The subject is read from the control's text box.
            message.Subject = melrefenEmail1.subjectEdit.Text;


            // The message's own PlainText flag, not the form, decides which body property is read.
            if (message.PlainText)
            {
                message.Body = melrefenEmail1.PlainTextMessage;
            }
            else
            {
                message.Body = melrefenEmail1.Message;
            }
        }
        

        public MsgViewer Message
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // Assigning a message loads it into the form at once.
                MessageToForm(value);
            }
        }
        #endregion

        #region IViewer implementation

        /// <summary>
        /// Explicit IViewer members forward to the Form base, so a caller that only holds an
        /// IViewer still gets the modal dialog and the window state.
        /// </summary>
        System.Windows.Forms.DialogResult IViewer.ShowDialog()
        {
            return base.ShowDialog();
        }

        System.Windows.Forms.FormWindowState IViewer.WindowState
        {
            get
            {
                return base.WindowState;
            }
            set
            {
                base.WindowState = value;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelrefenEmailForm));
            this.melrefenEmail1 = new Melrefen.CustomForms.UserControls.MelrefenEmail.MelrefenEmail();
            this.SuspendLayout();
            // 
            // melrefenEmail1
            // 
            this.melrefenEmail1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.melrefenEmail1.Location = new System.Drawing.Point(0, 0);
            this.melrefenEmail1.Name = "melrefenEmail1";
            this.melrefenEmail1.Size = new System.Drawing.Size(868, 538);
            this.melrefenEmail1.TabIndex = 0;
            // 
            // MelrefenEmailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(868, 538);
            this.Controls.Add(this.melrefenEmail1);
            this.Name = "MelrefenEmailForm";
            this.Text = "MelrefenEmailForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
