using System.Drawing;

namespace Melrefen.Common.Formats.OutlookMsg.Internals.Message {
    /// <summary>
    /// The icon drawn in the body for an attached file: a blank placeholder.
    /// </summary>
    public static class RtfFileIcon {
        public static Image GetFileIcon(string path) {
            return new Bitmap(32, 32);
        }
    }
}
