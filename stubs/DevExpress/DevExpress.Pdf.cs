// Stand-in for the DevExpress.Pdf namespace.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.Pdf.Native;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DevExpress.Pdf
{
    /// <summary>A page size in points.</summary>
    public class PdfRectangle
    {
        public PdfRectangle(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }
        public double Top { get; }
        public double Width { get { return Right - Left; } }
        public double Height { get { return Top - Bottom; } }
    }

    public static class PdfPaperSize
    {
        public static readonly PdfRectangle A4 = new PdfRectangle(0, 0, 595.276, 841.89);
    }

    /// <summary>Collects drawing in hundredths of an inch until a page is rendered from it.</summary>
    public class PdfGraphics : IDisposable
    {
        private const double Scale = 0.72;
        internal readonly List<Action<XGraphics>> Commands = new List<Action<XGraphics>>();

        private static XRect ToX(RectangleF r)
        {
            return new XRect(r.X * Scale, r.Y * Scale, r.Width * Scale, r.Height * Scale);
        }

        public void DrawImage(Bitmap bitmap, RectangleF bounds)
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            DrawImage(stream.ToArray(), bounds);
        }

        public void DrawImage(byte[] data, RectangleF bounds)
        {
            XImage image;
            try
            {
                image = XImage.FromStream(new MemoryStream(data));
            }
            catch (Exception)
            {
                var png = new MemoryStream();
                using (var bitmap = new Bitmap(new MemoryStream(data)))
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                png.Position = 0;
                image = XImage.FromStream(png);
            }
            Commands.Add(g => g.DrawImage(image, ToX(bounds)));
        }

        public void DrawString(string text, Font font, SolidBrush brush, PointF location)
        {
            Color c = brush.Color;
            XFont xfont = PdfFonts.ToXFont(font);
            Commands.Add(g => g.DrawString(text ?? "", xfont, new XSolidBrush(XColor.FromArgb(c.A, c.R, c.G, c.B)), location.X * Scale, location.Y * Scale + xfont.GetHeight() * 0.8));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Loads, joins and saves PDF documents, and renders new pages from PdfGraphics.</summary>
    public class PdfDocumentProcessor : IDisposable
    {
        private PdfDocument document;

        public void CreateEmptyDocument()
        {
            CloseDocument();
            document = new PdfDocument();
        }

        public void LoadDocument(string path)
        {
            CloseDocument();
            document = PdfReader.Open(new MemoryStream(File.ReadAllBytes(path)), PdfDocumentOpenMode.Modify);
        }

        public void LoadDocument(string path, bool detachStreamAfterLoadComplete)
        {
            // The flag is ignored here. The file is always read whole into memory and never held
            // open, which DevExpress does only when the flag is true.
            LoadDocument(path);
        }

        public void AppendDocument(string path)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                AppendDocument(stream);
        }

        public void AppendDocument(Stream stream)
        {
            stream.Position = 0;
            using (PdfDocument source = PdfReader.Open(stream, PdfDocumentOpenMode.Import))
                foreach (PdfPage page in source.Pages)
                    document.AddPage(page);
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics();
        }

        public void RenderNewPage(PdfRectangle pageSize, PdfGraphics graphics)
        {
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(pageSize.Width);
            page.Height = XUnit.FromPoint(pageSize.Height);
            using (XGraphics gfx = XGraphics.FromPdfPage(page))
                foreach (var command in graphics.Commands)
                    command(gfx);
        }

        public void SaveDocument(string path)
        {
            using (var stream = File.Create(path))
                SaveDocument(stream);
        }

        public void SaveDocument(Stream stream)
        {
            document.Save(stream, false);
        }

        public void CloseDocument()
        {
            document?.Dispose();
            document = null;
        }

        public void Dispose()
        {
            CloseDocument();
        }
    }

    public class PdfPrinterSettings
    {
        /// <summary>
        /// Only the wrapped PrinterSettings is kept here. DevExpress's PdfPrinterSettings also
        /// carries page options such as orientation, ScaleMode and Scale, and none of those exist
        /// in this stub.
        /// </summary>
        public PrinterSettings Settings { get; } = new PrinterSettings();

        /// <summary>
        /// Hands the document to CUPS' lp with the printer and copies; with no printer installed it
        /// is written, once per copy, to a PDF file under the temp folder's PrintToFile folder.
        /// </summary>
        internal void Print(byte[] pdf, string documentName)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0 || Settings.PrintToFile)
            {
                string path = Settings.PrintToFile && !string.IsNullOrEmpty(Settings.PrintFileName)
                    ? Settings.PrintFileName
                    : XtraPrinting.PageExport.PrintToFilePath(documentName);
                using (var processor = new PdfDocumentProcessor())
                {
                    processor.CreateEmptyDocument();
                    for (int copy = 0; copy < Math.Max((short)1, Settings.Copies); copy++)
                        processor.AppendDocument(new MemoryStream(pdf));
                    processor.SaveDocument(path);
                }
                return;
            }
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf);
            string printer = string.IsNullOrEmpty(Settings.PrinterName) ? "" : "-d \"" + Settings.PrinterName + "\" ";
            using (Process lp = Process.Start(new ProcessStartInfo("lp", printer + "-n " + Settings.Copies + " \"" + file + "\"") { UseShellExecute = false }))
                lp.WaitForExit();
            File.Delete(file);
        }
    }
}
