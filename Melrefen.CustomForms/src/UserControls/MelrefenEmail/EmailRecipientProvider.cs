using System.Collections.Generic;
using Melrefen.Common;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    /// <summary>
    /// Returns the recipients that the e-mail form can choose from.
    /// </summary>
    public delegate IEnumerable<EmailRecipient> EmailRecipientProvider();
}
