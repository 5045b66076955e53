/*
 * Draws a list of text lines as the ruler of a DevExpress range control, one monospaced character
 * per numeric step, so a range over character columns can be picked. Setting Content fixes the
 * numeric range from 1 to the longest line's length and sets the control's visible scale factor
 * from how many character widths fit in its client area. DrawRulerCore then draws each line as a
 * row, placing character i at value i + 1, before handing over to the base ruler drawing.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls.TextRangeControl
{
    public class TextRangeControlClient : NumericRangeControlClient
    {
        Font m_RenderFont = new Font(FontFamily.GenericMonospace, 10);
        public List<string> Content
        {
            set
            {
                _Content = value;

                Minimum = 1;
                Maximum = _Content.Select((line) => line.Length).Max();
                if (RangeControl == null)
                    return;
                Size textSize = TextRenderer.MeasureText("E", m_RenderFont);
                // Measuring "E" in the monospaced font gives the width of every character, so this
                // is how many columns fit on screen.
                int visibleChars = RangeControl.ClientSize.Width / textSize.Width;

                RangeControl.VisibleRangeScaleFactor = 1.0;
                if (visibleChars > 0 && visibleChars < (int)Maximum)
                    RangeControl.VisibleRangeScaleFactor = (int)Maximum / visibleChars;
            }
        }
        List<string> _Content = new List<string>();
        protected override bool DrawRulerCore(RangeControlPaintEventArgs e)
        {
            int row = 0;
            int y = e.ContentBounds.Y;
            // Rows stop once the next one would reach past ContentBounds.Height, so the last
            // partial row is not drawn.
            while (row < _Content.Count && y + m_RenderFont.Height <= e.ContentBounds.Height)
            {
                for (int i = 0; i < _Content[row].Length; i++)
                {
                    // Character index i is mapped to value i + 1 because Minimum is 1, so the
                    // first character sits at the range start.
                    int x = e.CalcX(GetNormalizedValueCore(i + 1));
                    e.Graphics.DrawString(_Content[row][i].ToString(), m_RenderFont, Brushes.Black, x, y);
                }
                y += m_RenderFont.Height;
                row++;
            }
            return base.DrawRulerCore(e);
        }
    }
}
