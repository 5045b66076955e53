/*
 * Describes one column of a browse data source: its id, type, caption, width and formatting. It
 * also maps a FieldType to a default composite format string.
 */
using System;
using DevExpress.XtraPrinting;

namespace Melrefen.Common.DataSource
{
    public class BrowseDataSourceColumn
    {
        /// <summary>
        /// ConvertToDataTable also uses this value, as its decimal string, for the DataTable column
        /// name.
        /// </summary>
        public int ColumnId { get; set; }
        public Type DataType { get; set; }
        public string Caption { get; set; }
        public float Width { get; set; }
        public string PictureMask { get; set; }
        public int DecimalCount { get; set; }
        public bool ShowTotal { get; set; }
        public FieldType FieldType { get; set; }
        public TextAlignment Alignment { get; set; }
        public bool WordWrap { get; set; } = true;
        public BarCodeType BarCode { get; set; }

        public bool Hidden { get; set; }

        public ICustomSummary CustomSummary { get; set; }
    }

    public static class FieldTypeExtensions
    {
        public static string GetDefaultFormatString(this FieldType fieldType, int decimalCount = 2)
        {
            string formatString = String.Empty;
            var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            culture.NumberFormat.CurrencySymbol = "";
            switch (fieldType)
            {
                case FieldType.Standard:
                case FieldType.Text:
                    formatString = "{0}";
                    break;
                case FieldType.Currency:
                    // Currency and Amount both use N with decimalCount places. For example,
                    // decimalCount 2 gives {0:N2}, so 1234.5 shows as 1,234.50 in an English
                    // culture.
                    formatString = "{0:N" + decimalCount + "}";
                    break;
                case FieldType.Amount:
                    formatString = "{0:N" + decimalCount + "}";
                    break;
                case FieldType.Percentage:
                    // This uses N rather than P, so the value is not multiplied by 100. With two
                    // decimals, 12.5 shows as 12.50%.
                    formatString = "{0:N" + decimalCount + "}%";
                    break;
                case FieldType.Date:
                    // This is a fixed day.month.two-digit-year pattern whatever the culture. Time
                    // uses the culture's short time pattern.
                    formatString = "{0:dd.MM.yy}";
                    break;
                case FieldType.Time:
                    formatString = "{0:t}";
                    break;
            }

            // Any FieldType not listed in the switch returns an empty string.
            return formatString;
        }
    }


}
