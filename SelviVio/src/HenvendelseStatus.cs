/*
 * A two-value status, Aktiv or Avsluttet; Aktiv is 0 and so the default.
 */
namespace SelviVio
{
    public enum HenvendelseStatus
    {
        Aktiv,
        Avsluttet
    }
}
