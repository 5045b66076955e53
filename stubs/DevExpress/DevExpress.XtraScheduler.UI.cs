// Stand-in for the DevExpress.XtraScheduler.UI namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraScheduler.UI
{
    /// <summary>
    /// The scheduler's resources as a tree, one node a resource (the node's data record), shown as a grid row for row
    /// beside the control: one grid column a visible column, with the resource's Caption or the custom field its
    /// FieldName names (a check box for a RepositoryItemCheckEdit). The first column is indented, with + or - before a
    /// node with children; a double click there expands or collapses it. A node that gets or loses children raises
    /// NodeChanged (HasChildren), a change of Expanded AfterExpand or AfterCollapse. Typing into a cell raises
    /// CellValueChanging (a check box at the click); the value put in raises CellValueChanged, with the text as typed,
    /// and the row then shows the resource's fields again.
    /// </summary>
    public class ResourcesTree : Control, ISupportInitialize
    {
        /// <summary>
        /// Rows are a plain DataGridView with indented captions and a + or - mark, where the
        /// DevExpress control draws a real tree list; any column editor other than a
        /// RepositoryItemCheckEdit is shown as a text box.
        /// </summary>
        private readonly DataGridView grid = new DataGridView();
        private readonly Dictionary<Resource, ResourceNode> nodes = new Dictionary<Resource, ResourceNode>();
        private SchedulerControl schedulerControl;
        private bool filling, editing;

        public ResourcesTree()
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.BackgroundColor = System.Drawing.Color.White;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.RowTemplate.Height = SchedulerControl.RowHeight;
            grid.CellContentClick += Grid_CellContentClick;
            grid.EditingControlShowing += (s, e) => { e.Control.TextChanged -= Editor_TextChanged; e.Control.TextChanged += Editor_TextChanged; editing = true; };
            grid.CellEndEdit += (s, e) => editing = false;
            grid.CellValueChanged += Grid_CellValueChanged;
            grid.CellDoubleClick += Grid_CellDoubleClick;
            grid.Scroll += Grid_Scroll;
            Controls.Add(grid);
        }

        public ResourceTreeColumnCollection Columns { get; } = new ResourceTreeColumnCollection();

        public SchedulerControl SchedulerControl
        {
            get { return schedulerControl; }
            set
            {
                schedulerControl = value;
                schedulerControl.DataRefreshed += (s, e) => RefreshTree();
                RefreshTree();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return grid.CurrentRow != null ? grid.CurrentRow.Tag as TreeListNode : null; }
            set
            {
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == value);
                if (row != null) grid.CurrentCell = row.Cells[0];
            }
        }

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event NodeChangedEventHandler NodeChanged;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;

        public object GetDataRecordByNode(TreeListNode node)
        {
            ResourceNode resourceNode = node as ResourceNode;
            return resourceNode != null ? resourceNode.Resource : null;
        }

        public TreeListNode FindNode(Predicate<TreeListNode> match)
        {
            if (schedulerControl == null || schedulerControl.Storage == null) return null;
            return schedulerControl.Storage.Resources.Items.Where(nodes.ContainsKey).Select(r => nodes[r]).FirstOrDefault(n => match(n));
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, while the DevExpress tree list uses this
        /// pair to hold back its setup until designer code has set its properties.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnExpandedChanged(ResourceNode node)
        {
            (node.Expanded ? AfterExpand : AfterCollapse)?.Invoke(this, new NodeEventArgs(node));
            if (!filling) schedulerControl.RefreshData();
        }

        private void RefreshTree()
        {
            if (filling || schedulerControl == null || schedulerControl.Storage == null) return;
            ResourceStorage resources = schedulerControl.Storage.Resources;
            TreeListNode focused = FocusedNode;
            filling = true;
            foreach (Resource gone in nodes.Keys.Except(resources.Items).ToList())
                nodes.Remove(gone);
            List<ResourceNode> changed = new List<ResourceNode>();
            foreach (Resource resource in resources.Items)
            {
                ResourceNode node;
                if (!nodes.TryGetValue(resource, out node)) nodes[resource] = node = new ResourceNode(this, resource);
                bool hasChildren = resources.Items.Any(c => c != resource && c.ParentId != null && Equals(c.ParentId, resource.Id));
                if (hasChildren != node.hasChildren)
                {
                    node.hasChildren = hasChildren;
                    changed.Add(node);
                }
            }
            foreach (ResourceNode node in changed)
                NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.HasChildren));
            ShowColumns();
            grid.ColumnHeadersHeight = schedulerControl.HeaderHeight;
            grid.Rows.Clear();
            foreach (ResourceRow row in resources.GetRows())
            {
                int index = grid.Rows.Add();
                nodes[row.Resource].depth = row.Level;
                grid.Rows[index].Tag = nodes[row.Resource];
                ShowValues(grid.Rows[index]);
            }
            filling = false;
            if (focused != null) FocusedNode = focused;
        }

        private void ShowColumns()
        {
            List<TreeListColumn> visible = Columns.Where(c => c.Visible).ToList();
            if (grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Tag).SequenceEqual(visible)) return;
            grid.Columns.Clear();
            foreach (TreeListColumn column in visible)
            {
                DataGridViewColumn shown = column.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                shown.Tag = column;
                shown.HeaderText = column.Caption;
                shown.Width = column.Width;
                shown.ReadOnly = !column.OptionsColumn.AllowEdit;
                shown.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(shown);
            }
        }

        private void ShowValues(DataGridViewRow row)
        {
            ResourceNode node = (ResourceNode)row.Tag;
            for (int c = 0; c < grid.Columns.Count; c++)
            {
                string field = ((TreeListColumn)grid.Columns[c].Tag).FieldName;
                object value = field == "Caption" ? node.Resource.Caption : node.Resource.CustomFields[field];
                if (c == 0) value = new string(' ', 3 * node.depth) + (node.HasChildren ? (node.Expanded ? "- " : "+ ") : "") + value;
                row.Cells[c].Value = row.Cells[c] is DataGridViewCheckBoxCell ? value : Convert.ToString(value);
            }
        }

        private void RaiseCellValue(CellValueChangedEventHandler handler, DataGridViewCell cell, object value)
        {
            handler?.Invoke(this, new CellValueChangedEventArgs((TreeListColumn)cell.OwningColumn.Tag, (TreeListNode)cell.OwningRow.Tag, value));
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (editing && grid.CurrentCell != null)
                RaiseCellValue(CellValueChanging, grid.CurrentCell, ((Control)sender).Text);
        }

        private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(grid.CurrentCell is DataGridViewCheckBoxCell) || grid.CurrentCell.ReadOnly) return;
            RaiseCellValue(CellValueChanging, grid.CurrentCell, grid.CurrentCell.EditedFormattedValue);
            grid.EndEdit();
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0) return;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            RaiseCellValue(CellValueChanged, row.Cells[e.ColumnIndex], row.Cells[e.ColumnIndex].Value);
            if (IsHandleCreated)
                BeginInvoke((Action)(() => { filling = true; if (row.DataGridView == grid) ShowValues(row); filling = false; }));
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 0) return;
            TreeListNode node = (TreeListNode)grid.Rows[e.RowIndex].Tag;
            if (node.HasChildren) node.Expanded = !node.Expanded;
        }

        private void Grid_Scroll(object sender, ScrollEventArgs e)
        {
            if (schedulerControl != null && grid.FirstDisplayedScrollingRowIndex >= 0)
            {
                schedulerControl.TopRow = grid.FirstDisplayedScrollingRowIndex;
                schedulerControl.Invalidate();
            }
        }
    }

    /// <summary>A resource's node in the resource list; its expand state is the resource's, shown by the scheduler too.</summary>
    internal class ResourceNode : TreeListNode
    {
        private readonly ResourcesTree tree;
        internal readonly Resource Resource;
        internal bool hasChildren;
        internal int depth;

        internal ResourceNode(ResourcesTree tree, Resource resource) : base(resource.Caption)
        {
            this.tree = tree;
            Resource = resource;
        }

        public override bool Expanded
        {
            get { return !Resource.Collapsed; }
            set
            {
                if (value == Expanded) return;
                Resource.Collapsed = !value;
                tree.OnExpandedChanged(this);
            }
        }

        public override bool HasChildren
        {
            get { return hasChildren; }
        }
    }
}
