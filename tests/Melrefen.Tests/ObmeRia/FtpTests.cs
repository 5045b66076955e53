/*
 * Tests the FTP helper's upload and download against real servers on the loopback interface:
 * pyftpdlib with a user and password in one test, and sshd with key login in SFTP mode in the
 * other. Both tests build their parameters through Parametre, which also writes the file to send.
 * Each test then uploads, checks the file under the server root, overwrites it there with new
 * content and downloads it back.
 */
using System;
using System.Diagnostics;
using System.IO;
using ObmeRia.Helpers.Ftp;
using Xunit;

namespace Melrefen.Tests.ObmeRiaTests
{
    public class FtpTests
    {
        /// <summary>
        /// Writes "&lt;Orders/&gt;" into the local folder as bestilling.xml and names inn.xml as
        /// the remote target, so every upload lands as inn.xml under fjernmappe. The caller still
        /// sets host, port and credentials.
        /// </summary>
        static IParameters Parametre(string lokal, string fjernmappe)
        {
            var p = Factory.CreateParameters();
            File.WriteAllText(Path.Combine(lokal, "bestilling.xml"), "<Orders/>");
            p.LocalPath = lokal;
            p.LocalFile = "bestilling.xml";
            p.RemotePath = fjernmappe;
            p.RemoteFile = "inn.xml";
            return p;
        }

        [Fact]
        public void Ftp_laster_opp_og_ned()
        {
            string rot = Tjener.NyMappe(), lokal = Tjener.NyMappe();
            Directory.CreateDirectory(Path.Combine(rot, "ordre"));
            // The lambda gets the port Tjener picks. -w allows writes, and -d makes rot the FTP
            // root, so the remote path "ordre" maps to rot/ordre.
            using (var ftpd = new Tjener("/usr/bin/python3", port => $"-m pyftpdlib -i 127.0.0.1 -p {port} -u bruker -P hemmelig -w -d {rot}"))
            {
                var p = Parametre(lokal, "ordre");
                // In FTP mode the port travels in the host string. The SFTP test sets the Port
                // property instead.
                p.Host = "127.0.0.1:" + ftpd.Port;
                p.UserName = "bruker";
                p.Password = "hemmelig";
                Assert.True(Factory.CreateClient(p).Upload());
                Assert.Equal("<Orders/>", File.ReadAllText(Path.Combine(rot, "ordre", "inn.xml")));

                File.WriteAllText(Path.Combine(rot, "ordre", "inn.xml"), "<Ny/>");
                // With no local folder to put it in, nothing is fetched, and that is no success.
                p.LocalPath = Path.Combine(lokal, "mangler");
                Assert.False(Factory.CreateClient(p).Download());
                p.LocalPath = lokal;
                // With this flag the file must be gone from rot/ordre after a successful fetch, as
                // the last assertion checks.
                p.DeleteFileAfterDownload = true;
                Assert.True(Factory.CreateClient(p).Download());
                Assert.Equal("<Ny/>", File.ReadAllText(Path.Combine(lokal, "inn.xml")));
                Assert.False(File.Exists(Path.Combine(rot, "ordre", "inn.xml")));
            }
        }

        [Fact]
        public void Sftp_laster_opp_og_ned_med_nøkkel()
        {
            string rot = Tjener.NyMappe(), lokal = Tjener.NyMappe(), ssh = Tjener.NyMappe();
            // Host and user keys get an empty passphrase, and the user's public key becomes the
            // only authorized key.
            Process.Start("ssh-keygen", $"-q -t ed25519 -N \"\" -f {ssh}/vert").WaitForExit();
            Process.Start("ssh-keygen", $"-q -t ed25519 -N \"\" -f {ssh}/bruker").WaitForExit();
            File.Copy(ssh + "/bruker.pub", ssh + "/authorized_keys");
            Directory.CreateDirectory("/run/sshd");
            File.WriteAllText(ssh + "/sshd_config", $"HostKey {ssh}/vert\nAuthorizedKeysFile {ssh}/authorized_keys\nStrictModes no\n" +
                "PasswordAuthentication no\nPermitRootLogin yes\nPidFile none\nSubsystem sftp internal-sftp\n");
            using (var sshd = new Tjener("/usr/sbin/sshd", port => $"-D -e -f {ssh}/sshd_config -o ListenAddress=127.0.0.1:{port}"))
            {
                var p = Parametre(lokal, rot);
                p.SFTPMode = true;
                p.Host = "127.0.0.1";
                p.Port = sshd.Port;
                p.UserName = Environment.UserName;
                // sshd refuses password login, so the private key below carries the login.
                p.Password = "-";
                p.PrivateKey = File.ReadAllText(ssh + "/bruker");
                Assert.True(Factory.CreateClient(p).Upload());
                Assert.Equal("<Orders/>", File.ReadAllText(Path.Combine(rot, "inn.xml")));

                // The local file is longer than the one fetched, and must be overwritten in full.
                File.WriteAllText(Path.Combine(rot, "inn.xml"), "<Ny/>");
                Assert.True(Factory.CreateClient(p).Download());
                // The SFTP download is stored under LocalFile, bestilling.xml, while the FTP
                // download above kept the remote name inn.xml.
                Assert.Equal("<Ny/>", File.ReadAllText(Path.Combine(lokal, "bestilling.xml")));
            }
        }
    }
}
