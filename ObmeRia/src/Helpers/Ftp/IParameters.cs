/*
 * Declares the settings one FTP or SFTP transfer needs: host, port, user name, password and key
 * pair, local and remote paths, a rename target, and mode flags. It also declares helpers that
 * build host, folder and file URL strings, a local file name and a NetworkCredential from those
 * settings. With no access modifier, the interface is internal to its assembly.
 */
using System;
using System.Net;


namespace ObmeRia.Helpers.Ftp
{
    interface IParameters
    {
        string Host { get; set; }
        int Port { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string PrivateKey { get; set; }
        string PublicKey { get; set; }

        string LocalPath { get; set; }
        string LocalFile { get; set; }
        string RemoteFile { get; set; }
        string RemotePath { get; set; }
        string RenameTo { get; set; }

        Boolean PassiveMode { get; set; }
        Boolean SFTPMode { get; set; }
        Boolean DeleteFileAfterDownload { get; set; }
        Boolean KeepOpen { get; set; }

        Boolean GetSolvaliaAttachments { get; set; }

        Boolean WaitForSolvaliaAttachment { get; set; }

        string GetHostUrlString();
        string GetFolderUrlString();
        string GetFileUrlString(string filnavn);
        string GetLocalFilename();
        NetworkCredential GetCredentials();
    }
}
