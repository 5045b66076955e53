/*
 * A DevExpress TreeList that drops mouse and key input while Control is held, and can lock its
 * selection so any change is reverted to a snapshot. Setting SelectionLocked to true copies the
 * current selection, and OnSelectionChanged then restores that copy instead of raising the base
 * notification. AppendNode, SetNodeIndex and the expand overrides save the shift-selection anchor
 * before the tree changes and put it back afterwards. Its handler swaps in a column-pressed state
 * whose SetSortOrder does nothing, so pressing a column header leaves the sort order as it is.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Handler;

namespace Melrefen.CustomForms.UserControls
{
	public class XpTreeList : TreeList
	{
		/// <summary>
		/// Snapshot filled when SelectionLocked becomes true and written back by OnSelectionChanged
		/// while locked.
		/// </summary>
		private List<TreeListNode> currentSelection = new List<TreeListNode>();
		/// <summary>
		/// Anchor saved in RaiseBeforeExpand and restored then cleared in RaiseAfterExpand.
		/// </summary>
		private TreeListNode expandAnchorNode;
		#region Constructors
		public XpTreeList() : base()
		{
			Init();
		}

		public XpTreeList(object ignore) : base(ignore)
		{
			Init();
		}

		private void Init()
		{
		}
		#endregion

		#region Overridden methods
		private XpTreeListHandler _handler;
		protected override TreeListHandler CreateHandler()
		{
			_handler = new XpTreeListHandler(this);
			return _handler;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// With Control held the event ends here, so the base class never handles Ctrl-clicks.
			if (ModifierKeys.HasFlag(Keys.Control))
				return;
			base.OnMouseDown(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ModifierKeys.HasFlag(Keys.Control))
				return;
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Set while Selection.Set restores the snapshot, so any change notification raised by that
		/// restore is ignored.
		/// </summary>
		private bool preventSelectionChanged = false;
		protected override void OnSelectionChanged()
		{
			if (preventSelectionChanged)
				return;

			if (!_selectionLocked)
			{
				base.OnSelectionChanged();
				return;
			}

			// While locked the base notification is skipped and the selection is forced back to
			// the snapshot.
			preventSelectionChanged = true;
			Selection.Set(currentSelection);
			preventSelectionChanged = false;
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag, bool shiftKey)
		{
			TreeListNode prevAnchor = null;
			// Only with shiftKey is the anchor kept, so the anchor from before the append is the
			// one that holds afterwards.
			if (shiftKey)
				prevAnchor = SelectionRange.AnchorNode;

			var node = AppendNode(nodeData, parentNode, tag);

			if (prevAnchor != null)
				SelectionRange.AnchorNode = prevAnchor;

			return node;
		}

		public void SetNodeIndex(TreeListNode parentNode, int index, bool shiftKey)
		{
			TreeListNode prevAnchor = null;
			if (shiftKey)
				prevAnchor = SelectionRange.AnchorNode;

			SetNodeIndex(parentNode, index);

			if (prevAnchor != null)
				SelectionRange.AnchorNode = prevAnchor;
		}

		/// <summary>
		/// Negative when x is shown above y, zero for the same visible row, so it can order nodes
		/// as they appear.
		/// </summary>
		public int CompareNodesByVisibleIndex(TreeListNode x, TreeListNode y)
		{
			return GetVisibleIndexByNode(x) - GetVisibleIndexByNode(y);
		}

		protected override void RaiseBeforeExpand(TreeListNode node, ref bool canExpand)
		{
			// The anchor is only remembered when it differs from the focused node; otherwise
			// nothing is restored after expanding.
			if (SelectionRange.AnchorNode != FocusedNode)
				expandAnchorNode = SelectionRange.AnchorNode;
			base.RaiseBeforeExpand(node, ref canExpand);
		}

		protected override void RaiseAfterExpand(TreeListNode node)
		{
			base.RaiseAfterExpand(node);
			if (expandAnchorNode != null)
			{
				SelectionRange.AnchorNode = expandAnchorNode;
				expandAnchorNode = null;
			}
		}
		#endregion

		#region Properties
		private bool _selectionLocked = false;
		public bool SelectionLocked
		{
			get
			{
				return _selectionLocked;
			}
			set
			{
				_selectionLocked = value;
				// The snapshot is taken only when locking; unlocking leaves it as it was.
				if (_selectionLocked)
				{
					currentSelection.Clear();
					currentSelection.AddRange(Selection);
				}
			}
		}
		#endregion
	}

	public class XpTreeListHandler : TreeListHandler
	{
		public XpTreeListHandler(TreeList tree) : base(tree)
		{
		}
		protected override TreeListControlState CreateState(TreeListState state)
		{
			// Only the column-pressed state is replaced; every other state comes from the base
			// handler.
			if (state == TreeListState.ColumnPressed)
			{
				return new XpColumnPressedState(this);
			}
			return base.CreateState(state);
		}
	}
	public class XpColumnPressedState : TreeListHandler.ColumnPressedState
	{
		public XpColumnPressedState(TreeListHandler handler) : base(handler) { }
		/// <summary>
		/// Left empty so a header press does not change the column's sort order.
		/// </summary>
		protected override void SetSortOrder(TreeListColumn column)
		{
		}
	}
}
