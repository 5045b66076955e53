// Stand-in for the DevExpress.XtraEditors.Repository namespace.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings; an editor that owns one applies a change on Changed.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Nothing is deferred between BeginInit and EndInit here, so each setter raises Changed at
        /// once; DevExpress holds change notifications until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItem
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemZoomTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10, smallChange = 1, middle;

        public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
        public int SmallChange { get { return smallChange; } set { smallChange = value; OnChanged(); } }
        /// <summary>
        /// Middle is stored, but ZoomTrackBarControl never reads it; DevExpress places this value
        /// at the centre of the track.
        /// </summary>
        public int Middle { get { return middle; } set { middle = value; OnChanged(); } }
    }

    public enum ZoomingOperationMode
    {
        Default,
        MouseWheel,
        ControlMouseWheel
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;
        private double zoomPercent = 100;

        /// <summary>
        /// ZoomingOperationMode, ShowZoomSubMenu and ShowMenu are only stored: PictureEdit here
        /// shows no context menu and checks only AllowZoomOnMouseWheel.
        /// </summary>
        public ZoomingOperationMode ZoomingOperationMode { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowZoomSubMenu { get; set; }
        public bool ShowMenu { get; set; }

        public PictureSizeMode SizeMode
        {
            get { return sizeMode; }
            set { sizeMode = value; OnChanged(); }
        }

        /// <summary>Raises ZoomPercentChanged on the owning PictureEdit, only when the value changes.</summary>
        public double ZoomPercent
        {
            get { return zoomPercent; }
            set
            {
                if (zoomPercent == value) return;
                zoomPercent = value;
                OnChanged();
                ZoomPercentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler ZoomPercentChanged;
    }

    public class RepositoryItemColorEdit : RepositoryItem
    {
        public HighlightStyle HighlightedItemStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public System.Collections.Generic.List<object> Items { get; } = new System.Collections.Generic.List<object>();
    }

    /// <summary>A drop-down list of check boxes; the text shown is the checked items' descriptions, or what CustomDisplayText makes of it.</summary>
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItem
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public bool AllowMultiSelect { get; set; }
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public bool SelectAllItemVisible { get; set; }

        private CustomDisplayTextEventHandler customDisplayText;

        public event CustomDisplayTextEventHandler CustomDisplayText
        {
            add { customDisplayText += value; OnChanged(); }
            remove { customDisplayText -= value; OnChanged(); }
        }

        internal System.Collections.Generic.List<object> GetCheckedValues()
        {
            return Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked).Select(i => i.Value).ToList();
        }

        internal string GetDisplayText(object value)
        {
            CustomDisplayTextEventArgs e = new CustomDisplayTextEventArgs(value, string.Join(", ", Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked).Select(i => i.Description)));
            customDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }
    }
}
