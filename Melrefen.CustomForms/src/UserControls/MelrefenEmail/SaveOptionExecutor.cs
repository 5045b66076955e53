using Melrefen.Common.Email;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    /// <summary>
    /// Performs a save action on the given e-mail.
    /// </summary>
    public delegate void SaveOptionExecutor(IEmailMessage email);

}
