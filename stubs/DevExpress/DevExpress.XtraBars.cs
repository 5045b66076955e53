// Stand-in for the DevExpress.XtraBars namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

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
