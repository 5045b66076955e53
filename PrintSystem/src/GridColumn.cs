/*
 * Describes one column of a grid report: its type, caption and width, plus a format string and
 * alignment that the constructor derives from the type. The font and colour fields are public and
 * are left for callers to fill in.
 */
using System;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace PrintSystem
{
    /// <summary>
    /// One column of a GridRapport. Numbers format with the given decimals ("N2"), percents as
    /// "P2"; numbers and percents are right-aligned.
    /// </summary>
    public class GridColumn
    {
        /// <summary>
        /// Empty for String and Date columns, so their values get no format string.
        /// </summary>
        public string strFormat;
        public Font columnFont;
        public Color columnForeColor;
        public Color columnBackColor;

        public GridColumn(GridColumnType columnType, string caption, float width, int decimals)
        {
            ColumnType = columnType;
            Caption = caption;
            Width = width;
            if (columnType == GridColumnType.Numeric)
                strFormat = String.Format("N{0}", decimals);
            else if (columnType == GridColumnType.Percent)
                strFormat = String.Format("P{0}", decimals);
            else
                strFormat = String.Empty;
            // Only Numeric and Percent columns go right; String and Date columns go left.
            // AlignMent is writable, so a caller can still change it later.
            AlignMent = columnType == GridColumnType.Numeric || columnType == GridColumnType.Percent ? TextAlignment.MiddleRight : TextAlignment.MiddleLeft;
        }

        public GridColumnType ColumnType { get; set; }
        public string Caption { get; set; }
        public float Width { get; set; }
        public TextAlignment AlignMent { get; set; }
    }
}
