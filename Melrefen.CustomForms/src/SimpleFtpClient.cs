/*
 * Transfers files over FTP or FTPS using settings read from the FtpForm given to the base class,
 * reporting progress through AddMessage and AddTransferedBytes and ending each transfer with a
 * Finito call carrying its success. A download first lists the remote folder asynchronously. The
 * listing then either fetches the single named file, corrected to the server's letter case, or,
 * when the name holds * or ?, turns it into a case-insensitive regex and fetches each match,
 * pairing data files with same-named PDF attachments. An upload gets the request stream
 * asynchronously, copies the local file into it and can rename the remote file afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Melrefen.CustomForms
{
	class SimpleFtpClient : FtpClient
	{
		public SimpleFtpClient(FtpForm ftpForm)
			: base(ftpForm)
		{
		}

		/// <summary>
		/// Builds an anchored pattern where * becomes .* and regex metacharacters are escaped, then
		/// lowercases it; callers lowercase file names too, so matching ignores case. Example:
		/// "Ord*.x?l" gives "^ord.*\.x.l$", which matches "ord17.xml" but not "ord17.xml.bak".
		/// </summary>
		private Regex MakeRegex(string filemask)
		{
			//Lag en regex av mask med wildcards
			StringBuilder sb = new StringBuilder("^");
			char[] chars = filemask.ToCharArray();
			foreach (char c in chars)
			{
				switch (c)
				{
					case '*':
						sb.Append(".*");
						break;

					case '?':
						// Each '?' matches exactly one character, so "a?.txt" does not match
						// "a.txt".
						sb.Append(".");
						break;

					case '+':
					case '(':
					case ')':
					case '^':
					case '$':
					case '.':
					case '{':
					case '}':
					case '[':
					case ']':
					case '|':
					case '\\':
						sb.Append('\\').Append(c);
						break;

					default:
						sb.Append(c);
						break;
				}
			}
			sb.Append("$");

			return new Regex(sb.ToString().ToLower());
		}

		private bool ContainsWildCards(string filename)
		{
			return filename.Contains("*") || filename.Contains("?");
		}

		/// <summary>
		/// Accepts the server certificate only when there are no SSL policy errors.
		/// </summary>
		private bool ValidateServerCertificate(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		private FtpWebRequest MakeRequest(string url, string method)
		{
			FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(url);
			ftpWebRequest.Method = method;
			ftpWebRequest.Credentials = ftpForm.GetCredentials();
			ftpWebRequest.UsePassive = ftpForm.PassiveMode;
			ftpWebRequest.EnableSsl = ftpForm.FTPSMode;

			// ServicePointManager's callback is static, so this assignment, repeated for every
			// request, applies to all SSL connections in the process and not just this request.
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);

			return ftpWebRequest;
		}

		/// <summary>
		/// Copies in chunks of up to 16 KiB and reports each chunk's byte count through
		/// AddTransferedBytes, so progress advances during the upload; the loop ends when Read
		/// returns 0.
		/// </summary>
		private void CopyStream(Stream src, Stream dest)
		{
			int BufferSize = 16 * 1024;
			byte[] buffer = new byte[BufferSize];
			int bytesCopied = 0;

			while ((bytesCopied = src.Read(buffer, 0, BufferSize)) > 0)
			{
				dest.Write(buffer, 0, bytesCopied);
				AddTransferedBytes(bytesCopied);
			}
		}

		/// <summary>
		/// Returns false instead of throwing on any failure, after the message has already been
		/// posted.
		/// </summary>
		private bool DeleteFile(string remoteFilename)
		{
			try
			{
				AddMessage("Sletter: " + remoteFilename);

				string strUrl = ftpForm.GetFileUrlString(remoteFilename);
				FtpWebRequest request = MakeRequest(strUrl, WebRequestMethods.Ftp.DeleteFile);
				var response = request.GetResponse();
				response.Close();
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false on any exception; the upload path does not check this result.
		/// </summary>
		private bool RenameFile(string oldFilename, string newFilename)
		{
			try
			{
				AddMessage(String.Format("Endrer navn på {0} til {1}", oldFilename, newFilename));

				string strUrl = ftpForm.GetFileUrlString(oldFilename);
				FtpWebRequest request = MakeRequest(strUrl, WebRequestMethods.Ftp.Rename);
				request.RenameTo = newFilename;
				var response = request.GetResponse();
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// FileMode.Create replaces an existing local file of the same name. The remote file is
		/// deleted only after a successful copy, and a failed delete does not change the true
		/// result.
		/// </summary>
		private bool DownloadFile(string remoteFilename, string localFilename)
		{
			try
			{
				AddMessage("Laster ned: " + remoteFilename);

				string strUrl = ftpForm.GetFileUrlString(remoteFilename);
				FtpWebRequest request = MakeRequest(strUrl, WebRequestMethods.Ftp.DownloadFile);

				using (WebResponse responseN = request.GetResponse())
				{
					using (Stream ftpStream = responseN.GetResponseStream())
					{
						using (FileStream outputStream = new FileStream(localFilename, FileMode.Create))
						{
							ftpStream.CopyTo(outputStream);
							outputStream.Flush();
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			if (DeleteFileAfterDownload)
				DeleteFile(remoteFilename); //Slett etter nedlasting men ignorer evt. exception.

			return true;
		}

		/// <summary>
		/// Picks the target: ftpForm.LocalFile if its directory exists, otherwise LocalPath plus
		/// RemoteFile. Example: LocalPath "C:\in" and RemoteFile "a.xml" give "C:\in\a.xml".
		/// Returns false with a message when neither applies or the download fails.
		/// </summary>
		private bool DownloadFile()
		{
			bool returnValue = false;
			string localFile = null;

			//Finn ut hvor vi skal laste ned til...
			if (!String.IsNullOrEmpty(ftpForm.LocalFile) && Directory.Exists(Path.GetDirectoryName(ftpForm.LocalFile)))
			{
				localFile = ftpForm.LocalFile;
			}
			else if (Directory.Exists(ftpForm.LocalPath))
			{
				StringBuilder sb = new StringBuilder(ftpForm.LocalPath);
				if (!ftpForm.LocalPath.EndsWith(@"\"))
					sb.Append(@"\");
				sb.Append(ftpForm.RemoteFile);
				localFile = sb.ToString();
			}

			if (!String.IsNullOrEmpty(localFile))
			{
				if (DownloadFile(ftpForm.RemoteFile, localFile))
				{
					returnValue = true;
				}
				else
				{
					AddMessage(String.Format("Kan ikke laste ned: {0}", ftpForm.RemoteFile));
				}
			}
			else
			{
				AddMessage(String.Format("Kan ikke laste ned {0} - har ikke fått gyldig lokal mappe/filnavn", ftpForm.RemoteFile));
			}

			return returnValue;
		}

		/// <summary>
		/// Expects folder to end with a backslash, as DownloadFiles ensures. Example: "C:\in\" with
		/// "a.xml" resolves to "C:\in\a.xml" and passes; "..\a.xml" resolves to "C:\a.xml" and
		/// fails; an empty name resolves to the folder itself and fails the length check; paths
		/// that GetFullPath rejects fail through the catch.
		/// </summary>
		private bool IsInsideFolder(string folder, string fileName)
		{
			try
			{
				string fullFolder = Path.GetFullPath(folder);
				string fullPath = Path.GetFullPath(folder + fileName);
				return fullPath.Length > fullFolder.Length
					&& fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Ignores letter case, so "A.PDF" counts as an attachment.
		/// </summary>
		private bool IsAttachment(string fileName)
		{
			return Path.GetExtension(fileName).ToLower() == ".pdf";
		}

		/// <summary>
		/// Groups matches by name without extension, with case-sensitive keys: a .pdf fills
		/// AttachmentFileName and any other file fills FileName. Example: "o1.xml" and "o1.pdf"
		/// give one FtpFile with both set, while a further "o1.txt" would replace FileName with
		/// whichever comes later in the listing.
		/// </summary>
		private ICollection<FtpFile> GetMatchingFtpFiles(List<string> fileNames, Regex regex)
		{
			//Finn de filene som matcher regex
			Dictionary<string, FtpFile> returnList = new Dictionary<string, FtpFile>();
			foreach (string fileName in fileNames)
			{
				if (regex.IsMatch(fileName.ToLower()))
				{
					string key = Path.GetFileNameWithoutExtension(fileName);
					if (!returnList.ContainsKey(key))
						returnList.Add(key, new FtpFile());

					if (IsAttachment(fileName))
					{
						returnList[key].AttachmentFileName = fileName;
					}
					else
					{
						returnList[key].FileName = fileName;
					}
				}
			}

			return returnList.Values;
		}

		/// <summary>
		/// A data file is required, and when WaitForSolvaliaAttachment is set its PDF must also be
		/// listed. Example: with the flag set, an entry holding only "o1.xml" is skipped.
		/// </summary>
		private bool ShouldDownloadFile(FtpFile ftpFile)
		{
			return (!ftpForm.WaitForSolvaliaAttachment || !String.IsNullOrEmpty(ftpFile.AttachmentFileName))
					&& !String.IsNullOrEmpty(ftpFile.FileName);
		}

		/// <summary>
		/// Attachments are fetched only when GetSolvaliaAttachments is set and both halves of the
		/// pair are present, so a PDF with no data file is never downloaded.
		/// </summary>
		private bool ShouldDownloadAttachment(FtpFile ftpFile)
		{
			return ftpForm.GetSolvaliaAttachments
					&& !String.IsNullOrEmpty(ftpFile.AttachmentFileName)
					&& !String.IsNullOrEmpty(ftpFile.FileName);
		}

		/// <summary>
		/// Requires an existing LocalPath and adds a trailing backslash so that IsInsideFolder and
		/// the concatenated target paths see a folder prefix. Returns true even when nothing was
		/// downloaded.
		/// </summary>
		private bool DownloadFiles(List<string> remoteFiles)
		{
			if (String.IsNullOrEmpty(ftpForm.LocalPath))
			{
				AddMessage("Lokal mappe er ikke angitt");
				return false;
			}

			if (!Directory.Exists(ftpForm.LocalPath))
			{
				AddMessage(String.Format("Lokal mappe er ikke gyldig: {0}", ftpForm.LocalPath));
				return false;
			}

			string localPath = ftpForm.LocalPath;
			if (!localPath.EndsWith(@"\"))
				localPath = localPath + @"\";

			int downloadCount = 0;
			foreach (FtpFile ftpFile in GetMatchingFtpFiles(remoteFiles, MakeRegex(ftpForm.RemoteFile)))
			{
				if (ShouldDownloadFile(ftpFile))
				{
					if (IsInsideFolder(localPath, ftpFile.FileName))
					{
						DownloadFile(ftpFile.FileName, localPath + ftpFile.FileName);
						// DownloadFile's result is not checked here, so a failed download still
						// counts.
						downloadCount++;
					}
					else
					{
						AddMessage(String.Format("Kan ikke laste ned: {0}", ftpFile.FileName));
					}
				}

				if (ShouldDownloadAttachment(ftpFile))
				{
					if (IsInsideFolder(localPath, ftpFile.AttachmentFileName))
					{
						DownloadFile(ftpFile.AttachmentFileName, localPath + ftpFile.AttachmentFileName);
					}
					else
					{
						AddMessage(String.Format("Kan ikke laste ned: {0}", ftpFile.AttachmentFileName));
					}
				}
			}
			
			if (downloadCount == 0)
			{
				AddMessage("Ingen filer ble lastet ned");
			}

			return true;
		}

		private bool Download(List<string> remoteFiles)
		{
			bool returnValue = false;

			//Mask med ? og * det kan finnes mange filer
			if (ContainsWildCards(ftpForm.RemoteFile))
			{
				returnValue = DownloadFiles(remoteFiles);
			}
			else
			{
				//Pga. store/små bokstaver og at lokal listing i Windows ikke skiller på dette
				//må vi her sørge for at filen finnes på fjernserveren før vi laster ned.
				foreach (string fileName in remoteFiles)
				{
					// When the names differ only in case, RemoteFile takes the server's spelling;
					// if several names match, the last one in the listing wins.
					if (fileName.ToUpper().CompareTo(ftpForm.RemoteFile.ToUpper()) == 0)
					{
						ftpForm.RemoteFile = fileName;
					}
				}

				returnValue = DownloadFile();
			}

			return returnValue;
		}


		/// <summary>
		/// Completion callback for the listing: reads one name per line, stopping at end of stream
		/// or at the first empty line, then runs the download. Finito is reached in both cases,
		/// with false if anything threw.
		/// </summary>
		private void EndListDirectory(IAsyncResult result)
		{
			bool returnValue = false;
			try
			{
				FtpWebResponse response = (FtpWebResponse)((FtpWebRequest)result.AsyncState).EndGetResponse(result);

				StreamReader reader = new StreamReader(response.GetResponseStream());
				List<string> remoteFiles = new List<string>();

				string fileName = reader.ReadLine();
				while (!String.IsNullOrEmpty(fileName))
				{
					remoteFiles.Add(fileName);
					fileName = reader.ReadLine();
				}
				response.Close();

				returnValue = Download(remoteFiles);
			}
			catch (Exception ex)
			{
				AddMessage(ex.Message);
			}
			Finito(returnValue);
		}

		/// <summary>
		/// Passes the request as AsyncState so that EndListDirectory can finish it. A synchronous
		/// failure calls Finito(false) here because the callback is not reached.
		/// </summary>
		private void BeginListDirectory()
		{
			try
			{
				AddMessage(String.Format("Kobler til host: {0}", ftpForm.GetHostUrlString()));

				string strUrl = ftpForm.GetFolderUrlString();
				FtpWebRequest request = MakeRequest(strUrl, WebRequestMethods.Ftp.ListDirectory);
				request.BeginGetResponse(EndListDirectory, request);
			}
			catch (Exception ex)
			{
				AddMessage(ex.Message);
				Finito(false);
			}
		}

		public override void BeginDownload()
		{
			BeginListDirectory();
		}

		/// <summary>
		/// Completion callback for the upload: the using block closes the request stream, which
		/// completes the FTP upload, before any rename is tried. The rename result is ignored, so
		/// success depends only on the copy.
		/// </summary>
		private void EndGetUploadRequestStream(IAsyncResult result)
		{
			bool returnValue = false;

			try
			{
				Stream uploadStream = ((FtpWebRequest)result.AsyncState).EndGetRequestStream(result);
				// The local file is opened with FileMode.Open, so a missing file throws into the
				// catch and ends in Finito(false).
				string localFilename = ftpForm.GetLocalFilename();

				AddMessage(String.Format("Laster opp filen: {0}", localFilename));

				using (uploadStream)
				using (FileStream inputFileStream = new FileStream(localFilename, FileMode.Open))
				{
					CopyStream(inputFileStream, uploadStream);
				}

				//Gi filen nytt navn hvis vi har fått instrukser fra menyen om dette
				if (!String.IsNullOrEmpty(ftpForm.RenameTo))
				{
					RenameFile(ftpForm.RemoteFile, ftpForm.RenameTo);
				}

				returnValue = true;
			}
			catch (Exception ex)
			{
				AddMessage(ex.Message);
			}
			Finito(returnValue);
		}

		/// <summary>
		/// Targets the URL of RemoteFile, the name the upload is stored under before any RenameTo.
		/// </summary>
		public override void BeginUpload()
		{
			try
			{
				AddMessage(String.Format("Kobler til host: {0}", ftpForm.GetHostUrlString()));

				string strUrl = ftpForm.GetFileUrlString(ftpForm.RemoteFile);
				FtpWebRequest request = MakeRequest(strUrl, WebRequestMethods.Ftp.UploadFile);
				request.BeginGetRequestStream(EndGetUploadRequestStream, request);
			}
			catch (Exception ex)
			{
				AddMessage(ex.Message);
				Finito(false);
			}
		}
	}
}
