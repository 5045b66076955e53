// Stand-in for the DevExpress.XtraPdfViewer namespace.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfZoomMode
    {
        Custom,
        PageLevel,
        FitToWidth,
        FitToVisible,
        ActualSize
    }

    /// <summary>No PDF renderer here: shows the document's name and size, its zoom and rotation.</summary>
    public class PdfViewer : Control
    {
        private string documentPath;
        private byte[] documentData;
        private float zoomFactor = 100;
        private int rotationAngle;

        public PdfViewer()
        {
            BackColor = Color.White;
        }

        public PdfZoomMode ZoomMode { get; set; }

        public float ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                if (zoomFactor == value) return;
                zoomFactor = value;
                Invalidate();
                ZoomChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; Invalidate(); }
        }

        public event EventHandler ZoomChanged;
        public bool ShowPrintStatusDialog { get; set; }

        public void LoadDocument(Stream stream)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            documentData = copy.ToArray();
        }

        /// <summary>See PdfPrinterSettings: to the printer through lp, or with no printer to a PDF file.</summary>
        public void Print(DevExpress.Pdf.PdfPrinterSettings printerSettings)
        {
            printerSettings.Print(documentData ?? File.ReadAllBytes(documentPath), documentPath != null ? Path.GetFileNameWithoutExtension(documentPath) : "Document");
        }

        public void CloseDocument()
        {
            documentData = null;
            documentPath = null;
            Invalidate();
        }

        public void LoadDocument(string path)
        {
            documentPath = path;
            Invalidate();
        }

        public void SaveDocument(string path)
        {
            File.Copy(documentPath, path, true);
        }

        /// <summary>Asks for the printer when one is installed, then prints as Print(PdfPrinterSettings) does.</summary>
        public void Print()
        {
            var printerSettings = new DevExpress.Pdf.PdfPrinterSettings();
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                using (var dialog = new PrintDialog { PrinterSettings = printerSettings.Settings, UseEXDialog = true })
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
            Print(printerSettings);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (documentPath == null) return;
            string text = string.Format("{0}\n{1} byte\n{2} %, {3}°", Path.GetFileName(documentPath), new FileInfo(documentPath).Length, ZoomFactor, RotationAngle);
            e.Graphics.DrawString(text, Font, Brushes.Black, 10, 10);
        }
    }
}
