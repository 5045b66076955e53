/*
 * Wraps a DevExpress PictureEdit behind IViewerAdapter, so the host can load, zoom, rotate and
 * print an image through the shared interface and dock the control that GetControl returns. The
 * picture control is created with the adapter and disposed by it. Zoom changes made in the
 * control, such as by mouse wheel, are passed on as ZoomChanged with the adapter as sender.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
namespace Melrefen.CustomForms.UserControls
{
    public class ViewerAdapterImage : IViewerAdapter
    {
        #region MemberVariables
        private PictureEdit _pictureControl = new PictureEdit();
        /// <summary>
        /// Keeps a second Dispose call from disposing the picture control again.
        /// </summary>
        private bool _disposed = false; // To detect redundant calls
        #endregion // MemberVariables

        #region Constructor
        public ViewerAdapterImage()
        {
            // Starts in Zoom size mode with wheel zooming and the context menu on; ZoomSet later
            // switches the size mode.
            _pictureControl.Properties.ZoomingOperationMode = ZoomingOperationMode.MouseWheel;
            _pictureControl.Properties.AllowZoomOnMouseWheel = DefaultBoolean.True;
            _pictureControl.Properties.ShowZoomSubMenu = DefaultBoolean.True;
            _pictureControl.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            _pictureControl.Properties.ShowMenu = true;
            _pictureControl.ZoomPercentChanged += _pictureControl_ZoomPercentChanged;
        }
        #endregion // Constructor

        #region Events
        public event EventHandler ZoomChanged;
        #endregion // Events

        #region EventHandlers
        private void _pictureControl_ZoomPercentChanged(object sender, EventArgs e)
        {
            // Raises ZoomChanged with the adapter, not the picture control, as sender.
            if (ZoomChanged != null) ZoomChanged(this, e);
        }
        #endregion // EventHandlers

        #region Methods

        /// <summary>
        /// Fájl betöltése
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            // Loads asynchronously, so the call can return before Image is set.
            _pictureControl.LoadAsync(fileName);
        }

        /// <summary>
        /// Fájl mentése
        /// </summary>
        public void SaveAs(string fileName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// ZoomIn
        /// </summary>
        public void ZoomIn()
        {
            // Steps by 10 percentage points, e.g. 100 to 110; ZoomOut below steps back the same
            // amount.
            _pictureControl.Properties.ZoomPercent += 10;
        }

        /// <summary>
        /// ZoomOut
        /// </summary>
        public void ZoomOut()
        {
            _pictureControl.Properties.ZoomPercent -= 10;
        }

        /// <summary>
        /// Nagyítást lekérdezi
        /// </summary>
        /// <returns></returns>
        public int ZoomGet()
        {
            // Truncates a fractional percent, e.g. 112.7 gives 112.
            return (int)_pictureControl.Properties.ZoomPercent;
        }

        /// <summary>
        /// Turns the control's own Image in place; any other Rotation value does nothing.
        /// </summary>
        public void Rotate(Rotation rotation)
        {
            if (rotation == Rotation.ClockWise)
            {
                _pictureControl.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            }

            if (rotation == Rotation.AntiClockWise)
            {
                _pictureControl.Image.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
            }
        }

        /// <summary>
        /// Print
        /// </summary>
        public void Print()
        {
            // A landscape image is turned clockwise first, e.g. 1600x1200 becomes 1200x1600, and
            // the turn stays on the image shown in the control.
            if (_pictureControl.Image.Height < _pictureControl.Image.Width)
            {
                this.Rotate(Rotation.ClockWise);
            }

            // Prints on A4 with zero margins into fixed bounds, then hands the report to the print
            // dialog.
            var printStyle = new PrintSystem.MelrefenRapport
                                 {
                                     PaperKind = System.Drawing.Printing.PaperKind.A4
                                 };
            var printBounds = new System.Drawing.RectangleF(30f, 30f, 2040f, 2750f);

            printStyle.SetMargins(0, 0, 0, 0);
            printStyle.PrintImage(_pictureControl.Image, printBounds);
            PrintSystem.PrintActions.PrintDialog(printStyle);
        }

        public Control GetControl()
        {
            return _pictureControl;
        }

        #endregion // Methods

        /// <summary>
        /// Zoom mérték szám beállítása
        /// </summary>
        public void ZoomSet(int percentage)
        {
            // Clip mode replaces Zoom mode so that the given percentage, not fitting to the
            // control, sets the size; the host calls this after each load.
            _pictureControl.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            _pictureControl.Properties.ZoomPercent = percentage;
        }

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
        /// <param name="disposing">indicates if the client (true) disposed the object
        /// or the GC (false) </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call does anything; the picture control is disposed only when
            // disposing is true, yet the flag is set either way.
            if (!_disposed)
            {

                if (disposing)
                {
                    _pictureControl.Dispose();

                }
                // Set flag to true, to prevent the disposing of the same reference several times
                _disposed = true;
            }
        }
        #endregion
    }
}
