using System;
using System.IO;
using System.Linq;
using System.Text;
using Melrefen.Common.Email;
using NetOffice.OutlookApi.Enums;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class EmailTests
    {
        /// <summary>
        /// One recipient and an HTML body; callers add CC addresses and attachments as they need.
        /// </summary>
        static EmailMessage LagMelding(string emne)
        {
            var melding = new EmailMessage { Subject = emne, Body = "<p>Se vedlegg</p>" };
            melding.ToRecipients.Add("kunde@eksempel.no");
            return melding;
        }

        [Fact]
        public void Smtp_sender_epost_med_vedlegg()
        {
            string mappe = Tjener.NyMappe();
            // The Mailbox handler stores each received message under mappe/maildir, and new mail
            // lands in its new subfolder.
            using (var smtp = new Tjener("/usr/bin/python3", port => "-m aiosmtpd -n -l localhost:" + port + " -c aiosmtpd.handlers.Mailbox " + mappe + "/maildir"))
            {
                string vedlegg = Path.Combine(mappe, "tilbud.txt");
                File.WriteAllText(vedlegg, "Tilbud 4711");
                var melding = LagMelding("Tilbud");
                melding.CcRecipients.Add("leder@eksempel.no");
                melding.Attachments.Add(vedlegg);
                var service = new EmailServiceSmtp(new SmtpSettings { Host = "localhost", Port = smtp.Port, Username = "post", Password = "hemmelig", From = "post@eksempel.no" });
                bool sendt = false;
                // The flag must already be set when Send returns, since it is checked right after.
                service.MessageSent += (s, e) => sendt = true;

                Assert.True(service.Send(melding));

                Assert.True(sendt);
                // Single requires exactly one delivered message.
                string mottatt = File.ReadAllText(Directory.GetFiles(Path.Combine(mappe, "maildir", "new")).Single());
                Assert.Contains("From: post@eksempel.no", mottatt);
                Assert.Contains("To: kunde@eksempel.no", mottatt);
                Assert.Contains("Cc: leder@eksempel.no", mottatt);
                Assert.Contains("Subject: Tilbud", mottatt);
                // The HTML body travels as text/html and the attachment's content is base64
                // encoded, so the test looks for the encoded text.
                Assert.Contains("text/html", mottatt);
                Assert.Contains("tilbud.txt", mottatt);
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Tilbud 4711")), mottatt);
            }
        }

        [Fact]
        public void Smtp_uten_avsender_gir_konfigurasjonsfeil()
        {
            // Only Host, Port and an empty From are set; no credentials are given.
            var service = new EmailServiceSmtp(new SmtpSettings { Host = "localhost", Port = 1, From = "" });

            Assert.Contains("manglende innstillinger", Assert.Throws<EmailConfigurationException>(() => service.Send(LagMelding("Tilbud"))).Message);
        }

        [Fact]
        public void Outlook_legger_sendt_epost_i_egen_mappe_under_sendte()
        {
            Assert.True(new EmailServiceOutlook().Send(LagMelding("Ordrebekreftelse 1")));
            Assert.True(new EmailServiceOutlook().Send(LagMelding("Ordrebekreftelse 2")));

            var sendte = new NetOffice.OutlookApi.Application().Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            // Single proves that the two sends reused one "Sendt fra Melrefen" subfolder rather
            // than adding one each.
            var mappe = sendte.Folders.Single(f => f.Name == "Sendt fra Melrefen");
            Assert.Contains(mappe.Items, i => i.Subject == "Ordrebekreftelse 1");
            var siste = mappe.Items.Single(i => i.Subject == "Ordrebekreftelse 2");
            // The expected To has a leading semicolon before its one recipient.
            Assert.Equal(";kunde@eksempel.no", siste.To);
            Assert.Equal("<p>Se vedlegg</p>", siste.HTMLBody);
        }
    }
}
