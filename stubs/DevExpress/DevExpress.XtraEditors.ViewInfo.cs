// Stand-in for the DevExpress.XtraEditors.ViewInfo namespace.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ColorEditViewInfo
    {
        public ColorEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; private set; }
    }
}
