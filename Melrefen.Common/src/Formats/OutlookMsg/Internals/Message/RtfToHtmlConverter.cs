namespace Melrefen.Common.Formats.OutlookMsg.Internals.Message {
    /// <summary>
    /// Turns an RTF body into HTML through RtfPipe.
    /// </summary>
    public class RtfToHtmlConverter {
        public string ConvertRtfToHtml(string rtf) {
            return RtfPipe.Rtf.ToHtml(rtf);
        }
    }
}
