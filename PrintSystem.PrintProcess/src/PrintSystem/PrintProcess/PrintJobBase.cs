/*
 * Builds a printable job from a report that subclasses supply through CreateReport and
 * CreateAttachments. The report is exported to a temporary PDF, and any PDF or image attachments
 * are merged into a second PDF that is appended to it. The report, attachment list and both PDFs
 * are each built on first access and then cached in fields, so later reads reuse them. Tasks are
 * checked when added; Run then validates every queued task, processes them in queue order,
 * post-processes them, and always finishes by deleting the generated PDF and any attachment marked
 * for deletion.
 */
using DevExpress.Pdf;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.IO;

namespace PrintSystem.PrintProcess
{
    public abstract class PrintJobBase : IPrintJob
    {
        /// <summary>
        /// Holds only tasks whose ValidateTask returned Ok; tasks run in the order they were added.
        /// </summary>
        private Queue<IPrintTask> tasks = new Queue<IPrintTask>();
        private XtraReport report;
        private List<Attachment> attachments;
        protected Melrefen.Common.UserTemp tempFiles = new Melrefen.Common.UserTemp();
        private System.IO.FileInfo pdf;
        private System.IO.FileInfo attachmentPdf;
        /// <summary>
        /// Only the file-name part of this value is used, placed inside the temporary folder.
        /// </summary>
        private string pdfFileName;

        private List<string> errorMessages = new List<string>();

        protected abstract void CreateAttachments();

        protected abstract XtraReport CreateReport();

        public List<string> ErrorMessages
        {
            get { return errorMessages; }
        }

        public XtraReport Report
        {
            get { return GetReport(); }
        }

        public List<Attachment> Attachments
        {
            get { return GetAttachments(); }
        }

        public FileInfo Pdf
        {
            get { return GetPDF(); }
        }

        public FileInfo AttachmentsPdf
        {
            get { return GetAttachmentPDF(); }
        }

        /// <summary>
        /// A null or empty name falls back to a fixed default, so a PDF name always exists.
        /// </summary>
        public PrintJobBase(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                this.pdfFileName = "TempPrintFile.pdf";
            }
            else
            {
                this.pdfFileName = fileName;
            }            
        }
        
        FileInfo GetPDF()
        {
            if (pdf == null)
            {
                pdf = CreatePDF();
            }
            return pdf;
        }

        FileInfo GetAttachmentPDF()
        {
            if (attachmentPdf == null)
            {
                attachmentPdf = this.CreateAttachmentPDF();
            }

            return attachmentPdf;
        }

        XtraReport GetReport()
        {
            if (report == null)
            {
                report = CreateReport();
            }
            return report;
        }

        /// <summary>
        /// The list is assigned before CreateAttachments runs, so the subclass can fill it through
        /// AddFileToAttachments. The report is created first if no earlier call has built it.
        /// </summary>
        protected List<Attachment> GetAttachments()
        {
            if (attachments == null)
            {
                if (report == null)
                {
                    report = CreateReport();
                }
                attachments = new List<Attachment>();
                CreateAttachments();
            }

            return attachments;
        }

        /// <summary>
        /// The report is exported to the temp path, then the attachments PDF is appended into that
        /// same file. If Report is null, pdf stays null and the next call tries again.
        /// </summary>
        FileInfo CreatePDF()
        {
            if (pdf == null)
            {
                var fileName = tempFiles.GetTempfilePath(System.IO.Path.GetFileName(pdfFileName));
                if (Report != null)
                {
                    Report.ExportToPdf(fileName);
                    this.AddAttachmentsToPdf(fileName);
                    pdf = new System.IO.FileInfo(fileName);
                }                
            }

            return pdf;
        }

        /// <summary>
        /// A path that does not exist is skipped without any message.
        /// </summary>
        public void AddFileToAttachments(string fileName, bool deleteAfterJob)
        {
            if (File.Exists(fileName))
            {
                Attachment attachment = new Attachment(fileName, deleteAfterJob, "");
                attachments.Add(attachment);
            }
        }

        /// <summary>
        /// AttachmentsPdf is null when there are no attachments, so the original export is left
        /// unchanged in that case.
        /// </summary>
        private void AddAttachmentsToPdf(string fileName)
        {
            if (this.Attachments.Count > 0 && this.AttachmentsPdf != null)
            {
                PdfDocumentProcessor attachmentsPdfProcessor = new PdfDocumentProcessor();
                attachmentsPdfProcessor.LoadDocument(fileName, true);

                attachmentsPdfProcessor.AppendDocument(this.AttachmentsPdf.FullName);

                attachmentsPdfProcessor.SaveDocument(fileName);
                attachmentsPdfProcessor.CloseDocument();
            }
        }

        /// <summary>
        /// Extensions are compared in upper case, so ".pdf" and ".PDF" both match. TIFF files and
        /// any unlisted extension add no pages. Returns null when the attachment list is empty.
        /// </summary>
        protected virtual FileInfo CreateAttachmentPDF()
        {
            var attachmentFileName = this.tempFiles.GetTempfilePath("Attachments.pdf");
            if (this.Attachments.Count > 0)
            {
                PdfDocumentProcessor attachmentsPdfProcessor = new PdfDocumentProcessor();
                attachmentsPdfProcessor.CreateEmptyDocument();

                foreach (var attachment in this.Attachments)
                {
                    if (attachment.FileInformation.Extension.ToUpper().Equals(".PDF"))
                    {
                        attachmentsPdfProcessor.AppendDocument(attachment.FileInformation.FullName);
                    }
                    else if (attachment.FileInformation.Extension.ToUpper().Equals(".TIFF"))
                    {
                        // KAN IKKE UTFØRES MED DENNE DLL UTEN Å KJØPE KOSTBARE TILLEGGS PAKKER. 
                        // ALTERNATIVT MÅ FILENE LEGGES TIL HER FOR OG RISKERE KUNDE MISTE TIFF STØTTE
                    }
                    else if (attachment.FileInformation.Extension.ToUpper().Equals(".JPEG")
                          || attachment.FileInformation.Extension.ToUpper().Equals(".JPG")
                          || attachment.FileInformation.Extension.ToUpper().Equals(".PNG")
                          || attachment.FileInformation.Extension.ToUpper().Equals(".BMP"))
                    {
                        attachmentsPdfProcessor.AppendDocument(CreatePdfFromImageFile(attachment.FileInformation));
                    }
                }

                attachmentsPdfProcessor.SaveDocument(attachmentFileName);
                attachmentsPdfProcessor.CloseDocument();

                return new System.IO.FileInfo(attachmentFileName);
            }
            return null;
        }

        private System.IO.MemoryStream CreatePdfFromImageFile(FileInfo file)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(file.FullName))
            {
                double imageHeight = 0;
                double imageWidth = 0;

                CalculateImageSizes(bitmap, out imageHeight, out imageWidth);

                return CreatePdfFromBitmap(bitmap, imageHeight, imageWidth);
            }
        }

        /// <summary>
        /// The computed sizes are each divided by 0.254, drawn at the top-left corner, and rendered
        /// onto a single A4 page.
        /// </summary>
        private static System.IO.MemoryStream CreatePdfFromBitmap(System.Drawing.Bitmap bitmap, double imageHeight, double imageWidth)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            PdfDocumentProcessor processor = new PdfDocumentProcessor();
            processor.CreateEmptyDocument();


            PdfGraphics graphics = processor.CreateGraphics();
            graphics.DrawImage(bitmap, new System.Drawing.RectangleF(0, 0, (float)(imageWidth / 0.254), (float)(imageHeight / 0.254)));
            processor.RenderNewPage(PdfPaperSize.A4, graphics);

            processor.SaveDocument(memoryStream);
            // The stream is rewound so the caller's AppendDocument reads it from the start.
            memoryStream.Position = 0;

            return memoryStream;
        }

        /// <summary>
        /// Example: page 827 by 1169 gives content width 82.7 and height 1169/10*0.98 = 114.562, so
        /// pageRatio is about 1.39. A 2000 by 1000 image has ratio 0.5, the opposite orientation,
        /// so it is turned to 1000 by 2000. The width ratio 12.09 is less than the height ratio
        /// 17.46, so height becomes 114.562 and width becomes 82.7*12.09/17.46, about 57.3. The
        /// aspect ratio is kept.
        /// </summary>
        private void CalculateImageSizes(System.Drawing.Bitmap bitmap, out double imageHeight, out double imageWidth)
        {
            // Calulate pagesizes and imagesizes
            double pageContentHeight = report.PageHeight / 10d * 0.98;
            double pageContentWidth = report.PageWidth / 10d;
            double imageRatio = bitmap.Height / Convert.ToDouble(bitmap.Width);
            double pageRatio = pageContentHeight / pageContentWidth;

            // A square image or a square page has a ratio of exactly 1, so it is never rotated.
            if (((imageRatio > 1) && (pageRatio < 1)) || ((imageRatio < 1) && (pageRatio > 1)))
            {
                bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

                // Ratios are changed
                imageRatio = bitmap.Height / bitmap.Width;
            }

            double imageWidthRatio = bitmap.Width / pageContentWidth;
            double imageHeightRatio = bitmap.Height / pageContentHeight;

            if (imageWidthRatio > imageHeightRatio)
            {
                imageWidth = pageContentWidth;
                imageHeight = pageContentHeight * imageHeightRatio / imageWidthRatio;
            }
            else
            {
                imageHeight = pageContentHeight;
                imageWidth = pageContentWidth * imageWidthRatio / imageHeightRatio;
            }
        }

        /// <summary>
        /// A task that fails ValidateTask is not queued and gets no Parent. Its messages are only
        /// returned to the caller, not added to ErrorMessages.
        /// </summary>
        public ValidationResult AddTask(IPrintTask task)
        {
            ValidationResult result = task.ValidateTask();
            if (result.Result == ResultCode.Ok)
            {
                task.Parent = this;
                tasks.Enqueue(task);
            }
            return result;
        }

        /// <summary>
        /// Cleanup sits in finally, so temporary files are removed even when validation fails or a
        /// task throws. All tasks run Process before any task runs PostProcess.
        /// </summary>
        public virtual ResultCode Run()
        {
            ResultCode result = ResultCode.Error;
            try
            {
                result = ValidateJob();
                if (result == ResultCode.Ok)
                {
                    ProcessJob();
                    PostProcessJob();
                }
            }
            finally
            {
                Cleanup();
            }
            return result;
        }

        protected virtual void PostProcessJob()
        {
            foreach (var task in tasks)
            {
                task.PostProcess();
            }
        }

        protected virtual void ProcessJob()
        {
            foreach (var task in tasks)
            {
                task.Process();
            }
        }

        /// <summary>
        /// On Error, validation continues so later tasks can add their messages too. Error is never
        /// reset to Ok by a later task. On Abort, the method returns at once with Abort.
        /// </summary>
        protected virtual ResultCode ValidateJob()
        {
            ResultCode returval = ResultCode.Ok;

            foreach (var task in tasks)
            {
                ValidationResult result = task.Validate();
                switch (result.Result)
                {
                    case ResultCode.Error:
                        errorMessages.AddRange(result.Messages);
                        returval = result.Result;
                        break;
                    case ResultCode.Abort:
                        errorMessages.AddRange(result.Messages);
                        returval = result.Result;
                        return returval;
                    default:
                        break;
                }
            }
            return returval;
        }

        /// <summary>
        /// Reading Attachments here builds the report and attachment list if nothing has built them
        /// yet.
        /// </summary>
        void Cleanup()
        {
            if (pdf != null)
            {
                pdf.Delete();
            }

            foreach (var attachment in Attachments)
            {
                if (attachment.DeleteFile)
                {
                    attachment.FileInformation.Delete();
                }
            }
        }
    }
}
