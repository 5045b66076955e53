using System;
using System.Windows.Forms;
using AxWMPLib;
namespace Melrefen.CustomForms.UserControls
{
    /// <summary>
    /// Plays video through the Windows Media Player ActiveX control; only loading and showing are
    /// supported, every other member but ZoomSet throws.
    /// </summary>
    public class ViewerAdapterVideo : IViewerAdapter
    {
        #region MemberVariables
        private AxWindowsMediaPlayer _mediaPlayer = new AxWindowsMediaPlayer();
        private bool _disposed = false; // To detect redundant calls
        #endregion // MemberVariables

        #region IViewerAdapter Members

        /// <summary>
        /// Fájl betöltése
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            // Setting URL starts loading the media, and playback starts if the player's autostart
            // setting allows it.
            _mediaPlayer.URL = fileName;
        }

        /// <summary>
        /// Fájl mentése
        /// </summary>
        public void SaveAs(string fileName)
        {
            throw new NotImplementedException();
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
        /// Nagyítás maérték lekérdezése
        /// </summary>
        /// <returns></returns>
        public int ZoomGet()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Elforgatás
        /// </summary>
        public void Rotate(Rotation rotation)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Print
        /// </summary>
        public void Print()
        {
            throw new NotImplementedException();
        }

        public Control GetControl()
        {
            return _mediaPlayer;
        }

        #endregion // Methods

        /// <summary>
        /// Zoom mérték szám beállítása
        /// </summary>
        public void ZoomSet(int percentage)
        {
            // A video has no zoom; the host calls ZoomSet after every load, so this does nothing.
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

        #endregion
        #region Handlers
        /// <summary>
        /// No event is attached to this handler, so ZoomChanged is never raised for video.
        /// </summary>
        private void _mediaPlayer_ZoomPercentChanged(object sender, EventArgs e)
        {
            if (ZoomChanged != null) ZoomChanged(this, e);
        }
        #endregion // Handlers

        /// <summary>
        /// Dispose overloaded method
        /// </summary>
        /// <param name="disposing">indicates if the client (true)
        /// disposed the object or the GC (false) </param>
        protected virtual void Dispose(bool disposing)
        {
            // The player is disposed only on an explicit Dispose; the flag makes later calls do
            // nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    _mediaPlayer.Dispose();
                }
                // Set flag to true to prevent the disposing of the same reference several times
                _disposed = true;
            }
        }

        #region IViewerAdapter Members

        public event EventHandler ZoomChanged;

        #endregion
    }
}
