using System.Linq;
using DevExpress.XtraReports.UI;

namespace PrintSystem
{
    /// <summary>
    /// Panel of top text fields. lastLabel is the field or header placed last; the next field with
    /// a relative position is placed from it.
    /// </summary>
    public class TopTextPanel : XRPanel
    {
        public XRControl lastLabel;

        /// <summary>
        /// Gives every captioned field the widest caption width, so the values line up, and sizes
        /// the panel to the far edges of its controls.
        /// </summary>
        public void AdjustSizeAndPositions()
        {
            float captionWidth = this.AllControls<TopTextField2>().Select(f => f.CaptionWidth).DefaultIfEmpty(0).Max();
            foreach (var field in this.AllControls<TopTextField2>())
                if (!string.IsNullOrEmpty(field.Caption))
                    field.CaptionWidth = captionWidth;
            HeightF = this.AllControls<XRControl>().Select(c => c.BottomF).DefaultIfEmpty(0).Max();
            WidthF = this.AllControls<XRControl>().Select(c => c.RightF).DefaultIfEmpty(0).Max();
        }
    }
}
