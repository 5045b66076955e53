// Stand-in for the DevExpress.XtraEditors.Popup namespace.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;

namespace DevExpress.XtraEditors.Popup
{
    public interface IPopupColorEdit
    {
        ColorEdit OwnerEdit { get; }
    }

    public class PopupBaseForm : Form
    {
        /// <summary>
        /// ColorEdit.ShowPopup opens this as a modal dialog with a tool-window frame; DevExpress
        /// popups are borderless drop-downs that close when focus leaves them.
        /// </summary>
        public PopupBaseForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            KeyPreview = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape) Close();
        }
    }

    /// <summary>The colour popup: a tab control whose pages the builder fills with colour lists.</summary>
    public class PopupColorEditForm : PopupBaseForm, IPopupColorEdit
    {
        public PopupColorEditForm(ColorEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            ClientSize = new Size(220, 260);
            TabControl = CreateTabControl();
            TabControl.Dock = DockStyle.Fill;
            Controls.Add(TabControl);
            CreatePopupColorEditBuilder().Build(this);
        }

        public ColorEdit OwnerEdit { get; private set; }
        public ColorEditTabControl TabControl { get; private set; }

        public RepositoryItemColorEdit Properties
        {
            get { return OwnerEdit.Properties; }
        }

        protected virtual ColorEditTabControl CreateTabControl()
        {
            ColorEditTabControl tabControl = new ColorEditTabControl();
            foreach (string text in new[] { "Custom", "Web", "System" })
                tabControl.TabPages.Add(new XtraTabPage { Text = text });
            return tabControl;
        }

        protected virtual PopupColorBuilder CreatePopupColorEditBuilder()
        {
            return new PopupColorBuilder(this);
        }
    }

    public class ColorEditTabControl : XtraTabControl
    {
    }

    /// <summary>Fills the popup's pages: Custom with basic colours, Web with the named colours, System with the system colours.
    /// Entering a colour sets it on the edit and closes the popup.</summary>
    public class PopupColorBuilder
    {
        private static readonly Color[] customColors =
        {
            Color.White, Color.Silver, Color.Gray, Color.Black, Color.Red, Color.Maroon, Color.Yellow, Color.Olive,
            Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy, Color.Fuchsia, Color.Purple
        };

        private readonly IPopupColorEdit edit;

        public PopupColorBuilder(IPopupColorEdit edit)
        {
            this.edit = edit;
        }

        protected ColorEditTabControl TabControl
        {
            get { return ((PopupColorEditForm)edit).TabControl; }
        }

        protected RepositoryItemColorEdit Properties
        {
            get { return edit.OwnerEdit.Properties; }
        }

        protected ColorEdit Owner
        {
            get { return edit.OwnerEdit; }
        }

        internal void Build(PopupBaseForm form)
        {
            for (int i = 0; i < TabControl.TabPages.Count; i++)
                SetTabPageProperties(i, form);
        }

        protected virtual void SetTabPageProperties(int pageIndex, PopupBaseForm shadowForm)
        {
            Color[] colors;
            // The Custom page gets a plain list of sixteen basic colours here, where DevExpress
            // shows a grid of colour cells.
            if (pageIndex == 0)
                colors = customColors;
            else if (pageIndex == 1 || pageIndex == 2)
                colors = Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>().Select(Color.FromKnownColor)
                    .Where(c => c.IsSystemColor == (pageIndex == 2) && c.A == 255).ToArray();
            else
                return;
            ColorListBox listBox = CreateColorListBox();
            listBox.Items.AddRange(colors.Cast<object>().ToArray());
            listBox.EnterColor += OnEnterColor;
            listBox.SelectedIndexChanged += OnSelectedIndexChanged;
            listBox.Dock = DockStyle.Fill;
            TabControl.TabPages[pageIndex].Controls.Add(listBox);
        }

        protected ColorListBox CreateColorListBox()
        {
            return new ColorListBox();
        }

        protected void OnEnterColor(object sender, EnterColorEventArgs e)
        {
            Owner.Color = e.Color;
            ((Form)edit).Close();
        }

        protected void OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected Size GetBestListBoxSize(ColorListBox listBox)
        {
            return new Size(TabControl.Width, Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight + 4);
        }
    }
}
