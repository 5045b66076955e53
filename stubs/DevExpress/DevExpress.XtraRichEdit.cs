// Stand-in for the DevExpress.XtraRichEdit namespace.
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    /// <summary>A rich text box. HtmlText shows the HTML's text; read back it is the same HTML while that text
    /// is unchanged, else the edited text as HTML.</summary>
    public class RichEditControl : RichTextBox
    {
        private string html;
        private string htmlShownAs;

        public string HtmlText
        {
            get
            {
                if (html != null && Text == htmlShownAs) return html;
                return "<html><body>" + WebUtility.HtmlEncode(Text).Replace("\n", "<br>") + "</body></html>";
            }
            set
            {
                html = value;
                string text = Regex.Replace(value ?? "", @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>|</tr>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\s*\n\s*", "\n");
                Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
                htmlShownAs = Text;
            }
        }
    }

    public enum DocumentFormat
    {
        Rtf
    }

    /// <summary>Holds one document read from RTF; see API.Native.Document.</summary>
    public class RichEditDocumentServer
    {
        public API.Native.Document Document { get; } = new API.Native.Document();

        public string RtfText
        {
            set { Document.SetRtf(value); }
        }

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            using (var reader = new StreamReader(stream, System.Text.Encoding.Default, true, 1024, true))
                Document.SetRtf(reader.ReadToEnd());
        }
    }
}
