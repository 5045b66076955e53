using System;
using System.Web;

namespace Melrefen.Common.StringTools
{
    /// <summary>
    /// Converts plain text to an HTML fragment that keeps its line breaks and runs of spaces.
    /// </summary>
    public class HtmlHelper
    {
        public static string TextToHtml(string text)
        {
            // Encoding comes first, so the tags added below are not escaped.
            text = HttpUtility.HtmlEncode(text);
            // "\r\n" is folded before the bare "\n", so each Windows line break yields one <br>,
            // not two.
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            text = text.Replace("\r", "<br>\r\n");
            // One pair of spaces becomes " &nbsp;". Four spaces give " &nbsp; &nbsp;", so the
            // browser does not collapse them.
            text = text.Replace("  ", " &nbsp;");
            return text;
        }
    }
}
