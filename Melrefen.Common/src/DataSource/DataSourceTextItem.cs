/*
 * Holds a piece of report text with its appearance and an RTF form, set through the constructor
 * and left writable through public setters.
 */
namespace Melrefen.Common.DataSource {
    public class DataSourceTextItem : IDataSourceTextItem {

        public DataSourceTextItem(string text, ReportAppearance textAppearance, string rtf) {
            Text = text;
            TextAppearance = textAppearance;
            Rtf = rtf;
        }

        public string Text { get; set; }
        public ReportAppearance TextAppearance { get; set; }
        public string Rtf { get; set; }
    }
}
