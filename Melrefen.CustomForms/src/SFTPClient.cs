/*
 * Transfers files over SFTP with SSH.NET, driven by the settings of the owning FtpForm.
 * BeginDownload and BeginUpload each start a new thread that builds a connection from the form's
 * host, port, user name, password and optional private key. That thread connects, moves one file
 * or a whole remote directory tree, and then disconnects. Progress goes to the form through the
 * inherited AddMessage. Disconnect reports success with Finito(true). An exception ends the
 * thread's work and is shown only as a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace Melrefen.CustomForms
{
    class SFTPClient : FtpClient
    {
        /// <summary>
        /// Replaced by CreateSFTPClient on every Connect; it stays null until the first connection.
        /// </summary>
        private SftpClient Client { get; set; }

        public SFTPClient(FtpForm ftpForm)
            : base(ftpForm)
        {
        }

        private void CreateSFTPClient()
        {
            PrivateKeyFile[] pkfarray = null;

            if (!String.IsNullOrEmpty(ftpForm.PrivateKey))
            {
                // The key text is written into memory and rewound to position 0; without the
                // rewind PrivateKeyFile would start reading at the end of the stream.
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter theWriter = new StreamWriter(memoryStream);
                theWriter.Write(ftpForm.PrivateKey);
                theWriter.Flush();
                memoryStream.Position = 0;
                var pkf = new PrivateKeyFile(memoryStream);
                pkfarray = new PrivateKeyFile[] { pkf };
            }

            List<AuthenticationMethod> authMethods = new List<AuthenticationMethod>();
            // Password authentication is always offered first; key authentication is added only
            // when PrivateKey is non-empty.
            authMethods.Add(new PasswordAuthenticationMethod(ftpForm.UserName, ftpForm.Password));
            if (!String.IsNullOrEmpty(ftpForm.PrivateKey))
            {
                authMethods.Add(new PrivateKeyAuthenticationMethod(ftpForm.UserName, pkfarray));
            }
            ConnectionInfo connectionInfo = null;
            // A Port of 0 means no port was given, so the overload without a port is used and the
            // library's default port applies.
            if (ftpForm.Port != 0)
            {
                connectionInfo = new ConnectionInfo(ftpForm.Host, ftpForm.Port, ftpForm.UserName, authMethods.ToArray());
            }
            else
            {
                connectionInfo = new ConnectionInfo(ftpForm.Host, ftpForm.UserName, authMethods.ToArray());
            }
            Client = new SftpClient(connectionInfo);

            AddMessage("Oppretter forbindelse til " + connectionInfo.Host);
        }

        private void Connect()
        {
            AddMessage("Kobler opp " + ftpForm.Host);
            CreateSFTPClient();
            // Client.Connect throws if the connection or authentication fails, and the thread's
            // catch block reports it.
            Client.Connect();
        }

        private void Disconnect()
        {
            // This is reached only after a transfer has finished without throwing, which is why it
            // reports success.
            Client.Disconnect();
            AddMessage("Koblet fra " + ftpForm.Host);
            Finito(true);
        }

        private void DownloadFile(string remoteFile, string localFile)
        {
            AddMessage("Begynner nedlasting av " + remoteFile + " til " + localFile);
            string directory = Path.GetDirectoryName(localFile);
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
                AddMessage("Oppretter den manglende mappen " + directory);

            }
            // File.Create overwrites an existing local file. The using block closes it before any
            // remote delete.
            using (Stream output = File.Create(localFile))
            {
                Client.DownloadFile(remoteFile, output);
            }

            // The remote file is deleted only after DownloadFile has returned without an
            // exception.
            if (DeleteFileAfterDownload)
            {
                Client.DeleteFile(remoteFile);
                AddMessage("Sletter " + remoteFile);
            }

            AddMessage("Fullført nedlasting av " + remoteFile + " til " + localFile);
        }

        private void DownloadDirectory(string remotepath, string localpath, bool recursive)
        {
            AddMessage("Begynner nedlasting av "+ remotepath + " til " + localpath);

            // The listing can contain the "." and ".." entries, which the name check below skips
            // without a message.
            IEnumerable<Renci.SshNet.Sftp.SftpFile> files = Client.ListDirectory(remotepath);

            foreach (SftpFile fil in files)
            {
                // Remote names are used to build local paths, so any name that could leave the
                // target folder or is not a valid Windows file name is skipped.
                if (!IsLocalFileName(fil.Name))
                {
                    if ((fil.Name != ".") && (fil.Name != ".."))
                    {
                        AddMessage("Ignorerer ugyldig filnavn " + fil.Name);
                    }
                    continue;
                }

                if (!fil.IsDirectory && !fil.IsSymbolicLink)
                {
                    DownloadFile(fil.FullName, localpath + "\\" + fil.Name);
                }
                else if (fil.IsSymbolicLink)
                {
                    AddMessage("Ignorerer symlinks");
                }
                else if (((fil.Name != ".") & (fil.Name != "..")) & recursive)
                {
                    DownloadDirectory(fil.FullName, localpath + "\\" + fil.Name, recursive);
                }
            }

            AddMessage("Fullført nedlasting av " + remotepath + " til " + localpath);

        }

        private static bool IsLocalFileName(string name)
        {
            // For example "a.txt" passes, while "..", "x/y", "c:z" and any name with a character
            // that Windows forbids in file names are rejected.
            return !string.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(new[] { '/', '\\', ':' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public override void BeginDownload()
        {
            // This is a foreground thread, so it keeps running even if the form closes.
            // FtpClient's handling of ObjectDisposedException covers that case.
            Thread thread = new Thread(() =>
            {
                try
                {
                    string remoteFile = null;
                    string localFile = null;
                    // An empty RemoteFile or "*" downloads all of RemotePath into LocalPath,
                    // subfolders included. Otherwise RemotePath "out", RemoteFile "a.txt",
                    // LocalPath "C:\in" and LocalFile "b.txt" give "out/a.txt" and "C:\in\b.txt".
                    if (string.IsNullOrEmpty(ftpForm.RemoteFile) || (ftpForm.RemoteFile == "*"))
                    {
                        remoteFile = ftpForm.RemotePath;
                        localFile = ftpForm.LocalPath;

                    }
                    else
                    {
                        remoteFile = ftpForm.RemotePath + "/" + ftpForm.RemoteFile;
                        localFile = ftpForm.LocalPath + "\\" + ftpForm.LocalFile;
                    }
                    Connect();

                    if (string.IsNullOrEmpty(ftpForm.RemoteFile) || (ftpForm.RemoteFile == "*"))
                    {
                        DownloadDirectory(remoteFile, localFile, true);
                    }
                    else
                    {
                        DownloadFile(remoteFile, localFile);
                    }
                    Disconnect();
                }
                catch (Exception ex)
                {
                    // Finito is not called on this path, so the form stays open with the error
                    // shown.
                    this.AddMessage(ex.Message);

                }
            });

            thread.Start();
        }

        private void UploadFile(string remoteFile, string localFile)
        {

            // A missing local file is reported as a message rather than thrown.
            if (File.Exists(localFile))
            {
                AddMessage("Begynner opplasting av " + localFile + " til " + remoteFile);
                using (Stream input = File.OpenRead(localFile))
                {
                    Client.UploadFile(input, remoteFile);
                }
                AddMessage("Fullført opplasting av " + localFile + " til " + remoteFile);
            }
            else
            {
                AddMessage("Finner ikke filen " + localFile);
            }
        }

        public override void BeginUpload()
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    // The remote name joins RemotePath and RemoteFile with "/". The local name
                    // comes from GetLocalFilename, which FtpForm has already checked before
                    // starting the upload.
                    string remoteFile = ftpForm.RemotePath + "/" + ftpForm.RemoteFile;
                    string localFile = ftpForm.GetLocalFilename();
                    Connect();
                    UploadFile(remoteFile, localFile);
                    Disconnect();
                }
                catch (Exception ex)
                {
                    this.AddMessage(ex.Message);

                }
            });

            thread.Start();
        }
    }
}
