// Stand-in for the DevExpress.XtraTreeList.Columns namespace.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
    }
}
