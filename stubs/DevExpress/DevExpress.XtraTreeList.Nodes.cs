// Stand-in for the DevExpress.XtraTreeList.Nodes namespace.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        public TreeListNode(string text) : base(text)
        {
        }

        public virtual bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        /// <summary>
        /// Read-only here, counting child nodes; DevExpress lets code set it to show an expand
        /// button before children are loaded.
        /// </summary>
        public virtual bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }
    }
}
