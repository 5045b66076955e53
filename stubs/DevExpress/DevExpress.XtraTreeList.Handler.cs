// Stand-in for the DevExpress.XtraTreeList.Handler namespace.
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Handler
{
    public class TreeListControlState
    {
        public TreeListControlState(TreeListHandler handler)
        {
            Handler = handler;
        }

        public TreeListHandler Handler { get; private set; }
    }

    /// <summary>Makes the tree's states; the tree here draws no column headers, so ColumnPressed is never entered.</summary>
    public class TreeListHandler
    {
        public TreeListHandler(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; private set; }

        protected virtual TreeListControlState CreateState(TreeListState state)
        {
            return state == TreeListState.ColumnPressed ? new ColumnPressedState(this) : new TreeListControlState(this);
        }

        public class ColumnPressedState : TreeListControlState
        {
            public ColumnPressedState(TreeListHandler handler) : base(handler)
            {
            }

            /// <summary>
            /// Sorting does nothing here; in DevExpress, pressing a column header sorts the tree by
            /// that column.
            /// </summary>
            protected virtual void SetSortOrder(TreeListColumn column)
            {
            }
        }
    }
}
