// Stand-in for the DevExpress.XtraTab namespace.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Built on the WinForms TabPage, while the DevExpress XtraTabPage is not a TabPage, so a
    /// hidden page here is shown by taking it off the base TabControl's pages.
    /// </summary>
    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        internal XtraTabControl Owner { get; set; }

        /// <summary>A hidden page stays in TabPages but is taken off the tab strip.</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                pageVisible = value;
                Owner?.ShowPages();
            }
        }
    }

    /// <summary>
    /// Pages can only be added here, while the DevExpress collection can also remove and insert
    /// them.
    /// </summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count { get { return pages.Count; } }

        public XtraTabPage this[int index] { get { return pages[index]; } }

        public void Add(XtraTabPage page)
        {
            page.Owner = owner;
            pages.Add(page);
            owner.ShowPages();
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public new XtraTabPageCollection TabPages { get; private set; }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        internal void ShowPages()
        {
            List<XtraTabPage> visible = TabPages.Where(p => p.PageVisible).ToList();
            if (base.TabPages.Cast<TabPage>().SequenceEqual(visible)) return;
            base.TabPages.Clear();
            foreach (XtraTabPage page in visible) base.TabPages.Add(page);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
