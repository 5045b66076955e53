// Stand-in for the DevExpress.XtraScheduler.UI namespace.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraScheduler.UI
{
    public class ResourceCellValueEventArgs : EventArgs
    {
        public ResourceCellValueEventArgs(Resource resource, string fieldName, object value)
        {
            Resource = resource;
            FieldName = fieldName;
            Value = value;
        }

        public Resource Resource { get; private set; }
        public string FieldName { get; private set; }
        public object Value { get; private set; }
    }

    public class ResourceCollapseEventArgs : EventArgs
    {
        public ResourceCollapseEventArgs(Resource resource, bool collapsed)
        {
            Resource = resource;
            Collapsed = collapsed;
        }

        public Resource Resource { get; private set; }
        public bool Collapsed { get; set; }
    }

    /// <summary>
    /// The scheduler's resource rows as a grid, row for row beside the control: the caption (a double click
    /// collapses or expands a resource with children; InitCollapse asks for its first state once it has
    /// children), then one column per custom field, named by the column's
    /// Name. An edited cell is raised as ResourceCellValueChanging and ResourceCellValueChanged, and the row then
    /// shows the resource's fields again.
    /// </summary>
    public class ResourcesTree : DataGridView
    {
        private SchedulerControl schedulerControl;
        private bool filling;
        private readonly HashSet<Resource> known = new HashSet<Resource>();

        public ResourcesTree()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = System.Drawing.Color.White;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            RowTemplate.Height = SchedulerControl.RowHeight;
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", HeaderText = "", ReadOnly = true, Width = 160 });
        }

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

        public Resource FocusedResource
        {
            get { return CurrentRow != null ? CurrentRow.Tag as Resource : null; }
            set
            {
                DataGridViewRow row = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == value);
                if (row != null) CurrentCell = row.Cells[0];
            }
        }

        public event EventHandler<ResourceCellValueEventArgs> ResourceCellValueChanging;
        public event EventHandler<ResourceCellValueEventArgs> ResourceCellValueChanged;
        public event EventHandler<ResourceCollapseEventArgs> InitCollapse;
        public event EventHandler<ResourceCollapseEventArgs> CollapsedChanged;

        private void RefreshTree()
        {
            if (schedulerControl == null || schedulerControl.Storage == null) return;
            ResourceStorage resources = schedulerControl.Storage.Resources;
            foreach (Resource resource in resources.Items.Where(r => !known.Contains(r) && resources.Items.Any(c => c.ParentId != null && Equals(c.ParentId, r.Id))).ToList())
            {
                known.Add(resource);
                ResourceCollapseEventArgs e = new ResourceCollapseEventArgs(resource, false);
                InitCollapse?.Invoke(this, e);
                resource.Collapsed = e.Collapsed;
            }
            known.IntersectWith(resources.Items);
            Resource focused = FocusedResource;
            filling = true;
            ColumnHeadersHeight = schedulerControl.HeaderHeight;
            Rows.Clear();
            foreach (ResourceRow row in resources.GetRows())
            {
                int index = Rows.Add();
                Rows[index].Tag = row.Resource;
                Rows[index].Cells[0].Value = new string(' ', 3 * row.Level) + (row.HasChildren ? (row.Resource.Collapsed ? "+ " : "- ") : "") + row.Resource.Caption;
                ShowFields(Rows[index]);
            }
            filling = false;
            if (focused != null) FocusedResource = focused;
        }

        private void ShowFields(DataGridViewRow row)
        {
            for (int c = 1; c < Columns.Count; c++)
                row.Cells[c].Value = ((Resource)row.Tag).CustomFields[Columns[c].Name];
        }

        protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            base.OnCurrentCellDirtyStateChanged(e);
            if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (filling || e.RowIndex < 0 || e.ColumnIndex < 1) return;
            DataGridViewRow row = Rows[e.RowIndex];
            ResourceCellValueEventArgs args = new ResourceCellValueEventArgs((Resource)row.Tag, Columns[e.ColumnIndex].Name, row.Cells[e.ColumnIndex].Value);
            ResourceCellValueChanging?.Invoke(this, args);
            ResourceCellValueChanged?.Invoke(this, args);
            if (IsHandleCreated)
                BeginInvoke((Action)(() => { filling = true; if (row.Index >= 0) ShowFields(row); filling = false; }));
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex != 0) return;
            Resource resource = (Resource)Rows[e.RowIndex].Tag;
            if (!schedulerControl.Storage.Resources.Items.Any(r => r.ParentId != null && Equals(r.ParentId, resource.Id))) return;
            resource.Collapsed = !resource.Collapsed;
            CollapsedChanged?.Invoke(this, new ResourceCollapseEventArgs(resource, resource.Collapsed));
            schedulerControl.RefreshData();
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            if (schedulerControl != null && FirstDisplayedScrollingRowIndex >= 0)
            {
                schedulerControl.TopRow = FirstDisplayedScrollingRowIndex;
                schedulerControl.Invalidate();
            }
        }
    }
}
