/*
 * Downloads and uploads files over FTP with FtpWebRequest, driven entirely by the shared
 * Parameters object. Download first lists the remote folder. It then fetches either one named file
 * or, when RemoteFile holds * or ?, every listed name that matches that mask, optionally pairing
 * files that share a base name; downloaded files can be deleted on the server. Upload streams the
 * local file named by GetLocalFilename to the remote URL. The sync methods catch exceptions and
 * return true or false, while the async variants run the same steps in request callbacks and
 * report nothing back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace ObmeRia.Helpers.Ftp
{
    class FTPClient : IFTPClient
    {
        /// <summary>
        /// Parameters is read on every request, so changes made between calls take effect on the
        /// next one.
        /// </summary>
        public IParameters Parameters { get; set; }

        public FTPClient(IParameters parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Starts with empty parameters from Factory, so the caller must fill at least Host before
        /// any request.
        /// </summary>
        public FTPClient()
        {
            Parameters = Factory.CreateParameters();
        }

        private Uri CreateFileUri()
        {
            StringBuilder sb = new StringBuilder();
            if (!Parameters.Host.ToUpper().StartsWith("FTP://"))
            {
                sb.Append(string.Format("ftp://{0}", Parameters.Host));
            }
            else
            {
                sb.Append(Parameters.Host);
            }
            if (!string.IsNullOrEmpty(Parameters.RemotePath))
            {
                sb.Append(string.Format("/{0}", Parameters.RemotePath));
            }
            if (!string.IsNullOrEmpty(Parameters.RemoteFile))
            {
                sb.Append(string.Format("/{0}", Parameters.RemoteFile));
            }
            return new Uri(sb.ToString());
        }

        /// <summary>
        /// Used for the listing and upload requests. Binary transfer, passive mode and a connection
        /// that closes after each request are fixed here.
        /// </summary>
        private FtpWebRequest MakeRequest(string method)
        {
            Uri uri = CreateFileUri();
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = Parameters.GetCredentials();
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            request.Method = method;
            return request;
        }

        /// <summary>
        /// Same settings as the other overload but with an explicit URL. It serves per-file
        /// download and delete, where the name comes from the listing rather than from RemoteFile.
        /// </summary>
        private FtpWebRequest MakeRequest(string url, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Credentials = Parameters.GetCredentials();
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            request.Method = method;
            return request;
        }

        private System.Text.RegularExpressions.Regex MakeRegex(string filemask)
        {
            // Turn filemask into regex equivalent

            // The special characters "^", "$", "+", "(", ")", ".", "{", "}", "[", "]", "|", and "\\"
            // are taken as the actual characters rather than as special characters:
            // All other characters are taken as literal characters.
            // "*" -> ".*"
            // "?" -> "."

            StringBuilder regex = new StringBuilder();
            // Example: "inv?.xml" becomes "^inv.\.xml$". The ^ and $ anchors make the mask match
            // whole names only.
            char[] chars = filemask.ToCharArray();

            // Each mask character maps to one regex token, so escaped dots, brackets and the like
            // stay literal instead of acting as regex syntax.
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '*')
                {
                    regex.Append(".*");
                }
                else if (chars[i] == '?')
                {
                    regex.Append(".");
                }
                else if ("+()^$.{}[]|\\".IndexOf(chars[i]) != -1)
                {
                    regex.Append('\\').Append(chars[i]);
                }
                else
                {
                    regex.Append(chars[i]);
                }
            }
            // The listed names are lowercased at the IsMatch call, so lowercasing the finished
            // pattern as well makes the mask case-insensitive. The escape backslashes and wildcard
            // tokens contain no letters, so lowercasing leaves them unchanged.
            return new System.Text.RegularExpressions.Regex("^" + regex.ToString().ToLower() + "$");
        }

        /// <summary>
        /// Decides between the single-file path and the mask path in Download.
        /// </summary>
        private bool ContainsWildCards(string filename)
        {
            return filename.Contains("*") || filename.Contains("?");
        }

        /// <summary>
        /// Guards local target paths built from remote names. Both paths are resolved to full form
        /// and the folder gets a trailing backslash, so C:\in does not accept C:\inbox\a.xml, and
        /// C:\in\..\a.xml resolves to C:\a.xml and is rejected. Any path that makes the resolver
        /// throw counts as outside.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder);
                if (!root.EndsWith("\\"))
                {
                    root += "\\";
                }
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies in 16 KB blocks until Read returns 0; neither stream is closed here, which is
        /// left to the caller.
        /// </summary>
        private void CopyStream(Stream src, Stream dest)
        {
            byte[] buffer = new byte[0x4000];
            int count = 0;
            while ((count = src.Read(buffer, 0, 0x4000)) > 0)
            {
                dest.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// Any failure, including a missing remote file, is reported as false. DownloadFile ignores
        /// this result, so a failed delete does not fail the download.
        /// </summary>
        private bool DeleteFile(string remoteFilename)
        {
            // Delete file on remote ftp server
            try
            {
                string url = Parameters.GetFileUrlString(remoteFilename);
                FtpWebRequest request = MakeRequest(url, WebRequestMethods.Ftp.DeleteFile);
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one name per line and stops at end of stream or at the first empty line, whichever
        /// comes first; the caller closes the response.
        /// </summary>
        private List<string> GetFilesToDownload(FtpWebResponse response)
        {
            StreamReader sr = new StreamReader(response.GetResponseStream());
            List<string> files = new List<string>();
            string filename = sr.ReadLine();
            while (!string.IsNullOrEmpty(filename))
            {
                files.Add(filename);
                filename = sr.ReadLine();
            }
            return files;
        }

        /// <summary>
        /// Returns false on any failure of the transfer. The remote delete runs only after the
        /// local copy is written, so a failed download never removes the remote file.
        /// </summary>
        private bool DownloadFile(string remoteFilename, string localFilename)
        {
            try
            {
                string url = Parameters.GetFileUrlString(remoteFilename);
                FtpWebRequest request = MakeRequest(url, WebRequestMethods.Ftp.DownloadFile);
                using (WebResponse response = request.GetResponse())
                using (Stream rstream = response.GetResponseStream())
                // FileMode.Create overwrites an existing local file. The streams are closed even if
                // the copy throws.
                using (FileStream fs = new FileStream(localFilename, FileMode.Create))
                {
                    CopyStream(rstream, fs);
                }
            }
            catch (Exception)
            {
                // ERROR: Not able to download files
                return false;
            }
            if (Parameters.DeleteFileAfterDownload)
            {
                DeleteFile(remoteFilename);
            }
            return true;
        }

        /// <summary>
        /// Single-file case, which does not consult the listing. LocalFile is used when its
        /// directory exists. A bare name has an empty directory that does not exist, so it falls
        /// back to LocalPath plus RemoteFile, e.g. C:\in and a.xml give C:\in\a.xml. With neither,
        /// nothing is fetched and the result is false.
        /// </summary>
        private bool DownloadFile()
        {
            bool result = false;
            string filename = null;
            if (!string.IsNullOrEmpty(Parameters.LocalFile) && Directory.Exists(Path.GetDirectoryName(Parameters.LocalFile)))
            {
                filename = Parameters.LocalFile;
            }
            else if (Directory.Exists(Parameters.LocalPath))
            {
                StringBuilder sb = new StringBuilder(Parameters.LocalPath);
                if (!Parameters.LocalPath.EndsWith("\\"))
                {
                    sb.Append("\\");
                }
                sb.Append(Parameters.RemoteFile);
                filename = sb.ToString();
            }
            if (!string.IsNullOrEmpty(filename) && DownloadFile(Parameters.RemoteFile, filename))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true when nothing matched, and false when every download that was tried failed.
        /// </summary>
        private bool DownloadFiles(List<string> remoteFiles)
        {
            // Both checks run before any transfer, so a bad local folder fails the whole batch
            // without touching the server.
            if (string.IsNullOrEmpty(Parameters.LocalPath))
            {
                // ERROR: no local path to place downloaded files
                return false;
            }
            if (!Directory.Exists(Parameters.LocalPath))
            {
                // ERROR: Local path to place downloaded files does not exist
                return false;
            }
            string localpath = Parameters.LocalPath;
            // Targets are built by plain concatenation, so the trailing backslash must be there.
            if (!localpath.EndsWith("\\"))
            {
                localpath += "\\";
            }
            System.Text.RegularExpressions.Regex regex = MakeRegex(Parameters.RemoteFile);
            int downloaded = 0, failed = 0;
            foreach (string remoteFile in remoteFiles)
            {
                // A listed name must match the mask and must not lead outside LocalPath, so a name
                // such as ..\x is skipped.
                if (regex.IsMatch(remoteFile.ToLower()) && IsWithinFolder(localpath, localpath + remoteFile))
                {
                    // A partner is any other listed name with the same base name, compared
                    // case-sensitively, e.g. inv1.pdf for inv1.xml, whether or not it matches the
                    // mask. With WaitForSolvaliaAttachment, a matched file without a partner is
                    // skipped in this run and counts as neither downloaded nor failed. With
                    // GetSolvaliaAttachments, each partner is downloaded too, and its outcome is
                    // not counted.
                    if (Parameters.WaitForSolvaliaAttachment ||
                        Parameters.GetSolvaliaAttachments)
                    {
                        bool hasAttachment = !Parameters.WaitForSolvaliaAttachment; // we dont need an attachment, we will fetch it automatically if there is one
                        foreach (string file in remoteFiles)
                        {
                            string filename1 = Path.GetFileNameWithoutExtension(file);
                            string filename2 = Path.GetFileNameWithoutExtension(remoteFile);
                            if (filename1.Equals(filename2) && !file.Equals(remoteFile))
                            {
                                hasAttachment = true;
                                if (Parameters.GetSolvaliaAttachments && IsWithinFolder(localpath, localpath + file)) DownloadFile(file, localpath + file);
                            }
                        }
                        if (!hasAttachment) continue;
                    }
                    if (DownloadFile(remoteFile, localpath + remoteFile))
                    {
                        downloaded++;
                    }
                    else
                    {
                        failed++;
                    }
                }
            }
            // Example: three matches with one success and two failures give true; two matches that
            // both fail give false.
            return downloaded > 0 || failed == 0;
        }

        /// <summary>
        /// The listing only feeds the batch path; the single-file path ignores it.
        /// </summary>
        private bool Download(List<string> remoteFiles)
        {
            bool result = false;
            // Do any of the remote files match the request?
            if (ContainsWildCards(Parameters.RemoteFile))
            {
                result = DownloadFiles(remoteFiles);
            }
            else
            {
                result = DownloadFile();
            }
            return result;
        }

        /// <summary>
        /// Runs when the listing started by DownloadAsync completes. The download result is
        /// discarded and every exception is caught here, so the caller never learns whether it
        /// succeeded.
        /// </summary>
        private void CallbackListDirectory(IAsyncResult result)
        {
            try
            {
                // Get results
                FtpWebRequest request = (FtpWebRequest)result.AsyncState;

                FtpWebResponse response = (FtpWebResponse)request.EndGetResponse(result);

                // Get a list of all the files
                List<string> remoteFiles = GetFilesToDownload(response);
                response.Close();

                // Download file(s)
                Download(remoteFiles);
            }
            catch (Exception)
            {
                // ERROR: Not able to receive pipeline result
            }
        }

        /// <summary>
        /// Reports whether both the listing and the download step succeeded.
        /// </summary>
        public bool Download()
        {
            bool result = true;
            try
            {
                // Get results from request
                FtpWebRequest request = MakeRequest(WebRequestMethods.Ftp.ListDirectory);
                // Any error while listing, such as an unreachable host or rejected credentials,
                // ends in false through the catch.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                // Get a list of all the files
                List<string> remoteFiles = GetFilesToDownload(response);
                response.Close();

                // Download file(s)
                result = Download(remoteFiles);
            }
            catch (Exception)
            {
                // ERROR: Not able to receive pipeline result
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns as soon as the listing request has started; errors in starting it are caught
        /// here, and the rest happens in CallbackListDirectory.
        /// </summary>
        public void DownloadAsync()
        {
            // Async method where we wait for the result
            try
            {
                // Make an async request
                FtpWebRequest request = MakeRequest(WebRequestMethods.Ftp.ListDirectory);
                request.BeginGetResponse(CallbackListDirectory, request);

            }
            catch (Exception)
            {
                // ERROR: Not able to initiate async request
            }
        }

        /// <summary>
        /// Copies the whole local file into the request stream. Disposing that stream in finally
        /// ends the upload body, which FtpWebRequest needs before the response can be read; that is
        /// why callers ask for the response only afterwards.
        /// </summary>
        private void Upload(Stream requestStream)
        {
            try
            {
                // FileMode.Open throws if the file is missing, and a null name from
                // GetLocalFilename throws as well; callers turn both into failure.
                using (FileStream fileStream = new FileStream(Parameters.GetLocalFilename(), FileMode.Open))
                {
                    CopyStream(fileStream, requestStream);
                }
            }
            finally
            {
                requestStream.Dispose();
            }
        }

        /// <summary>
        /// Finishes the async upload in the request-stream callback and then waits for the server
        /// response within that same callback; failures are caught and dropped.
        /// </summary>
        private void CallbackdUploadRequestStream(IAsyncResult result)
        {
            try
            {
                // Get results
                FtpWebRequest request = (FtpWebRequest)result.AsyncState;

                Stream requestStream = request.EndGetRequestStream(result);

                Upload(requestStream);
                request.GetResponse().Close();
            }
            catch (Exception)
            {
                // ERROR: Not able to connect to remote location
            }
        }

        /// <summary>
        /// Returns true only if the stream copy and the final response both succeed.
        /// </summary>
        public bool Upload()
        {
            bool result = true;
            try
            {
                FtpWebRequest request = MakeRequest(WebRequestMethods.Ftp.UploadFile);
                Upload(request.GetRequestStream());
                // Reading the response is what confirms that the server took the file.
                request.GetResponse().Close();
            }
            catch (Exception)
            {
                // ERROR: Not able to connect to remote location
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns once the request stream has been requested; the outcome of the upload is never
        /// reported.
        /// </summary>
        public void UploadAsync()
        {
            try
            {
                // Make an async request
                FtpWebRequest request = MakeRequest(WebRequestMethods.Ftp.UploadFile);
                request.BeginGetRequestStream(CallbackdUploadRequestStream, request);
            }
            catch (Exception)
            {
                // ERROR: Not able to initiate async request
            }
        }
    }
}
