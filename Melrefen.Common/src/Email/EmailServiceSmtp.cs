/*
 * Sends mail over SMTP with System.Net.Mail, using the host, port, SSL flag, credentials and
 * sender from SmtpSettings. Send builds a MailMessage with PrepareMessage and passes it to
 * SendMessage on a fresh SmtpClient. It disposes both and raises MessageSent only after the client
 * returns. Connection failures and missing recipients are rethrown as EmailConfigurationException,
 * and GetDefaultSignature always returns an empty string.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace Melrefen.Common.Email
{
    public class EmailServiceSmtp : IEmailService
    {
        /// <summary>
        /// Only the reference to the settings object is kept, so changes made to that SmtpSettings
        /// object apply on the next Send.
        /// </summary>
        SmtpSettings m_Settings;

        #region Constructors
        public EmailServiceSmtp(SmtpSettings settings)
        {
            m_Settings = settings;
        }

        public string GetDefaultSignature()
        {
            return "";
        }
        #endregion

        #region SendMethods
        public bool Send(IEmailMessage message)
        {
            // An EmailConfigurationException thrown by PrepareMessage for a bad sender passes
            // through the handlers below unchanged.
            try
            {
                // The attachments are disposed by their own collection too, as Mono's
                // MailMessage.Dispose leaves their file streams open.
                using (MailMessage smtpMessage = PrepareMessage(message))
                using (smtpMessage.Attachments)
                {
                    SendMessage(smtpMessage);
                }

                // This is reached only when SendMessage returned without throwing.
                if (MessageSent != null)
                    MessageSent(this, null);
            }
            catch (SmtpException smtpEx)
            {
                // SmtpException covers server connection and delivery failures raised by
                // SmtpClient.Send.
                EmailConfigurationException confEx = new EmailConfigurationException("Klarte ikke å sende epost på grunn av feil ved tilkobling til epost server.\n " + 
                    "Sjekk at SMTP instillinger i Systemlisens er korrekt satt opp.", smtpEx);
                throw confEx;
            }
            catch (InvalidOperationException ioex)
            {
                // SmtpClient.Send throws InvalidOperationException when the message has no To, CC
                // or Bcc address, which is why this text asks for a recipient.
                EmailConfigurationException confEx = new EmailConfigurationException("Klarte ikke å sende epost. Det må være angitt en mottaker.", ioex);
                throw confEx;
            }

            return true;
        }

        private void SendMessage(MailMessage smtpMessage)
        {
            // A new client is created for each message and disposed after sending.
            using (SmtpClient client = new SmtpClient(m_Settings.Host, m_Settings.Port))
            {
                client.EnableSsl = m_Settings.UseSsl;
                // Default credentials are used only when the username and password are both blank
                // or whitespace. If either one is set, both go into a NetworkCredential as given.
                if (String.IsNullOrWhiteSpace(m_Settings.Username) && String.IsNullOrWhiteSpace(m_Settings.Password))
                {
                    client.UseDefaultCredentials = true;
                }
                else
                {
                    client.UseDefaultCredentials = false;
                    client.Credentials = new NetworkCredential(m_Settings.Username, m_Settings.Password);
                }

                client.Send(smtpMessage);
            }
        }

        private MailMessage PrepareMessage(IEmailMessage message)
        {
            MailMessage msg = new MailMessage();

            try
            {
                // A null or empty From makes MailAddress throw ArgumentException, which is
                // rethrown with text pointing at the sender setting.
                msg.From = new MailAddress(m_Settings.From);
            }
            catch (ArgumentException argEx)
            {
                EmailConfigurationException confEx = new EmailConfigurationException("Klarte ikke å sende epost på grunn av manglende innstillinger .\n" +
                    "Sjekk at epost adresse i Systemlisens er korrekt satt opp.", argEx);
                throw confEx;
            }

            if (message.ToRecipients != null)
            {
                foreach (string to in message.ToRecipients)
                {
                    // Addresses are added to the collections as strings, and null lists are
                    // skipped.
                    msg.To.Add(to);
                }
            }
            if (message.CcRecipients != null)
            {
                foreach (string cc in message.CcRecipients)
                {
                    msg.CC.Add(cc);
                }
            }
            if (message.BccRecipients != null)
            {
                foreach (string bcc in message.BccRecipients)
                {
                    msg.Bcc.Add(bcc);
                }
            }
            if (message.Attachments != null)
            {
                foreach (string attachment in message.Attachments)
                {
                    msg.Attachments.Add(new Attachment(attachment));
                }
            }

            // IsBodyHtml is set for every message, so the body is sent with an HTML content type
            // whatever PlainText holds.
            msg.IsBodyHtml = true;
            msg.Body = message.Body;
            msg.Subject = message.Subject;

            return msg;
        }
        #endregion

        #region IEmailService Members

        public event EventHandler MessageSent;

        #endregion
    }
}
