/*
 * Declares an empty public class; it has no members, so its instances hold no values.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class Address
    {
    }
}
