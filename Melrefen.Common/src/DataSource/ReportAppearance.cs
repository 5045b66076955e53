/*
 * Holds the font, text and background colors, and border setting used to draw a report element.
 * The shorter constructors chain to the full one and fill in black text, a white background and no
 * borders. For example, passing only a font gives black on white without borders.
 */
using System.Drawing;

namespace Melrefen.Common.DataSource
{
    public class ReportAppearance
    {
        public ReportBorder Borders { get; set; }
        public Font Font { get; set; }
        public Color ForegroundColor { get; set; }
        public Color BackgroundColor { get; set; }

        public ReportAppearance(Font font, Color foregroundColor, Color backgroundColor, ReportBorder borders)
        {
            Borders = borders;
            Font = font;
            ForegroundColor = foregroundColor;
            BackgroundColor = backgroundColor;
        }
        public ReportAppearance(Font font)
            : this(font, Color.Black)
        { }

        public ReportAppearance(Font font, Color foregroundColor)
            : this(font, foregroundColor, Color.White)
        { }

        public ReportAppearance(Font font, Color foregroundColor, Color backgroundColor)
            :this(font, foregroundColor, backgroundColor, ReportBorder.None)
        { }

        /// <summary>
        /// Copies the four values. Font is a reference type, so the Font object is shared with the
        /// source rather than duplicated.
        /// </summary>
        public ReportAppearance(ReportAppearance appearance)
            :this(appearance.Font, appearance.ForegroundColor, appearance.BackgroundColor, appearance.Borders)
        { }
    }
}
