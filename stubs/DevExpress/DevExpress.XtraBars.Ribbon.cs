// Stand-in for the DevExpress.XtraBars.Ribbon namespace.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>A ribbon as one tool strip: the groups of its pages side by side, a separator between groups.</summary>
    public class RibbonControl : ToolStrip
    {
        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Manager = new BarManager();
            Dock = DockStyle.Top;
            GripStyle = ToolStripGripStyle.Hidden;
        }

        public BarManager Manager { get; private set; }
        public RibbonPageCollection Pages { get; private set; }

        private RibbonPageGroup lastGroup;

        internal void AddLink(RibbonPageGroup group, BarItemLink link)
        {
            if (link.BeginGroup || (lastGroup != null && lastGroup != group))
                Items.Add(new ToolStripSeparator());
            lastGroup = group;
            ToolStripItem item = link.Item.CreateToolStripItem(link, false);
            item.TextImageRelation = TextImageRelation.ImageAboveText;
            Items.Add(item);
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
        }

        /// <summary>
        /// Only adding shows anything here. Removing or replacing a page, group or link leaves its
        /// buttons on the strip, whereas DevExpress takes them off the ribbon.
        /// </summary>
        protected override void InsertItem(int index, RibbonPage page)
        {
            base.InsertItem(index, page);
            page.Ribbon = ribbon;
            foreach (RibbonPageGroup group in page.Groups)
                group.Show();
        }
    }

    public class RibbonPage
    {
        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public RibbonPage(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; }
        public RibbonControl Ribbon { get; internal set; }
        public RibbonPageGroupCollection Groups { get; private set; }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            this.page = page;
        }

        protected override void InsertItem(int index, RibbonPageGroup group)
        {
            base.InsertItem(index, group);
            group.Page = page;
            group.Show();
        }
    }

    public class RibbonPageGroup
    {
        public RibbonPageGroup()
        {
            ItemLinks = new RibbonPageGroupItemLinkCollection(this);
        }

        public RibbonPageGroup(string text) : this()
        {
            Text = text;
        }

        public string Text { get; set; }
        public RibbonPage Page { get; internal set; }
        public RibbonControl Ribbon { get { return Page != null ? Page.Ribbon : null; } }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; private set; }

        internal void Show()
        {
            if (Ribbon != null)
                foreach (BarItemLink link in ItemLinks)
                    Ribbon.AddLink(this, link);
        }
    }

    public class RibbonPageGroupItemLinkCollection : Collection<BarItemLink>
    {
        private readonly RibbonPageGroup group;

        internal RibbonPageGroupItemLinkCollection(RibbonPageGroup group)
        {
            this.group = group;
        }

        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = item.CreateLink();
            Add(link);
            group.Ribbon?.AddLink(group, link);
            return link;
        }
    }
}
