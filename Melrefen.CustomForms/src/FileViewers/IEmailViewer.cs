using Melrefen.Common.Formats.OutlookMsg;
using Melrefen.CustomForms.UserControls.MelrefenEmail;
using Melrefen.Common.Email;

namespace Melrefen.CustomForms.FileViewers {
    /// <summary>
    /// A viewer for e-mail that also exposes the message being shown.
    /// </summary>
    public interface IEmailViewer : IViewer {
        MsgViewer Message { get; set; }
    }
}
