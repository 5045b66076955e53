using DevExpress.Pdf;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace PrintSystem.PrintProcess
{
    /// <summary>
    /// Prints the parent job's merged PDF through the PDF viewer rather than through the report's
    /// own print path.
    /// </summary>
    public class PrintTask : IPrintTask
    {
        private bool m_synchronous;
        public IPrintJob Parent { get; set; }
        /// <summary>
        /// Defaults to one copy, and to asynchronous printing when the synchronous flag is not
        /// given.
        /// </summary>
        private short m_numberOfCopies = 1;

        /// <summary>
        /// Printer dokumentet (pdf biblioteket ikke ReportViewer)
        /// </summary>
        /// <param name="numberOfCopies"></param>
        /// <param name="synchronous"></param>
        public PrintTask(short numberOfCopies, bool synchronous)
        {
            this.m_numberOfCopies = numberOfCopies;
            this.m_synchronous = synchronous;
        }
        /// <summary>
        /// Printer dokumentet (PDF biblioteket ikke ReportViewer)
        /// </summary>
        /// <param name="numberOfCopies"></param>
        public PrintTask(short numberOfCopies)
        {
            this.m_numberOfCopies = numberOfCopies;
        }
        /// <summary>
        /// Printer dokumentet (PDF biblioteket ikke ReportViewer)
        /// </summary>
        public PrintTask()
        {

        }       


        public virtual void PostProcess()
        {
        }

        /// <summary>
        /// Runs on the caller's thread or on a pool thread; it owns the stream and closes it when
        /// done.
        /// </summary>
        private void Worker(MemoryStream pdf)
        {
            
            PdfViewer viewer = new PdfViewer();
            viewer.ShowPrintStatusDialog = false;

            PdfPrinterSettings printerSettings = new PdfPrinterSettings();

            printerSettings.Settings.PrinterName = this.Parent.Report.PrinterName;
            printerSettings.Settings.Copies = this.m_numberOfCopies;

            viewer.LoadDocument(pdf);
            viewer.Print(printerSettings);
            viewer.CloseDocument();
            pdf.Close();
        }

        public virtual void Process()
        {
            Parent.Report.ShowPrintStatusDialog = false;
            // Copies the file into memory first, so background printing does not depend on the
            // temp PDF that Cleanup deletes once Run returns.
            MemoryStream pdfInMemory = new MemoryStream();

            using (FileStream file = new FileStream(Parent.Pdf.FullName, FileMode.Open, FileAccess.Read))
            {
                file.CopyTo(pdfInMemory);
                file.Close();
            }

            // Nasty CrazyMicrosoft work around!
            // Had to RUN in ASYNCK-Task - it otherwise world lockup when an PDF Reader is installed
            
            if (m_synchronous)
            {
                Worker(pdfInMemory);
            }
            else
            {
                // Not awaited: Process returns before printing finishes, and any exception raised
                // in the worker is not seen by the job.
                Task.Run(() =>
                {
                    Worker(pdfInMemory);
                });
            }
        }

        /// <summary>
        /// Validates that a report has been associated to the print job
        /// </summary>
        /// <returns>true if validation OK. False if not. </returns>
        public virtual ValidationResult Validate()
        {
            ValidationResult returnValue = new ValidationResult();
            // Reading Report here creates the report if it does not exist yet.
            if (Parent.Report == null)
            {
                returnValue.Result = ResultCode.Error;
                returnValue.Messages.Add("Rapport er ikke klar for utskrift.");
            }
            return returnValue;
        }

        public virtual ValidationResult ValidateTask()
        {
            return ValidationResult.OkResult;
        }

    }
}
