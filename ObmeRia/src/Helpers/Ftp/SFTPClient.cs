/*
 * Downloads and uploads files over SFTP with the SSH.NET library, using the same Parameters as the
 * FTP client. Each Download or Upload builds a fresh SftpClient, connects, transfers and
 * disconnects, so Client only holds the connection of the latest operation. Download fetches
 * either one named file or a whole remote folder tree. The async variants run the same methods on
 * a new thread and drop their result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using Renci.SshNet;

namespace ObmeRia.Helpers.Ftp
{
    class SFTPClient : IFTPClient
    {
        public IParameters Parameters { get; set; }

        private SftpClient Client { get; set; }

        public SFTPClient(IParameters parameters)
        {
            Parameters = parameters;
        }

        public SFTPClient()
        {
            Parameters = Factory.CreateParameters();
        }

        /// <summary>
        /// Password authentication is always offered, and key authentication is added when
        /// PrivateKey holds key text. That text is loaded through an in-memory stream because
        /// PrivateKeyFile reads from a stream.
        /// </summary>
        private void CreateSFTPClient()
        {
            PrivateKeyFile[] keyFiles = null;
            if (!string.IsNullOrEmpty(Parameters.PrivateKey))
            {
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(Parameters.PrivateKey);
                writer.Flush();
                stream.Position = 0;
                PrivateKeyFile keyFile = new PrivateKeyFile(stream);
                keyFiles = new[] { keyFile };
            }
            var authMethods = new List<AuthenticationMethod>();
            authMethods.Add(new PasswordAuthenticationMethod(Parameters.UserName, Parameters.Password));
            if (!string.IsNullOrEmpty(Parameters.PrivateKey)) authMethods.Add(new PrivateKeyAuthenticationMethod(Parameters.UserName, keyFiles));

            // Create sftp client and connect
            // Specify a different port if needed
            ConnectionInfo connectioninfo = null;
            // Port 0 means unset, so the library's default SSH port is used.
            if (Parameters.Port != 0)
            {
                connectioninfo = new ConnectionInfo(Parameters.Host, Parameters.Port, Parameters.UserName, authMethods.ToArray());
            }
            else
            {
                connectioninfo = new ConnectionInfo(Parameters.Host, Parameters.UserName, authMethods.ToArray());
            }
            Client = new SftpClient(connectioninfo);
        }

        /// <summary>
        /// Must run before any transfer, because every other member uses Client and Client only
        /// exists after this call.
        /// </summary>
        private void Connect()
        {
            CreateSFTPClient();
            Client.Connect();
        }

        private void Disconnect()
        {
            Client.Disconnect();
        }

        /// <summary>
        /// Creates the local folder chain when needed and overwrites any existing local file; the
        /// remote file is deleted only after its download returned without error.
        /// </summary>
        private void DownloadFile(string remoteFile, string localFile)
        {
            string filepath = Path.GetDirectoryName(localFile);
            if (!System.IO.Directory.Exists(filepath))
            {
                System.IO.Directory.CreateDirectory(filepath);
            }
            using (Stream fileStream = File.Create(localFile))
            {
                Client.DownloadFile(remoteFile, fileStream);
            }

            // Slet fil på ftp server
            if (Parameters.DeleteFileAfterDownload)
            {
                Client.DeleteFile(remoteFile);
            }
            return;
        }

        /// <summary>
        /// Accepts only a single path segment. Empty names, . and .., names with a directory
        /// separator such as ..\x or a/b, and names the path API rejects all give false, so remote
        /// names cannot place files outside the local folder.
        /// </summary>
        private static bool IsPlainName(string name)
        {
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return false;
            }
            try
            {
                return Path.GetFileName(name) == name;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Plain files go to localpath\name, and subfolders are entered into the matching local
        /// subfolder when recursive is set. Symbolic links are skipped whether they point at files
        /// or at folders.
        /// </summary>
        private void DownloadDirectory(string remotepath, string localpath, bool recursive)
        {
            IEnumerable<Renci.SshNet.Sftp.SftpFile> files = Client.ListDirectory(remotepath);

            foreach (Renci.SshNet.Sftp.SftpFile file in files)
            {
                if (!file.IsDirectory && !file.IsSymbolicLink)
                {
                    if (IsPlainName(file.Name))
                    {
                        DownloadFile(file.FullName, localpath + "\\" + file.Name);
                    }
                }
                else if (!file.IsSymbolicLink)
                {
                    if (file.Name != "." && file.Name != ".." & recursive && IsPlainName(file.Name))
                    {
                        DownloadDirectory(file.FullName, localpath + "\\" + file.Name, recursive);
                    }
                }
            }
        }
        /// <summary>
        /// RemoteFile empty or * copies the whole RemotePath tree into LocalPath; any other value,
        /// including a mask such as *.xml, is taken as one literal name. Example: RemotePath /out,
        /// RemoteFile a.xml, LocalPath C:\in and LocalFile b.xml fetch /out/a.xml into C:\in\b.xml.
        /// Here LocalFile is always joined to LocalPath, unlike in GetLocalFilename. Any exception,
        /// including one partway through a tree, gives false.
        /// </summary>
        public bool Download()
        {
            bool result = true;
            try
            {
                string remotepath = null;
                string localpath = null;

                if (string.IsNullOrEmpty(Parameters.RemoteFile) || Parameters.RemoteFile == "*")
                {
                    remotepath = Parameters.RemotePath;
                    localpath = Parameters.LocalPath;
                }
                else
                {
                    remotepath = Parameters.RemotePath + "/" + Parameters.RemoteFile;
                    localpath = Parameters.LocalPath + "\\" + Parameters.LocalFile;
                }
                Connect();
                if (string.IsNullOrEmpty(Parameters.RemoteFile) || Parameters.RemoteFile == "*")
                {
                    DownloadDirectory(remotepath, localpath, true);
                }
                else
                {
                    DownloadFile(remotepath, localpath);
                }
                Disconnect();
            }
            catch (Exception)
            {
                // Download error
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns immediately, and the result of Download on the new thread is discarded.
        /// </summary>
        public void DownloadAsync()
        {
            // Async download files
            // http://msdn.microsoft.com/en-us/library/system.threading.parameterizedthreadstart.aspx
            Thread myThread = new Thread(() =>
            {
                this.Download();
            });
            myThread.Start();
        }

        /// <summary>
        /// A missing local file is skipped without error, so Upload still returns true.
        /// </summary>
        private void UploadFile(string remoteFile, string localFile)
        {
            if (File.Exists(localFile))
            {
                using (Stream fileStream = File.OpenRead(localFile))
                {
                    Client.UploadFile(fileStream, remoteFile);
                }
            }
        }

        /// <summary>
        /// The target is RemotePath/RemoteFile, and the source comes from GetLocalFilename.
        /// </summary>
        public bool Upload()
        {
            bool result = true;
            try
            {
                string remoteFile = Parameters.RemotePath + "/" + Parameters.RemoteFile;
                string localFile = Parameters.GetLocalFilename();
                Connect();
                UploadFile(remoteFile, localFile);
                Disconnect();
            }
            catch (Exception)
            {
                // Upload error
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Like DownloadAsync, this returns at once and never reports the result of Upload.
        /// </summary>
        public void UploadAsync()
        {
            Thread myThread = new Thread(() =>
            {
                this.Upload();
            });
            myThread.Start();
        }
    }
}
