/*
 * Exercises the e-mail form end to end in two ways. The first test starts a local SMTP server
 * process that writes into a maildir under a folder from Tjener.NyMappe. It then presses the
 * form's Send button and reads the delivered file back. The second test loads a saved message file
 * and checks what the form shows in view mode. Both tests build their forms inside Vindu.Kjør and
 * act through a Vindu.Når callback, whose first lambda is the condition (the form being visible)
 * and whose second holds the steps.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrefen.Common.Email;
using Melrefen.Common.Formats.OutlookMsg;
using Melrefen.CustomForms;
using Melrefen.CustomForms.FileViewers;
using Melrefen.CustomForms.UserControls.MelrefenEmail;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CustomFormsTests
{
    public class EpostTests
    {
        [Fact]
        public void Skjemaet_sender_valgt_mottaker_med_vedlegg_gjennom_smtp()
        {
            string mappe = Tjener.NyMappe();
            // The server's argument list is built from the port handed to this lambda. The forms
            // below connect to smtp.Port. Delivered messages land under mappe/maildir, whose new
            // subfolder is read after sending.
            using (var smtp = new Tjener("/usr/bin/python3", port => "-m aiosmtpd -n -l 127.0.0.1:" + port + " -c aiosmtpd.handlers.Mailbox " + mappe + "/maildir"))
            {
                string vedlegg = Path.Combine(mappe, "tilbud.txt");
                File.WriteAllText(vedlegg, "Tilbud 4711");
                var melding = new EmailMessage { Subject = "Tilbud", Body = "<p>Se vedlegg</p>" };
                melding.ToRecipients.Add("kari@eksempel.no");
                melding.Attachments.Add(vedlegg);
                // This flag is set inside the UI callback and is only checked after Vindu.Kjør
                // returns.
                bool sendt = false;

                Vindu.Kjør(() =>
                {
                    var skjema = new MelrefenEmailForm();
                    skjema.ExecutingService = new EmailServiceSmtp(new SmtpSettings { Host = "127.0.0.1", Port = smtp.Port, Username = "post", Password = "hemmelig", From = "post@eksempel.no" });
                    skjema.melrefenEmail1.SelectableRecipients.Add(new EmailRecipient { Email = "ola@eksempel.no", DisplayName = "Ola" });
                    skjema.melrefenEmail1.SelectableRecipients.Add(new EmailRecipient { Email = "per@eksempel.no", DisplayName = "Per" });
                    Vindu.Når(() => skjema.Visible, () =>
                    {
                        // Selecting the first selectable recipient adds it after the address
                        // already in the message. The expected To list is therefore the existing
                        // address first, then the selected one.
                        skjema.melrefenEmail1.SelectRecipient(skjema.melrefenEmail1.SelectableRecipients[0]);
                        Vindu.Finn<ToolStrip>(skjema).Items.Cast<ToolStripItem>().Single(k => k.Text == "Send").PerformClick();
                    });
                    // The Når callback is registered before Send is called, so it can press the
                    // form's Send button once the form is visible during this call. Send's return
                    // value is what the test asserts.
                    sendt = skjema.Send(melding);
                });

                Assert.True(sendt);
                // The form writes the chosen recipients back into melding.ToRecipients. The second
                // round sends this same object, which by then already holds both addresses.
                Assert.Equal(new[] { "kari@eksempel.no", "ola@eksempel.no" }, melding.ToRecipients);
                // Single() also demands that the server stored exactly one message.
                string mottatt = File.ReadAllText(Directory.GetFiles(Path.Combine(mappe, "maildir", "new")).Single());
                Assert.Contains("To: kari@eksempel.no, ola@eksempel.no", mottatt);
                Assert.Contains("Subject: Tilbud", mottatt);
                Assert.Contains("Se vedlegg", mottatt);
                Assert.Contains("filename=tilbud.txt", mottatt);

                // A recipient taken out of the To field is taken out of the message too.
                Vindu.Kjør(() =>
                {
                    var skjema = new MelrefenEmailForm();
                    skjema.ExecutingService = new EmailServiceSmtp(new SmtpSettings { Host = "127.0.0.1", Port = smtp.Port, Username = "post", Password = "hemmelig", From = "post@eksempel.no" });
                    Vindu.Når(() => skjema.Visible, () =>
                    {
                        // Assigning a filtered list to Recipients is the removal. Nothing is
                        // added, so only the second address should be left in the message.
                        skjema.melrefenEmail1.Recipients = skjema.melrefenEmail1.Recipients.Where(r => r.Email != "kari@eksempel.no").ToList();
                        Vindu.Finn<ToolStrip>(skjema).Items.Cast<ToolStripItem>().Single(k => k.Text == "Send").PerformClick();
                    });
                    sendt = skjema.Send(melding);
                });
                Assert.True(sendt);
                Assert.Equal(new[] { "ola@eksempel.no" }, melding.ToRecipients);
            }
        }

        [Fact]
        public void Msg_fil_vises_i_visningsmodus()
        {
            var msg = new MsgViewer();
            msg.Load(Tjener.Rot("tests/Melrefen.Tests/Common/Melding.msg"));
            Vindu.Kjør(() =>
            {
                // The factory's result is cast to the form type so the test can reach its inner
                // e-mail control and fields.
                var viser = (MelrefenEmailForm)Factory.CreateViewer(ViewerType.OutlookMsg, null);
                viser.Message = msg;
                Vindu.Når(() => viser.Visible, () =>
                {
                    var epost = viser.melrefenEmail1;
                    Assert.Equal("Tilbud på varmepumpe", epost.subjectEdit.Text);
                    Assert.Equal("Ola Nordmann", epost.Sender.DisplayName);
                    Assert.Equal("kari@eksempel.no", epost.Recipients.Single().Email);
                    Assert.Contains("Hei, her er tilbudet.", epost.PlainTextMessage);
                    Assert.Equal("tilbud.txt", epost.fileListBox1.Items.Single().Name);
                    // In view mode the tool strip holding the Send button must stay hidden.
                    Assert.False(Vindu.Finn<ToolStrip>(viser).Visible);
                    // Closing the form inside the callback is what lets the ShowDialog call below
                    // return.
                    viser.Close();
                });
                ((IViewer)viser).ShowDialog();
            });
        }
    }
}
