/*
 * Shows one file at a time from a list of FileInfo entries, with a data navigator bound to the
 * list choosing the current entry. On load, on each change of position, and on each add or remove
 * outside an update batch, the viewer is rebuilt: the old control named "Adapter" is removed, a
 * new adapter is made for the current entry's type, and its control is docked into
 * ViewerContainer. The zoom bar and the current adapter keep each other in step through
 * ZoomBar_EditValueChanged and Adapter_ZoomChanged. SetStandardZoomChange takes effect only if
 * called before the control loads, while StandardZoom also picks the PDF zoom mode on each
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls
{
    public partial class FileViewer : UserControl
    {
        #region MemberVariables
        /// <summary>
        /// Backs the navigator's DataSource, so Navigator.Position indexes it; after load an empty
        /// list is replaced by one Dummy placeholder, which AddFile drops again.
        /// </summary>
        List<FileInfo> _fileInfo = new List<FileInfo>();
        /// <summary>
        /// Adapter for the entry now shown; replaced on each rebuild that reaches a real file, and
        /// null before the first one.
        /// </summary>
        IViewerAdapter _adapter;

        // Specifikus használathoz
        int StandardZoom;
        /// <summary>
        /// Zero here or in StandardZoom above means unset, so OnLoad leaves the zoom bar's own
        /// value; a non-zero StandardZoom also makes each PDF adapter use custom zoom mode.
        /// </summary>
        int StandardZoomChange;
        /// <summary>
        /// While set by StartUpdate, AddFile and RemoveFile skip the rebuild; EndUpdate clears it
        /// and rebuilds once.
        /// </summary>
        bool _isUpdating;
        #endregion // MemberVariables

        #region Propertys
        /// <summary>
        /// Null until a non-Dummy entry has been shown.
        /// </summary>
        public IViewerAdapter Adapter
        {
            get { return _adapter; }
        }
        #endregion // Propertys

        #region Constructor
        public FileViewer()
        {
            InitializeComponent();
        }
        #endregion // Constructor

        #region EventHandlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Binds the list and hooks PositionChanged before the first rebuild below, which
            // indexes the list by the navigator's position.
            NavigatorSetup();

            // Init zoombar
            ZoomBar.Properties.Minimum = 10;
            // The bar spans 10 to 200 percent, and its value is what each adapter receives through
            // ZoomSet.
            ZoomBar.Properties.Maximum = 200;
            if (StandardZoomChange != 0)
            {
                ZoomBar.Properties.SmallChange = StandardZoomChange;
            }

            if (StandardZoom != 0)
            {
                ZoomBar.Value = StandardZoom;
            }

            RefreshAdapterControl();
        }

        private void Navigator_PositionChanged(object sender, EventArgs e)
        {
            RefreshAdapterControl();
        }

        private void Adapter_ZoomChanged(object sender, EventArgs e)
        {
            // Copies the adapter's own zoom, for example after a mouse-wheel zoom on an image,
            // back onto the bar.
            ZoomBar.Value = Adapter.ZoomGet();
        }

        private void FileViewer_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect; any other data leaves e.Effect as it was.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }
        #endregion // EventHandlers
    #region Methods
        /// <summary>
        /// Rebuilds the viewer for the navigator's current entry; the name Adapter given to the
        /// control here is how the next call finds it.
        /// </summary>
        private void RefreshAdapterControl()
        {
            lock (this)
            {
                // Remove existing adaptercontrol
                var controls = ViewerContainer.Controls.Find("Adapter", false);
                // Searches only direct children of ViewerContainer, by the name set further down.
                if (controls.Count() == 1)
                {
                    ViewerContainer.Controls.Remove(controls.First());
                }

                // A negative position means there is no current row, so the container is left
                // empty.
                if (Navigator.Position < 0)
                    return;


                // Create new adapter and ad control
                if (_fileInfo[Navigator.Position].AdapterType == ViewerAdapterType.Dummy)
                {
                    // The Dummy placeholder gets no adapter and hides the navigator, so an empty
                    // viewer shows nothing.
                    Navigator.Visible = false;
                    return;
                }

                Navigator.Visible = true;
                Navigator.Refresh();
                // A non-zero StandardZoom asks for custom zoom mode, which only the PDF adapter
                // uses.
                _adapter = ViewerAdapter.Create(this._fileInfo[Navigator.Position].AdapterType, StandardZoom != 0);
                Adapter.ZoomChanged += Adapter_ZoomChanged;

                // A control implementing ISupportInitialize gets BeginInit before it is added and
                // EndInit after.
                var isSupportInitialize = Adapter.GetControl() as System.ComponentModel.ISupportInitialize;
                if (isSupportInitialize != null) 
                    isSupportInitialize.BeginInit();

                Adapter.GetControl().Dock = DockStyle.Fill;
                Adapter.GetControl().Name = "Adapter";
                Adapter.GetControl().Enabled = true;
                ViewerContainer.Controls.Add(Adapter.GetControl());

                if (isSupportInitialize != null) 
                    isSupportInitialize.EndInit();

                // The file is loaded once the control sits in the container, and the bar's zoom is
                // applied last, overriding the adapter's starting zoom.
                Adapter.LoadFromFile(this._fileInfo[Navigator.Position].Path);
                Adapter.ZoomSet(ZoomBar.Value);
            }
        }

        private void ZoomBar_EditValueChanged(object sender, EventArgs e)
        {
            // Adapter stays null until a real file is shown, so earlier bar changes are ignored.
            if (Adapter != null)
            {
                Adapter.ZoomSet(ZoomBar.Value);
            }
        }

        public void SetStandardZoom(int ZoomVal)
        {
            StandardZoom = ZoomVal;
        }

        public void SetStandardZoomChange(int ZoomChangeVal)
        {
            StandardZoomChange = ZoomChangeVal;
        }

        public void StartUpdate()
        {
            _isUpdating = true;
        }
      
        /// <summary>
        /// Adds an entry, first dropping the Dummy placeholder at index 0, so adding to [Dummy]
        /// gives [file].
        /// </summary>
        public void AddFile(FileInfo fileInfo, bool setCurrent)
        {
            this.SuspendLayout();
            if (_fileInfo.Count > 0 && _fileInfo[0].AdapterType == ViewerAdapterType.Dummy)
            {
                _fileInfo.RemoveAt(0);
            }
            this._fileInfo.Add(fileInfo);

            if (setCurrent)
            {
                // Passes the new count, e.g. 3 after a third file, whose index is 2.
                Navigator.Position = _fileInfo.Count;
            }
            this.ResumeLayout(false);
            if (!_isUpdating)
            {
                this.RefreshAdapterControl();
            }
        }

        public void AddFile(FileInfo fileInfo)
        {
            AddFile(fileInfo, false);
        }

        private void NavigatorSetup()
        {
            // Mindig szerepelnie kell legalább egy elemnek, különben nem működik a dataBinding
            if (_fileInfo.Count == 0)
            {
                _fileInfo.Add(new FileInfo { AdapterType = ViewerAdapterType.Dummy, Path = "" });
            }

            // Runs once per load; PositionChanged then drives every later rebuild.
            Navigator.DataSource = _fileInfo;
            Navigator.PositionChanged += Navigator_PositionChanged;
        }

        public void EndUpdate()
        {
            _isUpdating = false;
            RefreshAdapterControl();
        }

        /// <summary>
        /// Falls back to Dummy only when the list is empty, which can happen before load.
        /// </summary>
        public ViewerAdapterType GetAdapterType()
        {
            if (_fileInfo.Count != 0)
            {
                return this._fileInfo[Navigator.Position].AdapterType;
            }

            return ViewerAdapterType.Dummy;
        }

        public int GetCurrentFileIndex()
        {
            return Navigator.Position;
        }

        public void RemoveFile()
        {
            this.RemoveFile(Navigator.Position);
        }

        /// <summary>
        /// Removing the last entry restores the Dummy placeholder and hides the navigator;
        /// otherwise the position steps back by one, e.g. from 2 to 1, whichever index was removed.
        /// </summary>
        public void RemoveFile(int fileIndex)
        {
            this.SuspendLayout();
            _fileInfo.RemoveAt(fileIndex);

            if (this._fileInfo.Count == 0)
            {
                this._fileInfo.Add(new FileInfo { AdapterType = ViewerAdapterType.Dummy, Path = "" });
                Navigator.Visible = false;
            }
            else
            {
                Navigator.Position--;
            }

            if (!_isUpdating)
            {
                RefreshAdapterControl();
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Removes from the highest index down, so each index is still valid when reached; the
        /// final removal leaves the Dummy placeholder.
        /// </summary>
        public void Reset()
        {
            for (int fileIndex = _fileInfo.Count - 1; fileIndex >= 0; fileIndex--)
            {
                RemoveFile(fileIndex);
            }
        }
        #endregion // Methods
    }
}
