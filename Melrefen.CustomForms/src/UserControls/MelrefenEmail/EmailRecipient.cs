/*
 * Holds an email address and its display name as two settable properties.
 */
namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    public class EmailRecipient
    {
        public string Email { get; set; }
        public string DisplayName { get; set; }
    }
}
