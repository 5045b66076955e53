/*
 * Print task that copies the job's generated PDF to a chosen path. Validate rejects an empty path
 * or a missing job PDF and creates the target folder. Process then copies the file.
 */
using System.IO;

namespace PrintSystem.PrintProcess
{
    public class PdfTask : IPrintTask
    {
        private string fileName = string.Empty;

        public PdfTask(string file)
        {
            fileName =  file;
        }

        public IPrintJob Parent
        { set; get; }

        public void PostProcess()
        {
        }

        public void Process()
        {
            // Overwrites any file already at the target path.
            Parent.Pdf.CopyTo(fileName, true);
        }


        public ValidationResult Validate()
        {
            var result = new ValidationResult();
            if (fileName == string.Empty)
            {
                result.Result = ResultCode.Error;
                result.Messages.Add("Mangler filnavn.");
            }
            else
            {
                if (Parent.Pdf == null)
                {
                    result.Result = ResultCode.Error;
                    result.Messages.Add("Klarte ikke å opprette PDF.");
                }
            }
            // Creates the target folder even when the PDF failed, so Process can write without
            // a missing-directory error.
            if (fileName != string.Empty)
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            return result;
        }

        /// <summary>
        /// Always reports success, without looking at the file name or the PDF.
        /// </summary>
        public ValidationResult ValidateTask()
        {
            return ValidationResult.OkResult;
        }
    }
}
