/*
 * A color edit painter that adds nothing to the DevExpress ColorEditPainter it extends.
 */
using DevExpress.XtraEditors.Drawing;

namespace Melrefen.Common.CustomColorControl
{
    public class CustomColorEditPainter : ColorEditPainter
    {
        public CustomColorEditPainter()
        {
        }
    }
}
