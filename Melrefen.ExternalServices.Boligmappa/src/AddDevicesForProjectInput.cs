/*
 * Declares an empty public class with no fields, properties or methods, so its instances carry no
 * data.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class AddDevicesForProjectInput
    {
    }
}
