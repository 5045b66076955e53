/*
 * A form that holds the settings for one FTP or SFTP transfer and shows its progress. When it is
 * first shown it starts a download or an upload, chosen by IsUploading, and hands itself to an
 * SFTPClient when SFTPMode is set or to a SimpleFtpClient otherwise. The client works on its own
 * thread and calls back through FtpClient, which marshals AddMessage, AddTransferedBytes and
 * Finito onto this form's thread with Invoke. The helper methods build host and file URLs, the
 * full local file name and the credentials from the same properties.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Text;
using DevExpress.XtraEditors;
using System.IO;

namespace Melrefen.CustomForms
{
    public partial class FtpForm : XtraForm
    {
        /// <summary>
        /// Set to a new client each time a transfer starts, so it always refers to the most recent
        /// transfer.
        /// </summary>
        private FtpClient ftpClient;
        /// <summary>
        /// Backs both IsUploading and IsDownloading, so its default of false makes a new form
        /// download.
        /// </summary>
        private bool _isUploading = false;
        /// <summary>
        /// Running total of bytes reported by the client across the whole transfer; it is never
        /// reset.
        /// </summary>
        private int totalNumberOfBytes = 0;

        public FtpForm()
        {
            InitializeComponent();
        }

        public bool IsUploading
        {
            get { return _isUploading; }
            set { _isUploading = value; }
        }

        /// <summary>
        /// This is the inverse view of the same field, so setting either property sets the other.
        /// </summary>
        public bool IsDownloading
        {
            get { return !_isUploading; }
            set { _isUploading = !value; }
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PrivateKey { get; set; }
        public string PublicKey { get; set; }
        public string LocalPath { get; set; }
        public string LocalFile { get; set; }
        public string RemoteFile { get; set; }
        public string RemotePath { get; set; }
        public string RenameTo { get; set; }
        public bool PassiveMode { get; set; }
        public bool SFTPMode { get; set; }
        public bool FTPSMode { get; set; }
        //Slett nedlastet fil på server om nedlastingen er vellykka. 
        public bool DeleteFileAfterDownload { get; set; }
        public bool GetSolvaliaAttachments { get; set; }
        public bool WaitForSolvaliaAttachment { get; set; }
        public bool KeepOpen { get; set; }

        /// <summary>
        /// Starting here rather than in the constructor means the window handle already exists,
        /// which FtpClient checks before it forwards any callback.
        /// </summary>
        private void FtpForm_Shown(object sender, EventArgs e)
        {
            if (IsDownloading)
            {
                BeginDownload();
            }
            else
            {
                BeginUpload();
            }
        }

        /// <summary>
        /// Unlike an upload, a download does no local check first, because the local target need
        /// not exist yet.
        /// </summary>
        private void BeginDownload()
        {
            if (SFTPMode)
            {
                ftpClient = new SFTPClient(this);
            }
            else
            {
                ftpClient = new SimpleFtpClient(this);
            }

            ftpClient.BeginDownload();
        }

        private void BeginUpload()
        {
            // The name is resolved from LocalFile and LocalPath by GetLocalFilename; a null result
            // means LocalFile was empty.
            string localFile = GetLocalFilename();

            if (string.IsNullOrEmpty(localFile))
            {
                AddMessage("Navnet til fila som skal lastes opp er ikke gitt");
                // Finito(false) changes nothing, so the form stays open and shows this message.
                Finito(false);
                return;
            }
            else if (!File.Exists(localFile))
            {
                AddMessage(string.Format("Finner ikke fila: {0}", localFile));
                Finito(false);
                return;
            }

            if (SFTPMode)
            {
                ftpClient = new SFTPClient(this);
            }
            else
            {
                ftpClient = new SimpleFtpClient(this);
            }

            ftpClient.BeginUpload();
        }

        internal void AddMessage(string message)
        {
            // Each message goes on its own line by appending CRLF to the memo's text.
            messages.Text += string.Format("{0}\r\n", message);
        }

        internal void AddTransferedBytes(int numBytes)
        {
            totalNumberOfBytes += numBytes;
            ShowBytes();
        }

        private void ShowBytes()
        {
            // Integer division truncates, so 1023 bytes shows 0 and 1500 bytes shows 1.
            int kb = totalNumberOfBytes / 1024;
            lblBytes.Text = kb.ToString();
        }

        internal void Finito(bool success)
        {
            // Setting DialogResult on a modal form closes it, so only a successful transfer with
            // KeepOpen false closes the window.
            if (success && !KeepOpen)
            {
                DialogResult = DialogResult.OK;
            }
        }

        internal string GetHostUrlString()
        {
            if (!Host.StartsWith("ftp://", StringComparison.InvariantCultureIgnoreCase))
            {
                return "ftp://" + Host;
            }
            return Host;
        }

        internal string GetFolderUrlString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(RemotePath);
            // A slash is added only when RemotePath is non-empty and lacks one; this lets
            // GetFileUrlString append a file name directly.
            if (!string.IsNullOrEmpty(RemotePath) && !RemotePath.EndsWith("/"))
            {
                builder.Append("/");
            }

            // The slash is added before escaping, so Uri.EscapeDataString escapes it together with
            // the rest of the path.
            string escapedPath = Uri.EscapeDataString(builder.ToString());
            UriBuilder uriBuilder = new UriBuilder(GetHostUrlString());
            uriBuilder.Path = escapedPath;

            return uriBuilder.Uri.AbsoluteUri;
        }

        internal string GetFileUrlString(string filnavn)
        {
            // The file name is appended without escaping.
            return GetFolderUrlString() + filnavn;
        }

        internal string GetLocalFilename()
        {
            // With LocalFile "a.txt" and LocalPath "C:\data" this returns "C:\data\a.txt". If
            // LocalFile already contains a directory it is returned as given. If LocalPath is
            // empty the bare name is returned. An empty LocalFile gives null.
            if (!string.IsNullOrEmpty(LocalFile))
            {
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(LocalFile)))
                {
                    return LocalFile;
                }
                else if (!string.IsNullOrEmpty(LocalPath))
                {
                    StringBuilder builder = new StringBuilder(LocalPath);
                    // A backslash is added only when LocalPath does not already end in one, so
                    // "C:\data\" and "C:\data" give the same result.
                    if (!LocalPath.EndsWith("\\"))
                    {
                        builder.Append("\\");
                    }
                    builder.Append(LocalFile);
                    return builder.ToString();
                }

                return LocalFile;
            }
            return null;
        }

        internal NetworkCredential GetCredentials()
        {
            return new NetworkCredential(UserName, Password);
        }

    }
}
