using System;

namespace ObmeRia.Helpers.Ftp
{
    /// <summary>
    /// Basis interface for FTP forbindelser
    /// </summary>
    interface IFTPClient
    {
        /// <summary>
        /// Each transfer reads host, paths and mode from this object, so it must be set before a
        /// transfer starts.
        /// </summary>
        IParameters Parameters { get; set; }

        //Metoder som må godkjennes av alle klasser som denne interfacen. Ikke private metoder.
        Boolean Download();
        /// <summary>
        /// Returns no Task, so a caller cannot await this call or see its result.
        /// </summary>
        void DownloadAsync();
        /// <summary>
        /// The return value reports whether the upload succeeded.
        /// </summary>
        Boolean Upload();
        /// <summary>
        /// Returns no Task, so a caller cannot await this call or see its result.
        /// </summary>
        void UploadAsync();
    }
}
