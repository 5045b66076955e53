/*
 * Declares UserAuthentication, an empty class without fields, properties or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class UserAuthentication
    {
    }
}
