// Stand-in for the DevExpress.XtraTreeList namespace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListState
    {
        Regular,
        ColumnPressed
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList treeList;
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListMultiSelection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public int Count { get { return nodes.Count; } }

        public TreeListNode this[int index] { get { return nodes[index]; } }

        public void Set(IEnumerable<TreeListNode> selection)
        {
            List<TreeListNode> list = selection.ToList();
            foreach (TreeListNode node in nodes) node.BackColor = Color.Empty;
            nodes.Clear();
            nodes.AddRange(list);
            foreach (TreeListNode node in nodes) node.BackColor = SystemColors.GradientInactiveCaption;
            treeList.RaiseSelectionChanged();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum NodeChangeTypeEnum
    {
        HasChildren
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class CellEventArgs : NodeEventArgs
    {
        public CellEventArgs(TreeListColumn column, TreeListNode node) : base(node)
        {
            Column = column;
        }

        public TreeListColumn Column { get; private set; }
    }

    public class CellValueChangedEventArgs : CellEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(column, node)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node)
        {
            ChangeType = changeType;
        }

        public NodeChangeTypeEnum ChangeType { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    public class TreeListSelectionRange
    {
        public TreeListNode AnchorNode { get; set; }
    }

    /// <summary>A tree view with a node selection: a click selects one node, Shift+click the visible nodes from the anchor.</summary>
    public class TreeList : TreeView
    {
        private readonly TreeListHandler handler;

        public TreeList()
        {
            Selection = new TreeListMultiSelection(this);
            SelectionRange = new TreeListSelectionRange();
            HideSelection = false;
            handler = CreateHandler();
        }

        public TreeList(object ignore) : this()
        {
        }

        public TreeListMultiSelection Selection { get; private set; }
        public TreeListSelectionRange SelectionRange { get; private set; }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }

        public event EventHandler SelectionChanged;

        protected virtual TreeListHandler CreateHandler()
        {
            return new TreeListHandler(this);
        }

        internal void RaiseSelectionChanged()
        {
            OnSelectionChanged();
        }

        protected virtual void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            object[] values = nodeData as object[];
            // Only the first value of nodeData becomes the node's text and the rest are dropped,
            // while DevExpress keeps each value as a cell in its column.
            TreeListNode node = new TreeListNode(Convert.ToString(values != null ? values.FirstOrDefault() : nodeData)) { Tag = tag };
            (parentNode != null ? parentNode.Nodes : Nodes).Add(node);
            return node;
        }

        public void SetNodeIndex(TreeListNode node, int index)
        {
            TreeNodeCollection owner = node.Parent != null ? node.Parent.Nodes : Nodes;
            owner.Remove(node);
            owner.Insert(Math.Min(Math.Max(index, 0), owner.Count), node);
        }

        public int GetVisibleIndexByNode(TreeListNode node)
        {
            return VisibleNodes(Nodes).ToList().IndexOf(node);
        }

        private static IEnumerable<TreeNode> VisibleNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                if (node.IsExpanded)
                    foreach (TreeNode child in VisibleNodes(node.Nodes)) yield return child;
            }
        }

        /// <summary>
        /// Does nothing here, so canExpand keeps the value from the WinForms event, while
        /// DevExpress raises its own BeforeExpand event from this method.
        /// </summary>
        protected virtual void RaiseBeforeExpand(TreeListNode node, ref bool canExpand)
        {
        }

        /// <summary>
        /// Does nothing here, while DevExpress raises its own AfterExpand event from this method.
        /// </summary>
        protected virtual void RaiseAfterExpand(TreeListNode node)
        {
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            bool canExpand = !e.Cancel;
            RaiseBeforeExpand(e.Node as TreeListNode, ref canExpand);
            e.Cancel = !canExpand;
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            RaiseAfterExpand(e.Node as TreeListNode);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            TreeListNode node = e.Node as TreeListNode;
            if (node == null) return;
            List<TreeNode> visible = VisibleNodes(Nodes).ToList();
            // Only Shift extends the selection here, so a Ctrl+click starts a new single
            // selection, while DevExpress lets Ctrl+click add a node to a multiple selection.
            if ((ModifierKeys & Keys.Shift) != 0 && SelectionRange.AnchorNode != null && visible.Contains(SelectionRange.AnchorNode))
            {
                int from = visible.IndexOf(SelectionRange.AnchorNode), to = visible.IndexOf(node);
                Selection.Set(visible.Skip(Math.Min(from, to)).Take(Math.Abs(to - from) + 1).Cast<TreeListNode>());
            }
            else
            {
                SelectionRange.AnchorNode = node;
                Selection.Set(new[] { node });
            }
        }
    }
}
