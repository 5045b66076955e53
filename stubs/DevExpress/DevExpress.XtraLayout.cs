// Stand-in for the DevExpress.XtraLayout namespace.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public LayoutControlGroup Parent { get; internal set; }

        public virtual bool IsGroup
        {
            get { return false; }
        }
    }

    public class LayoutItemCollection : ReadOnlyCollection<BaseLayoutItem>
    {
        internal LayoutItemCollection(IList<BaseLayoutItem> items) : base(items)
        {
        }
    }

    /// <summary>A group of layout items; adding an item moves it out of the group that held it.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        private readonly List<BaseLayoutItem> items = new List<BaseLayoutItem>();

        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(items);
        }

        public override bool IsGroup
        {
            get { return true; }
        }

        public LayoutItemCollection Items { get; private set; }
        public LayoutType DefaultLayoutType { get; set; }
        public Utils.Padding Spacing { get; set; }
        public Utils.Padding Padding { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public LayoutMode LayoutMode { get; set; }

        public LayoutControlGroup AddGroup()
        {
            LayoutControlGroup group = new LayoutControlGroup();
            Add(group);
            return group;
        }

        /// <summary>Places the new group beside the given item, in that item's group.</summary>
        public LayoutControlGroup AddGroup(BaseLayoutItem baseItem, InsertType insertType)
        {
            LayoutControlGroup owner = baseItem.Parent ?? this;
            LayoutControlGroup group = new LayoutControlGroup { Parent = owner };
            int index = owner.items.IndexOf(baseItem);
            owner.items.Insert(insertType == InsertType.Left || insertType == InsertType.Top ? index : index + 1, group);
            return group;
        }

        public BaseLayoutItem Add(BaseLayoutItem item)
        {
            item.Parent?.items.Remove(item);
            item.Parent = this;
            items.Add(item);
            return item;
        }

        internal void Clear()
        {
            items.Clear();
        }

        internal IEnumerable<BaseLayoutItem> AllItems()
        {
            foreach (BaseLayoutItem item in items)
            {
                yield return item;
                LayoutControlGroup group = item as LayoutControlGroup;
                if (group != null)
                    foreach (BaseLayoutItem child in group.AllItems()) yield return child;
            }
        }
    }

    /// <summary>Holds the layout tree under Root; Items lists Root and every item under it.</summary>
    public class LayoutControl : ContainerControl
    {
        public LayoutControl()
        {
            Root = new LayoutControlGroup { Name = "Root" };
        }

        public LayoutControlGroup Root { get; private set; }
        public bool AllowCustomization { get; set; } = true;

        public IEnumerable<BaseLayoutItem> Items
        {
            get { return new BaseLayoutItem[] { Root }.Concat(Root.AllItems()).ToList(); }
        }

        public LayoutControlGroup AddGroup()
        {
            return Root.AddGroup();
        }

        public LayoutControlGroup AddGroup(BaseLayoutItem baseItem, InsertType insertType)
        {
            return Root.AddGroup(baseItem, insertType);
        }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        public void Clear(bool clearHiddenItems, bool disposeItems)
        {
            Root.Clear();
        }
    }
}
