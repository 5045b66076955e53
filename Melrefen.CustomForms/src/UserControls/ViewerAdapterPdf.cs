using System;
using System.Windows.Forms;

using DevExpress.XtraPdfViewer;
namespace Melrefen.CustomForms.UserControls
{
    public class ViewerAdapterPdf : IViewerAdapter
    {
        #region MemberVariables
        private PdfViewer _pdfViewer = new PdfViewer();
        private bool _disposed = false; // To detect redundant calls
        #endregion // MemberVariables

        #region Constructor
        public ViewerAdapterPdf()
        {
            _pdfViewer.ZoomChanged += _pdfViewer_ZoomPercentChanged;
        }

        /// <summary>
        /// Custom mode keeps the ZoomFactor set by ZoomSet; PageLevel fits whole pages.
        /// </summary>
        public ViewerAdapterPdf(bool customZoomMode)
        {
            _pdfViewer.ZoomChanged += _pdfViewer_ZoomPercentChanged;
            if (customZoomMode)
            {
                _pdfViewer.ZoomMode = PdfZoomMode.Custom;
            }
            else
            {
                _pdfViewer.ZoomMode = PdfZoomMode.PageLevel;
            }
        }
        #endregion // Constructor

        #region Events
        public event EventHandler ZoomChanged;
        #endregion // Events

        #region IViewerAdapter Members

        /// <summary>
        /// Fájl betöltése
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            _pdfViewer.LoadDocument(fileName);
        }

        /// <summary>
        /// Fájl mentése
        /// </summary>
        public void SaveAs(string fileName)
        {
            _pdfViewer.SaveDocument(fileName);
        }

        /// <summary>
        /// Zoom in
        /// </summary>
        public void ZoomIn()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Zoom out
        /// </summary>
        public void ZoomOut()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nyagyítás lekérdezése
        /// </summary>
        /// <returns></returns>
        public int ZoomGet()
        {
            // The zoom factor is truncated to whole percent for the zoom bar.
            return (int)_pdfViewer.ZoomFactor;
        }

        /// <summary>
        /// Doc elforgatása
        /// </summary>
        public void Rotate(Rotation rotation)
        {
            if (rotation == Rotation.ClockWise)
            {
                // Turns the view only, in 90 degree steps; the document is unchanged until saved.
                _pdfViewer.RotationAngle += 90;
            }

            if (rotation == Rotation.AntiClockWise)
            {
                _pdfViewer.RotationAngle -= 90;
            }
        }

        /// <summary>
        /// Print
        /// </summary>
        public void Print()
        {
            _pdfViewer.Print();
        }

        public Control GetControl()
        {
            return _pdfViewer;
        }

        #endregion // Methods

        /// <summary>
        /// Zoom mérték szám beállítása
        /// </summary>
        public void ZoomSet(int percentage)
        {
            // A percentage is taken directly as the zoom factor, the same unit ZoomGet returns.
            _pdfViewer.ZoomFactor = percentage;
        }

        #region EventHandlers
        /// <summary>
        /// Relays the viewer's zoom changes so the host zoom bar follows mouse or menu zoom.
        /// </summary>
        private void _pdfViewer_ZoomPercentChanged(object sender, EventArgs e)
        {
            if (ZoomChanged != null) ZoomChanged(this, e);
        }
        #endregion // EventHandlers

        #region IDisposable Members
        /// <summary>
        /// This method is called explicit, client disposes the object himself
        /// (e.g.using block/local variable and Dispose() call)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose overloaded method
        /// </summary>
        /// <param name="disposing">indicates if the client (true)
        /// disposed the object or the GC (false) </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _pdfViewer.Dispose();
                }
                // Set flag to true to prevent the disposing of the same reference several times
                _disposed = true;
            }
        }
        #endregion
    }
}
