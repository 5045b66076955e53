// Stand-in for the DevExpress.XtraTreeList.Columns namespace.
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Nothing draws these columns here, because the tree shows only each node's text, while
    /// DevExpress draws them as grid columns.
    /// </summary>
    public class TreeListColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns) Add(column);
        }

        public TreeListColumn AddVisible(string fieldName)
        {
            TreeListColumn column = new TreeListColumn { FieldName = fieldName, Visible = true };
            Add(column);
            return column;
        }
    }
}
