// Stand-in for the DevExpress.XtraVerticalGrid namespace.
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsView
    {
        public bool ShowRows { get; set; } = true;
        public bool ShowRootCategories { get; set; } = true;
    }

    /// <summary>A grid over the bound list (one row per record here, not one column).</summary>
    public class VGridControl : DataGridView
    {
        public VGridControl()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
        }

        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
    }
}
