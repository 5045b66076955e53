/*
 * A delegate that gives a bool for one tree-list cell, named by its node and column.
 */
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace PrintSystem
{
    public delegate bool TreeListGetCellVisibility(TreeListNode node, TreeListColumn column);
}
