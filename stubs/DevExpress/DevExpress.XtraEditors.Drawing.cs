// Stand-in for the DevExpress.XtraEditors.Drawing namespace.
namespace DevExpress.XtraEditors.Drawing
{
    public class ColorEditPainter
    {
    }
}
