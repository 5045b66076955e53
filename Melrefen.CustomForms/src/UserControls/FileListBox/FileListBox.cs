/*
 * Shows a list of files as small shell thumbnails with their names in a DevExpress image list box,
 * and lets the user open or remove them. Callers change the public Items list, and its ListChanged
 * handler mirrors each change into the bound view-model list, so a row index in the control is
 * also an index into Items. Thumbnails are cached in an image list keyed by full path.
 * Double-click or Enter opens the hot item through the viewer controller, or through Process.Start
 * when none is set. Delete or the remove button removes it unless viewer mode is on.
 */
using Melrefen.CustomForms.FileViewers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls.FileListBox
{
    /// <summary>
    /// Inneholder alle vedlegg til en melding e.l.
    /// </summary>
    public class FileListBox : UserControl
    {
        /// <summary>
        /// Samling av filer som skal vises og håndteres.
        /// </summary>
        public BindingList<System.IO.FileInfo> Items { get; } = new BindingList<System.IO.FileInfo>();

        /// <summary>
        /// Visningsobjektene for filene som vises i listen.
        /// </summary>
        private BindingList<FileInfoViewModel> m_ListItems = new BindingList<FileInfoViewModel>();

        /// <summary>
        /// Liste med cache av ikon på alle filetyper som finnes.
        /// </summary>
        private ImageList m_FileThumbnails = new ImageList();

        private IContainer components;
        private ImageListBoxControl imageListBox;

        public FileListBox()
        {
            // With this constructor the controller stays null, so opening a file falls back to
            // Process.Start.
            this.Initialize(false);
        }

        public FileListBox(bool ViewerMode, IViewerController ViewerController)
        {
            this.Initialize(ViewerMode);
            // Set after Initialize, which does not read the controller.
            this.m_ViewerController = ViewerController;
        }

        /// <summary>
        /// When true, DeleteCurrent does nothing and Initialize adds no remove button.
        /// </summary>
        private bool m_ViewerMode;
        /// <summary>
        /// Hindrer at hendelsene kobles til mer enn én gang.
        /// </summary>
        private bool m_HandlersAttached;

        private IViewerController m_ViewerController;

        public bool ViewerMode
        {
            get
            {
                return this.m_ViewerMode;
            }
            set
            {
                this.m_ViewerMode = value;
                // Matches the button by the name given it in Initialize. If the control was built
                // in viewer mode, no such button exists, and this loop changes nothing.
                foreach (ContextButton item in this.imageListBox.ContextButtons)
                {
                    if (item.Name == "RemoveButton")
                    {
                        item.Visibility = this.m_ViewerMode ? ContextItemVisibility.Hidden : ContextItemVisibility.Visible;
                    }
                }
            }
        }

        public IViewerController ViewerController
        {
            get
            {
                return this.m_ViewerController;
            }
            set
            {
                this.m_ViewerController = value;
            }
        }

        private void Initialize(bool ViewerMode)
        {
            this.m_ViewerMode = ViewerMode;
            this.InitializeComponent();
            try
            {
                // Uses the size of explorer.exe's small shell thumbnail as the icon size for every
                // file. If the shell call throws, the size falls back to 16 by 16.
                ShellFile bitmap = ShellFile.FromFilePath(Path.Combine(Environment.SystemDirectory,
                    @"explorer.exe"));
                this.m_FileThumbnails.ImageSize = bitmap.Thumbnail.SmallBitmap.Size;
            }
            catch (Exception)
            {
                this.m_FileThumbnails.ImageSize = new Size(16, 16);
            }
            // Leaves 20 pixels around the icon, so a 16-pixel icon gives 36-pixel rows.
            this.imageListBox.ItemHeight = this.m_FileThumbnails.ImageSize.Height + 20;
            /*
             * Kobler FileInfoViewModel-objektene til DevEx-kontrollen.
             */
            this.imageListBox.DataSource = this.m_ListItems;
            /*
             * Kobler ImageList-objektene i m_FileThumbnails til DevEx-kontrollen.
             */
            this.imageListBox.ImageList = this.m_FileThumbnails;
            // DeleteCurrent and OpenCurrent act on HotItemIndex rather than a separate selected
            // index, so hot tracking decides which item they use.
            this.imageListBox.HotTrackItems = true;
            this.imageListBox.HotTrackSelectMode = HotTrackSelectMode.SelectItemOnHotTrackEx;
            this.imageListBox.MultiColumn = true;

            // These strings must match the property names on FileInfoViewModel, or the control
            // shows no text or image.
            this.imageListBox.DisplayMember = "Name";

            this.imageListBox.ImageIndexMember = "ImageIndex";

            /*
             * Tømmer list-context-menyen i DevEx-list-kontrollen.
             */
            this.imageListBox.ContextButtons.Clear();

            // Initialize runs once per instance, so this is false the first time through.
            if (this.m_HandlersAttached == false)
            {
                /*
                 * De 2 hendelene som virker på den nye dislogkontrollen FileListBox, litt forskjell
                 * her fra en vanlig liste fordi formatet her handler om bilde og tekst.
                 */
                this.imageListBox.MeasureItem += this.ImageListBox_MeasureItem;
                this.imageListBox.DoubleClick += this.ImageListBox_DoubleClick;

                /*
                 * Hendelser som gjelder sletting av vedlegg eller uområdet for disse.
                 */
                this.imageListBox.KeyDown += this.ImageListBox_KeyDown;
                // This subscription is the only thing that keeps m_ListItems in step with Items.
                this.Items.ListChanged += this.M_Items_ListChanged;

                this.m_HandlersAttached = true;
            }

            /*
             * Knappen for å fjerne vedlegg.
             */
            if (this.m_ViewerMode == false)
            {
                // Created only outside viewer mode.
                var RemoveButton = new ContextButton();
                RemoveButton.Alignment = ContextItemAlignment.BottomFar;
                RemoveButton.Glyph = global::Melrefen.CustomForms.Properties.Resources.Reject_16;
                RemoveButton.HoverGlyph = global::Melrefen.CustomForms.Properties.Resources.RejectHot_16;
                RemoveButton.Name = "RemoveButton";
                RemoveButton.ToolTip = "Fjern vedlegg";
                RemoveButton.Click += this.RemoveButton_Click;
                this.imageListBox.ContextButtons.Add(RemoveButton);
            }
        }

        private void ImageListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Adds 40 pixels to each measured item width in the multi-column layout.
            e.ItemWidth += 40;
        }

        private void RemoveButton_Click(object sender, ContextItemClickEventArgs e)
        {
            this.DeleteCurrent();
        }

        private void ImageListBox_DoubleClick(object sender, EventArgs e)
        {
            this.OpenCurrent();
        }

        private void ImageListBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    this.DeleteCurrent();
                    break;
                case Keys.Enter:
                    this.OpenCurrent();
                    break;
                default:
                    break;
            }
        }

        private void DeleteCurrent()
        {
            // HotItemIndex is negative when no item is hot. Removing from Items raises
            // ItemDeleted, which removes the view model at the same index.
            if (this.m_ViewerMode == false && this.imageListBox.HotItemIndex >= 0)
            {
                this.Items.RemoveAt(this.imageListBox.HotItemIndex);
            }
        }

        private void OpenCurrent()
        {
            if (this.imageListBox.HotItemIndex >= 0)
            {
                // Indexes Items with the control's row index, which depends on the two lists
                // staying aligned.
                var fileName = this.Items[this.imageListBox.HotItemIndex].FullName;
                // A file that no longer exists on disk is silently ignored.
                if (File.Exists(fileName))
                {
                    if (m_ViewerController != null)
                    {
                        this.m_ViewerController.OpenFile(fileName);
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps m_ListItems index-aligned with Items, so an index in the list control is also an
        /// index into Items. Added, deleted and replaced entries are mirrored at the same position,
        /// and a reset builds the view models again from Items.
        /// </summary>
        private void M_Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // For an added entry, NewIndex is its position in Items.
                var file = Items[e.NewIndex];
                if (file != null)
                {
                    // The cache is keyed by full path, so a second entry with the same path reuses
                    // the existing image.
                    if (!this.m_FileThumbnails.Images.ContainsKey(file.FullName))
                    {
                        // A missing file gets no image, so IndexOfKey below returns -1 and the row
                        // shows only its name.
                        if (file.Exists)
                        {
                            ShellFile shellFile = ShellFile.FromFilePath(file.FullName);
                            Bitmap thumbnail = shellFile.Thumbnail.SmallBitmap;
                            // With no argument, MakeTransparent treats the colour of the
                            // bottom-left pixel as transparent.
                            thumbnail.MakeTransparent();
                            this.m_FileThumbnails.Images.Add(file.FullName, thumbnail);
                        }
                    }
                    var vm = new FileInfoViewModel();
                    vm.Name = file.Name;
                    vm.ImageIndex = this.m_FileThumbnails.Images.IndexOfKey(file.FullName);
                    // Inserts at the same index as in Items. Adding at index 1 to a three-item
                    // list shifts both lists the same way.
                    this.m_ListItems.Insert(e.NewIndex, vm);
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // For a deleted entry, NewIndex is the index it had before removal.
                this.m_ListItems.RemoveAt(e.NewIndex);
            }
            else if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // A replaced entry gets a new view model, made as for an added one.
                this.m_ListItems.RemoveAt(e.NewIndex);
                // The path key already exists in the cache, so the old thumbnail is reused rather
                // than read again.
                this.M_Items_ListChanged(sender, new ListChangedEventArgs(ListChangedType.ItemAdded, e.NewIndex));
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                // BindingList raises Reset on Clear and on ResetBindings. The view models are
                // rebuilt in order, while the thumbnail cache is kept.
                this.m_ListItems.Clear();
                for (int i = 0; i < this.Items.Count; i++)
                {
                    this.M_Items_ListChanged(sender, new ListChangedEventArgs(ListChangedType.ItemAdded, i));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it has been assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: the image list box fills the whole control.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.imageListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListBox
            // 
            this.imageListBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.imageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListBox.Location = new System.Drawing.Point(0, 0);
            this.imageListBox.Name = "imageListBox";
            this.imageListBox.Size = new System.Drawing.Size(150, 150);
            this.imageListBox.TabIndex = 0;
            // 
            // FileListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imageListBox);
            this.Name = "FileListBox";
            ((System.ComponentModel.ISupportInitialize)(this.imageListBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
