// Stand-in for the DevExpress.XtraBars namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarManager : Component
    {
        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<BarItem> Items { get; } = new List<BarItem>();
    }

    /// <summary>A command; every link that shows it follows its caption, glyph, Enabled and Visibility.</summary>
    public class BarItem : Component
    {
        private string caption;
        private Image glyph;
        private bool enabled = true;
        private BarItemVisibility visibility;

        internal event EventHandler Changed;

        public BarManager Manager { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Name { get; set; }

        public string Caption { get { return caption; } set { caption = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            OnClick(null);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        internal void Click(BarItemLink link)
        {
            OnClick(link);
        }

        internal void RaiseChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal virtual BarItemLink CreateLink()
        {
            BarItemLink link = new BarItemLink(this);
            Links.Add(link);
            return link;
        }

        /// <summary>The item as a button of a ribbon or tool strip; it follows the item's caption, glyph, Enabled and Visibility.</summary>
        internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem button = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            Follow(button);
            button.Click += (s, e) => Click(link);
            return button;
        }

        internal void Follow(ToolStripItem button)
        {
            EventHandler update = (s, e) =>
            {
                button.Text = Caption != null ? Caption.Replace("\n", " ") : null;
                button.Image = Glyph;
                button.Enabled = Enabled;
                button.Visible = Visibility != BarItemVisibility.Never && Visibility != BarItemVisibility.OnlyInCustomizing;
            };
            update(null, null);
            Changed += update;
        }
    }

    public class BarItemImageOptions
    {
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Manager = manager;
            Caption = caption;
            manager?.Items.Add(this);
        }

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public PopupControl DropDownControl { get; set; }

        internal override BarItemLink CreateLink()
        {
            BarItemLink link = new BarButtonItemLink(this);
            Links.Add(link);
            return link;
        }

        /// <summary>With a PopupMenu as DropDownControl the button opens the menu: BeforePopup first, then the menu's links.</summary>
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            PopupMenu menu = DropDownControl as PopupMenu;
            if (menu == null || ButtonStyle != BarButtonStyle.DropDown)
                return base.CreateToolStripItem(link, inMenu);
            ToolStripDropDownItem button = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Follow(button);
            button.DropDownItems.Add("");
            button.DropDownOpening += (s, e) => menu.Fill(button.DropDownItems);
            if (!ActAsDropDown && !inMenu)
                button.Click += (s, e) => Click(link);
            return button;
        }
    }

    public enum BarButtonStyle
    {
        Default,
        DropDown,
        Check
    }

    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarItem item) : base(item)
        {
        }
    }

    /// <summary>A check button: a click turns Checked over, then raises ItemClick.</summary>
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public BarCheckItem()
        {
        }

        public BarCheckItem(BarManager manager, bool isChecked)
        {
            Manager = manager;
            this.isChecked = isChecked;
            manager?.Items.Add(this);
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; RaiseChanged(); }
        }

        /// <summary>
        /// This stub has no CheckedChanged event, which DevExpress raises when Checked changes.
        /// Here, code sees the change only through ItemClick.
        /// </summary>
        protected override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }

        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem button = base.CreateToolStripItem(link, inMenu);
            EventHandler update = (s, e) =>
            {
                if (button is ToolStripMenuItem) ((ToolStripMenuItem)button).Checked = isChecked;
                else ((ToolStripButton)button).Checked = isChecked;
            };
            update(null, null);
            Changed += update;
            return button;
        }
    }

    /// <summary>An editor in a bar: a combo box of its items, or a list of check boxes for a checked combo box.</summary>
    public class BarEditItem : BarItem
    {
        private object editValue;

        public BarEditItem()
        {
        }

        public BarEditItem(BarManager manager, RepositoryItem edit)
        {
            Manager = manager;
            Edit = edit;
            manager?.Items.Add(this);
        }

        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;

        /// <summary>
        /// Setting EditValue from code raises EditValueChanged, but the combo box or checked text
        /// on screen stays as it was. In DevExpress, the editor shows the new value.
        /// </summary>
        public object EditValue
        {
            get { return editValue; }
            set { editValue = value; EditValueChanged?.Invoke(this, EventArgs.Empty); }
        }

        public event EventHandler EditValueChanged;

        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            RepositoryItemCheckedComboBoxEdit checkedEdit = Edit as RepositoryItemCheckedComboBoxEdit;
            if (checkedEdit != null)
            {
                ToolStripDropDownButton button = new ToolStripDropDownButton();
                Follow(button);
                button.DropDownItems.Add("");
                Action showText = () => button.Text = Caption + ": " + checkedEdit.GetDisplayText(EditValue);
                showText();
                checkedEdit.Changed += (s, e) => showText();
                button.DropDownOpening += (s, e) =>
                {
                    button.DropDownItems.Clear();
                    if (checkedEdit.SelectAllItemVisible)
                    {
                        ToolStripMenuItem all = new ToolStripMenuItem(checkedEdit.SelectAllItemCaption) { CheckOnClick = true };
                        all.Checked = checkedEdit.Items.All(i => i.CheckState == CheckState.Checked);
                        all.Click += (s2, e2) =>
                        {
                            foreach (CheckedListBoxItem item in checkedEdit.Items)
                                item.CheckState = all.Checked ? CheckState.Checked : CheckState.Unchecked;
                            EditValue = checkedEdit.GetCheckedValues();
                            showText();
                        };
                        button.DropDownItems.Add(all);
                    }
                    foreach (CheckedListBoxItem item in checkedEdit.Items)
                    {
                        ToolStripMenuItem entry = new ToolStripMenuItem(item.Description) { CheckOnClick = true, Checked = item.CheckState == CheckState.Checked };
                        entry.Click += (s2, e2) =>
                        {
                            item.CheckState = entry.Checked ? CheckState.Checked : CheckState.Unchecked;
                            EditValue = checkedEdit.GetCheckedValues();
                            showText();
                        };
                        button.DropDownItems.Add(entry);
                    }
                };
                return button;
            }
            ToolStripComboBox combo = new ToolStripComboBox { ToolTipText = Caption, Width = EditWidth, DropDownStyle = ComboBoxStyle.DropDownList };
            // The items are copied once, when the combo box is made. Items added to the repository
            // item later do not show here, unlike in DevExpress.
            RepositoryItemComboBox comboEdit = Edit as RepositoryItemComboBox;
            if (comboEdit != null)
                foreach (object item in comboEdit.Items)
                    combo.Items.Add(item is BarItem ? ((BarItem)item).Caption : item);
            combo.SelectedIndexChanged += (s, e) =>
            {
                object value = comboEdit != null && combo.SelectedIndex >= 0 ? comboEdit.Items[combo.SelectedIndex] : combo.SelectedItem;
                EditValue = value;
                // Choosing a BarItem from the list clicks that item with a null link. DevExpress's
                // combo box only sets EditValue and clicks nothing.
                if (value is BarItem) ((BarItem)value).Click(null);
            };
            return combo;
        }
    }

    public class PopupControl : Component
    {
    }

    /// <summary>A menu of item links; BeforePopup is raised (sender: the menu) before it opens, and may cancel it.</summary>
    public class PopupMenu : PopupControl
    {
        public PopupMenu()
        {
        }

        public PopupMenu(BarManager manager)
        {
            Manager = manager;
        }

        public BarManager Manager { get; set; }
        public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();

        public event CancelEventHandler BeforePopup;

        public BarItemLink AddItem(BarItem item)
        {
            BarItemLink link = item.CreateLink();
            ItemLinks.Add(link);
            return link;
        }

        public void ClearLinks()
        {
            ItemLinks.Clear();
        }

        /// <summary>
        /// Empty here, and so is EndUpdate. DevExpress holds back updates until EndUpdate; this
        /// stub reads ItemLinks only when the menu opens.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void ShowPopup(Point position)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            if (Fill(strip.Items))
                strip.Show(position);
        }

        internal bool Fill(ToolStripItemCollection items)
        {
            items.Clear();
            CancelEventArgs e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel)
                return false;
            foreach (BarItemLink link in ItemLinks)
            {
                if (link.BeginGroup && items.Count > 0)
                    items.Add(new ToolStripSeparator());
                items.Add(link.Item.CreateToolStripItem(link, true));
            }
            return true;
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }

        public int ItemId
        {
            get { return Item.Id; }
        }
    }

    /// <summary>A tool bar showing a button for each item added.</summary>
    public class Bar : ToolStrip
    {
        public string BarName { get; set; }

        /// <summary>
        /// Every item becomes a plain button here, check and edit items too, and the link is not
        /// added to item.Links. DevExpress shows each item in its own kind and lists the link in
        /// Links.
        /// </summary>
        public BarItemLink AddItem(BarItem item)
        {
            BarItemLink link = new BarItemLink(item);
            ToolStripButton button = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            EventHandler update = (s, e) =>
            {
                button.Text = item.Caption;
                button.Image = item.Glyph;
                button.Enabled = item.Enabled;
                button.Visible = item.Visibility != BarItemVisibility.Never && item.Visibility != BarItemVisibility.OnlyInCustomizing;
            };
            update(null, null);
            item.Changed += update;
            button.Click += (s, e) => item.Click(link);
            Items.Add(button);
            return link;
        }
    }
}
