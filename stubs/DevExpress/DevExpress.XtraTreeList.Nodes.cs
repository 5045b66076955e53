// Stand-in for the DevExpress.XtraTreeList.Nodes namespace.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        public TreeListNode(string text) : base(text)
        {
        }
    }
}
