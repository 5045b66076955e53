/*
 * Holds the connection and file settings for both FTP clients and derives remote URLs, a local
 * file name and credentials from them. FTPClient builds its per-file download and delete URLs with
 * these helpers.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace ObmeRia.Helpers.Ftp
{
    internal class Parameters : IParameters
    {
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

        public bool DeleteFileAfterDownload { get; set; }

        public bool KeepOpen { get; set; }

        public bool GetSolvaliaAttachments { get; set; }

        public bool WaitForSolvaliaAttachment { get; set; }

        /// <summary>
        /// Host must be set; the ftp scheme is added only when missing, compared
        /// case-insensitively.
        /// </summary>
        public string GetHostUrlString()
        {
            if (!Host.StartsWith("ftp://", StringComparison.InvariantCultureIgnoreCase))
            {
                return "ftp://" + Host;
            }
            return Host;
        }

        /// <summary>
        /// Wraps RemotePath in exactly one leading and one trailing slash: in and /in/ both give
        /// /in/, and an empty path gives /. With Host srv the result is srv/in/ behind the ftp
        /// scheme.
        /// </summary>
        public string GetFolderUrlString()
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(RemotePath))
            {
                sb.Append("/");
            }
            else
            {
                if (!RemotePath.StartsWith("/"))
                    sb.Append("/");
                sb.Append(RemotePath);
                if (!RemotePath.EndsWith("/"))
                    sb.Append("/");
            }
            
            return GetHostUrlString() + sb.ToString();
        }

        /// <summary>
        /// Appends the name as given, without escaping, so it must already be valid in a URL.
        /// </summary>
        public string GetFileUrlString(string filnavn)
        {
            return GetFolderUrlString() + filnavn;
        }

        /// <summary>
        /// A LocalFile with a directory part is returned as it is. A bare name is joined to
        /// LocalPath with a backslash, e.g. C:\out and a.xml give C:\out\a.xml. A bare name without
        /// LocalPath is returned alone and resolves against the current directory, and no LocalFile
        /// gives null.
        /// </summary>
        public string GetLocalFilename()
        {
            if (!string.IsNullOrEmpty(LocalFile))
            {
                if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(LocalFile)))
                {
                    return LocalFile;
                }
                else if (!string.IsNullOrEmpty(LocalPath))
                {
                    StringBuilder sb = new StringBuilder(LocalPath);
                    if (!LocalPath.EndsWith("\\"))
                    {
                        sb.Append("\\");
                    }
                    sb.Append(LocalFile);
                    return sb.ToString();
                }
                return LocalFile;
            }
            return null;
        }

        /// <summary>
        /// Builds a new credential on each call from the current user name and password.
        /// </summary>
        public NetworkCredential GetCredentials()
        {
            return new NetworkCredential(UserName, Password);
        }
    }
}
