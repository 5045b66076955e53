/*
 * Overrides the base job's attachment PDF step by merging a job's attachments into one temp PDF.
 * PDF attachments are appended in list order, while image files are collected and drawn afterwards
 * into a grid of cells on A4 pages, with the column and row counts taken from the chosen layout.
 * Each image is loaded, rotated when its orientation differs from the cell's, scaled to fit below
 * a heading, and re-encoded as JPEG when its file is large. Images that fail to load are reported
 * through ErrorMessages and leave their cell empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DevExpress.Pdf;
using DevExpress.Pdf.Native;
namespace PrintSystem.PrintProcess
{
    public abstract class PrintJobAdvancedAttachments : PrintJobBase
    {
        private const double _mmTo100thInches = 0.254;
        private const double _mmTo10thmm = 10;
        private const double _spaceForHeading = 30;
        private const double _verticalLocationHeadingAdjustment = 7;
        private const double _verticalFactorAdjustment = 0.96;
        private const double _horizontalFactorAdjustment = 0.96;
        /// <summary>
        /// Files larger than this many bytes on disk are re-encoded as JPEG at quality 45.
        /// </summary>
        private const int _fileSizeLimit = 512000;

        private AttachmentLayout _layout;

        public PrintJobAdvancedAttachments(string fileName, AttachmentLayout layout) : base(fileName)
        {
            _layout = layout;
        }

        /// <summary>
        /// Returns null when there are no attachments; otherwise saves to a temp Attachments.pdf
        /// with all PDF attachments first and the image pages after them, whatever their order in
        /// the list. Extensions are compared upper-cased, so .pdf and .PDF match alike.
        /// </summary>
        protected override FileInfo CreateAttachmentPDF()
        {
            var pdfAttachmentDoc = new PdfDocumentProcessor();
            var imageAttachments = new List<Attachment>();

            if (Attachments.Count > 0)
            {
                var attachmentFileLocation = tempFiles.GetTempfilePath("Attachments.pdf");
                pdfAttachmentDoc.CreateEmptyDocument();

                foreach (var attachment in Attachments)
                {
                    if (attachment.FileInformation.Extension.ToUpper().Equals(".PDF"))
                    {
                        pdfAttachmentDoc.AppendDocument(attachment.FileInformation.FullName);
                    }
                    else if (attachment.FileInformation.Extension.ToUpper().Equals(".TIFF"))
                    {
                    }
                    else if (attachment.FileInformation.Extension.ToUpper().Equals(".JPEG") ||
                        attachment.FileInformation.Extension.ToUpper().Equals(".JPG") ||
                        attachment.FileInformation.Extension.ToUpper().Equals(".PNG") ||
                        attachment.FileInformation.Extension.ToUpper().Equals(".BMP"))
                    {
                        imageAttachments.Add(attachment);
                    }
                    else
                    {
                        // skriv ut med bilde metode, sjekk om den er en image
                        try
                        {
                            //Can be more file types then jpg, png and bmp..
                            Image img = Image.FromFile(attachment.FileInformation.FullName);
                            // Any other extension counts as an image only if it loads and opens
                            // for drawing; any exception drops the file silently.
                            Graphics gr = Graphics.FromImage(img);
                            var resOmriss = img.RawFormat;
                            imageAttachments.Add(attachment);
                            img.Dispose();
                            gr.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }


                // A null stream means there were no images, and the using statement accepts null.
                using (var imageStream = AddImagesToPdf( imageAttachments))
                {
                    if (imageStream != null)
                    {
                        pdfAttachmentDoc.AppendDocument(imageStream);
                    }

                    pdfAttachmentDoc.SaveDocument(attachmentFileLocation);
                    pdfAttachmentDoc.CloseDocument();
                    pdfAttachmentDoc.Dispose();
                }


                return new FileInfo(attachmentFileLocation);                
            }
            return null;
        }

        /// <summary>
        /// Draws the images into a new document in grid order and returns it as a stream positioned
        /// at its start.
        /// </summary>
        private MemoryStream AddImagesToPdf(List<Attachment> imageAttachments)
        {
            var imageCounter = 0;
            PdfGraphics pdfGraphics;



            // With no images nothing is built and null is returned, which the caller skips.
            if (imageAttachments.Count > 0)
            {
                using (var pdfDoc = new PdfDocumentProcessor())
                {
                    pdfDoc.CreateEmptyDocument();
                    pdfGraphics = pdfDoc.CreateGraphics();




                    foreach (var image in imageAttachments)
                    {
                        // The counter resets after each page, so a page is rendered only when the
                        // grid is full: five images in a 2x2 layout put images 0-3 on page one,
                        // and the fifth starts a new page at cell 0.
                        if (ShouldStartNewPage(imageCounter))
                        {
                            CreatePage(pdfDoc, pdfGraphics);
                            // CreatePage disposes the graphics it renders, so a fresh one is
                            // needed for the next page.
                            pdfGraphics = pdfDoc.CreateGraphics();
                            imageCounter = 0;
                        }

                        AddImageToPage(imageCounter, pdfGraphics, image);
                        imageCounter++;
                    }

                    CreatePage(pdfDoc, pdfGraphics);

                    var memoryStream = new MemoryStream();
                    pdfDoc.SaveDocument(memoryStream);
                    memoryStream.Position = 0;
                    return memoryStream;
                }
            }

            return null;
        }

        /// <summary>
        /// Draws everything queued on the graphics onto a new A4 page, whatever the report's page
        /// size, then disposes the graphics.
        /// </summary>
        private static void CreatePage(PdfDocumentProcessor pdfDoc, PdfGraphics pdfGraphics)
        {
            pdfDoc.RenderNewPage(PdfPaperSize.A4, pdfGraphics);
            pdfGraphics.Dispose();
        }

        /// <summary>
        /// Counter 0 never starts a page, so the first image goes on the page being built.
        /// </summary>
        private bool ShouldStartNewPage(int counter)
        {
            var numberOfImagesPerPage = NumberOfImagesHorizontal() * NumberOfImagesVertical();
            return (counter != 0) && (counter % numberOfImagesPerPage == 0);
        }

        /// <summary>
        /// Fills cells left to right, then top to bottom: in a 2x3 layout counter 3 is column 1,
        /// row 1. The heading sits 7 units below the cell top and the image 30 units below it. When
        /// the image can't be read, nothing is drawn and the cell stays empty.
        /// </summary>
        private void AddImageToPage(int counter, PdfGraphics pdfGraphics, Attachment image)
        {

            var imageInformation = GetImageInformation(image);

            if (imageInformation != null)
            {
                // Same cell size as in CalculateImageSizes, converted to drawing units by the
                // extra division by 0.254.
                var cellVerticalSize = (Report.PageHeight / _mmTo10thmm / NumberOfImagesVertical()/_mmTo100thInches) * ( _verticalFactorAdjustment);
                var cellHorizontalSize = ((Report.PageWidth / _mmTo10thmm / NumberOfImagesHorizontal()/_mmTo100thInches) * ( _horizontalFactorAdjustment));

                var column = counter % NumberOfImagesHorizontal();
                var row = counter / NumberOfImagesHorizontal();
                var brush = (SolidBrush)Brushes.Black;

                //Print Heading
                using (var font = new Font("Arial", 14))
                {
                    var horizontalLocationHeading = (float)(cellHorizontalSize * column);
                    var verticalLocationHeading = (float)(cellVerticalSize * row + _verticalLocationHeadingAdjustment);
                    var locationHeading = new PointF(horizontalLocationHeading, verticalLocationHeading);
                    pdfGraphics.DrawString(image.Heading, font, brush, locationHeading);
                }

                var horizontalLocation = (float)(cellHorizontalSize * column);
                var verticalLocation = (float)(cellVerticalSize * row + _spaceForHeading);
                // Dividing by 0.254 brings the fitted size into the same units as the cell size
                // above.
                var width = (float)(imageInformation.ImageWidth / _mmTo100thInches);
                var height = (float)(imageInformation.ImageHeight / _mmTo100thInches);
                RectangleF imageRectangle = new RectangleF(horizontalLocation, verticalLocation, width, height);

                pdfGraphics.DrawImage(imageInformation.ImageData, imageRectangle);

            }
        }

        /// <summary>
        /// Adds a message to ErrorMessages and returns null when the file can't be opened as a
        /// bitmap; other exceptions propagate.
        /// </summary>
        private ImageInformation GetImageInformation(Attachment image)
        {
            ImageInformation result = null;
            try
            {
                using (var img = new Bitmap(image.FileInformation.FullName))
                {
                    var imageHeight = 0.0;
                    var imageWidth = 0.0;
                    // This runs before GetImageData in the initializer; it may rotate the bitmap
                    // in place, so the bytes encoded next come from the rotated bitmap that
                    // matches the computed size.
                    CalculateImageSizes(img, out imageHeight, out imageWidth);

                    result = new ImageInformation
                    {
                        ImageData = GetImageData(img,image.FileInformation.Length),
                        ImageHeight = imageHeight,
                        ImageWidth = imageWidth
                    };
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FileNotFoundException)
            {
                ErrorMessages.Add("Klarte ikke å legge bildefil " + image.FileInformation.Name + " til dokumentet.");                
            }

            return result;
        }

        private Byte[] GetImageData(Bitmap bitmap, long fileSize)
        {
            Byte[] result = null;

            // The limit is checked against the file's size on disk, not the decoded bitmap.
            if (fileSize > _fileSizeLimit)
            {
                using (var stream = CompressImage(bitmap, 45))
                {
                    result = stream.ToArray();
                }
            }
            else
            {

                var ic = new ImageConverter();
                result = (Byte[])ic.ConvertTo(bitmap, typeof(Byte[]));
            }

            return result;
        }

        /// <summary>
        /// Encodes the bitmap as JPEG at the given quality (0-100) and returns the stream; on any
        /// exception it returns null.
        /// </summary>
        private MemoryStream CompressImage(Bitmap bitmap, int _compressionfactor)
        {
            try
            {
                var stream = new MemoryStream();

                var encoder = System.Drawing.Imaging.Encoder.Quality;
                var info = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                var encParameters = new System.Drawing.Imaging.EncoderParameters(1);
                var encParameter = new System.Drawing.Imaging.EncoderParameter(encoder, _compressionfactor);
                encParameters.Param[0] = encParameter;
                bitmap.Save(stream, info, encParameters);

                return stream;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            var codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            foreach (var codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Fits the bitmap into one cell below the heading space, in units before the division by
        /// 0.254. For a 2x2 layout on a 2970 by 2100 page, the cell is 2970/10/2*0.96-30*0.254 =
        /// 134.94 high and 2100/10*0.96/2 = 100.8 wide, so it is taller than wide. A 400x300 bitmap
        /// is therefore rotated to 300x400. Then 300/100.8 = 2.976 exceeds 400/134.94 = 2.964, so
        /// the width fills the cell at 100.8 and the height becomes 400*100.8/300 = 134.4.
        /// </summary>
        private void CalculateImageSizes(Bitmap bitmap, out double imageHeight, out double imageWidth)
        {
            var cellVerticalSize = (Report.PageHeight / _mmTo10thmm / NumberOfImagesVertical() * (_verticalFactorAdjustment) - _spaceForHeading * _mmTo100thInches);
            var cellHorisontalSize = (Report.PageWidth / _mmTo10thmm) * _horizontalFactorAdjustment / NumberOfImagesHorizontal();

            var pageFormatHeightWidthRatio = bitmap.Height / (double)bitmap.Width;
            var numberOfCellsHeightWidthRatio = cellVerticalSize / cellHorisontalSize;

            // Rotates 90 degrees when the image is portrait and the cell landscape, or the other
            // way round; square images or cells are never rotated.
            if ((pageFormatHeightWidthRatio > 1) && numberOfCellsHeightWidthRatio < 1 ||
                (pageFormatHeightWidthRatio < 1) && numberOfCellsHeightWidthRatio > 1)
            {
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                pageFormatHeightWidthRatio = bitmap.Height / bitmap.Width;
            }

            var formatRatioWidthToCellWidth = bitmap.Width / cellHorisontalSize;
            var formatRatioHeightToCellHeight = bitmap.Height / cellVerticalSize;

            // The axis that overflows its cell more fills the cell, and the other is scaled by the
            // same factor, which keeps the aspect ratio.
            if (formatRatioWidthToCellWidth > formatRatioHeightToCellHeight)
            {
                imageWidth = cellHorisontalSize;
                imageHeight = (cellVerticalSize * formatRatioHeightToCellHeight) / formatRatioWidthToCellWidth;
            }
            else
            {
                imageHeight = cellVerticalSize;
                imageWidth = cellHorisontalSize * formatRatioWidthToCellWidth / formatRatioHeightToCellHeight;
            }

        }

        /// <summary>
        /// Columns per page: 1 for OnePerPage, OneByTwoPage and any other layout, 2 for
        /// TwoByTwoPage and TwoByThreePage, 3 for ThreeByThreePage.
        /// </summary>
        private int NumberOfImagesHorizontal()
        {
            var result = 0;
            switch (_layout)
            {
                case AttachmentLayout.OnePerPage:
                    result = 1;
                    break;
                case AttachmentLayout.TwoByTwoPage:
                    result = 2;
                    break;
                case AttachmentLayout.OneByTwoPage:
                    result = 1;
                    break;
                case AttachmentLayout.TwoByThreePage:
                    result = 2;
                    break;
                case AttachmentLayout.ThreeByThreePage:
                    result = 3;
                    break;
                default:
                    result = 1;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Rows per page: 1 for OnePerPage and any other layout, 2 for TwoByTwoPage and
        /// OneByTwoPage, 3 for TwoByThreePage and ThreeByThreePage.
        /// </summary>
        private int NumberOfImagesVertical()
        {
            var result = 0;
            switch (_layout)
            {
                case AttachmentLayout.OnePerPage:
                    result = 1;
                    break;
                case AttachmentLayout.TwoByTwoPage:
                    result = 2;
                    break;
                case AttachmentLayout.OneByTwoPage:
                    result = 2;
                    break;
                case AttachmentLayout.TwoByThreePage:
                    result = 3;
                    break;
                case AttachmentLayout.ThreeByThreePage:
                    result = 3;
                    break;
                default:
                    result = 1;
                    break;
            }

            return result;
        }
    }
}
