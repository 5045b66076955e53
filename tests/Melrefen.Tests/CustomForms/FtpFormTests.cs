/*
 * Tests FtpForm transfers against real servers started through Tjener: pyftpdlib for FTP, and sshd
 * with freshly generated keys for SFTP. LastOppOgNed uploads a local file, downloads it back with
 * delete-after-download, and checks both copies. Overfør shows the form modally on an STA thread
 * with Vindu.Kjør. A timer closes the form after 20 s so a failed transfer ends the test instead
 * of hanging it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrefen.CustomForms;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;

namespace Melrefen.Tests.CustomFormsTests
{
    public class FtpFormTests
    {
        /// <summary>
        /// Shows the form as a caller does; it closes itself with OK when the transfer is done.
        /// A transfer that fails leaves it open, so it is closed after a while.
        /// </summary>
        static DialogResult Overfør(FtpForm form)
        {
            // Stays None if ShowDialog never returns, which Vindu.Kjør then reports as a timeout.
            DialogResult svar = DialogResult.None;
            Vindu.Kjør(() =>
            {
                // This is the Windows Forms timer, so it ticks on the dialog's message loop and
                // Close runs on the form's own thread. A form closed this way does not report OK.
                var frist = new Timer { Interval = 20000 };
                frist.Tick += (s, e) => form.Close();
                frist.Start();
                svar = form.ShowDialog();
                // Disposed once the dialog has returned, so it cannot tick again.
                frist.Dispose();
            });
            return svar;
        }

        /// <summary>
        /// Plain FTP names the downloaded file after the remote one unless LocalFile holds a folder; SFTP puts LocalFile in LocalPath.
        /// </summary>
        static void LastOppOgNed(Func<FtpForm> nyttSkjema, string rot, string nedlastet)
        {
            // Upload and download share this local folder, so the downloaded file is read from the
            // same place the upload came from.
            string lokal = Tjener.NyMappe();
            File.WriteAllText(Path.Combine(lokal, "ut.xml"), "<Ordre/>");

            var opp = nyttSkjema();
            opp.IsUploading = true;
            opp.LocalPath = lokal;
            // LocalFile is a name inside LocalPath, not a full path.
            opp.LocalFile = "ut.xml";
            opp.RemoteFile = "ordre.xml";
            Assert.Equal(DialogResult.OK, Overfør(opp));
            Assert.Equal("<Ordre/>", File.ReadAllText(Path.Combine(rot, "ordre.xml")));

            var ned = nyttSkjema();
            ned.IsDownloading = true;
            ned.LocalPath = lokal;
            // The caller passes the file name the download should produce, because plain FTP and
            // SFTP handle LocalFile differently.
            ned.LocalFile = "inn.xml";
            ned.RemoteFile = "ordre.xml";
            ned.DeleteFileAfterDownload = true;
            Assert.Equal(DialogResult.OK, Overfør(ned));
            Assert.Equal("<Ordre/>", File.ReadAllText(Path.Combine(lokal, nedlastet)));
            // DeleteFileAfterDownload must remove ordre.xml from the server folder.
            Assert.False(File.Exists(Path.Combine(rot, "ordre.xml")));
        }

        [Fact]
        public void Ftp_laster_opp_og_ned()
        {
            string rot = Tjener.NyMappe();
            // pyftpdlib listens on loopback with one user, write permission (-w) and rot as its
            // root folder.
            using (var ftpd = new Tjener("/usr/bin/python3", port => $"-m pyftpdlib -i 127.0.0.1 -p {port} -u bruker -P hemmelig -w -d {rot}"))
            {
                // For FTP the port goes in Host as host:port. The SFTP test uses the Port property
                // instead.
                LastOppOgNed(() => new FtpForm { Host = "127.0.0.1:" + ftpd.Port, UserName = "bruker", Password = "hemmelig", PassiveMode = true }, rot, "ordre.xml");

                // Each '?' in a mask stands for one character: "f?.xml" fetches and deletes f1.xml, not f.xml.
                string lokal = Tjener.NyMappe();
                File.WriteAllText(Path.Combine(rot, "f1.xml"), "1");
                File.WriteAllText(Path.Combine(rot, "f.xml"), "0");
                var ned = new FtpForm { Host = "127.0.0.1:" + ftpd.Port, UserName = "bruker", Password = "hemmelig", PassiveMode = true,
                    IsDownloading = true, LocalPath = lokal, RemoteFile = "f?.xml", DeleteFileAfterDownload = true };
                Assert.Equal(DialogResult.OK, Overfør(ned));
                Assert.Equal(new[] { "f1.xml" }, Directory.GetFiles(lokal).Select(Path.GetFileName));
                Assert.True(File.Exists(Path.Combine(rot, "f.xml")));
            }
        }

        [Fact]
        public void Sftp_laster_opp_og_ned()
        {
            string rot = Tjener.NyMappe(), ssh = Tjener.NyMappe();
            // Host and user keys are generated with an empty passphrase so sshd and the form can
            // use them without prompting.
            Process.Start("ssh-keygen", $"-q -t ed25519 -N \"\" -f {ssh}/vert").WaitForExit();
            Process.Start("ssh-keygen", $"-q -t ed25519 -N \"\" -f {ssh}/bruker").WaitForExit();
            // The user's public key becomes the only authorized key.
            File.Copy(ssh + "/bruker.pub", ssh + "/authorized_keys");
            // OpenSSH's sshd refuses to start without the privilege separation folder /run/sshd.
            Directory.CreateDirectory("/run/sshd");
            // StrictModes no lets sshd accept key files in the temporary folder.
            // PasswordAuthentication no forces key login, and PermitRootLogin yes lets that login
            // succeed when the test runs as root.
            File.WriteAllText(ssh + "/sshd_config", $"HostKey {ssh}/vert\nAuthorizedKeysFile {ssh}/authorized_keys\nStrictModes no\n" +
                "PasswordAuthentication no\nPermitRootLogin yes\nPidFile none\nSubsystem sftp internal-sftp\n");
            // -D keeps sshd in the foreground so Tjener owns the process, and -e sends its log to
            // stderr.
            using (var sshd = new Tjener("/usr/sbin/sshd", port => $"-D -e -f {ssh}/sshd_config -o ListenAddress=127.0.0.1:{port}"))
            {
                // The password "-" cannot log in since sshd allows only keys, so the transfer
                // depends on PrivateKey. RemotePath points uploads at rot.
                LastOppOgNed(() => new FtpForm
                {
                    SFTPMode = true, Host = "127.0.0.1", Port = sshd.Port, UserName = Environment.UserName, Password = "-",
                    PrivateKey = File.ReadAllText(ssh + "/bruker"), RemotePath = rot
                }, rot, "inn.xml");
            }
        }
    }
}
