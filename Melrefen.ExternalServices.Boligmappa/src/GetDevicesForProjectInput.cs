/*
 * Declares GetDevicesForProjectInput as an empty class without any fields or other members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetDevicesForProjectInput
    {
    }
}
