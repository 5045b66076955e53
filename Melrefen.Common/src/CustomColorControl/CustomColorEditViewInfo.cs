/*
 * Passes the repository item through to ColorEditViewInfo and adds no behaviour of its own.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace Melrefen.Common.CustomColorControl
{
    public class CustomColorEditViewInfo : ColorEditViewInfo
    {
        public CustomColorEditViewInfo(RepositoryItem item)
            :base(item)
        { }
    }
}
