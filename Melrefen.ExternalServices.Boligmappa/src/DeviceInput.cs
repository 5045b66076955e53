/*
 * Declares an empty public class with no members, so its instances hold no values.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class DeviceInput
    {
    }
}
