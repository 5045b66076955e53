/*
 * Writes a supplier order in the format named by the supplier's FtpBestilling.FilFormat; only
 * VARMEOGBAD_FORMAT has a writer, VvsXmlFormat. Given a file name, Execute writes to that file and
 * stops. Without one, it writes to a temp file, uploads it by FTP in passive mode with the
 * supplier's host, user, folder and file settings, and then deletes the temp file. Every failure
 * returns false and leaves its text in ErrorMessage.
 */
using System;
using System.IO;
using ObmeRia;
using ObmeRia.Helpers.Ftp;
using SelviVio;

namespace BestillingEksport
{
    /// <summary>
    /// Writes the bestilling in the supplier's file format, either to the given file or, without
    /// a file name, to the supplier by FTP with the supplier's FtpBestilling settings.
    /// </summary>
    public class BestillingEksportør
    {
        private BestillingModel model;
        private string filnavn;

        /// <summary>
        /// Set only on failure: for an unknown format, a failed upload or a caught exception.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public BestillingEksportør(BestillingModel bestillingModel)
            : this(bestillingModel, null)
        {
        }

        public BestillingEksportør(BestillingModel bestillingModel, string filnavn)
        {
            this.model = bestillingModel;
            this.filnavn = filnavn;
        }

        private EksportFormat LagFormat(BestillingFilFormat filFormat)
        {
            switch (filFormat)
            {
                case BestillingFilFormat.VARMEOGBAD_FORMAT:
                    return new VvsXmlFormat(model);
                default:
                    // Any other format yields null, which Execute reports as not exportable before
                    // any file is created.
                    return null;
            }
        }

        public bool Execute()
        {
            BestillFtpParams ftpBestilling = model.bestilling.Leverandør.FtpBestilling;
            EksportFormat format = LagFormat(ftpBestilling.FilFormat);
            if (format == null)
            {
                ErrorMessage = $"Bestillingsformatet {ftpBestilling.FilFormat} kan ikke eksporteres.";
                return false;
            }
            string lokalFil = filnavn ?? Path.GetTempFileName();
            try
            {
                using (var stream = File.Create(lokalFil))
                {
                    format.SkrivBestilling(stream);
                }
                // With the caller's file name the file is the result and nothing is sent; the temp
                // file exists only to feed the upload.
                if (filnavn != null)
                {
                    return true;
                }
                IParameters parameters = Factory.CreateParameters();
                parameters.Host = ftpBestilling.Host;
                parameters.UserName = ftpBestilling.UserId;
                parameters.Password = ftpBestilling.Password;
                parameters.RemotePath = ftpBestilling.HostFolder;
                // When HostFileName is null or empty, the name is B plus the order number, so
                // order 1234 goes up as B1234.xml.
                parameters.RemoteFile = string.IsNullOrEmpty(ftpBestilling.HostFileName)
                    ? $"B{model.bestilling.BestilllingsNummer}.xml" : ftpBestilling.HostFileName;
                parameters.LocalFile = lokalFil;
                parameters.PassiveMode = true;
                if (!Factory.CreateClient(parameters).Upload())
                {
                    ErrorMessage = $"Bestillingen kunne ikke sendes til {ftpBestilling.Host}.";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                ErrorMessage = $"Feil ved eksport av bestilling: {e.Message}";
                return false;
            }
            finally
            {
                // Only the temp file is removed, on success and failure alike; the caller's file
                // is left in place, even after a failed write.
                if (filnavn == null)
                {
                    File.Delete(lokalFil);
                }
            }
        }
    }
}
