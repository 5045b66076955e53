using System.Collections.Generic;
using Melrefen.Common;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    /// <summary>
    /// Returns the file paths of the attachments to add to the e-mail.
    /// </summary>
    public delegate List<string> GetAttachmentFilePaths();
}
