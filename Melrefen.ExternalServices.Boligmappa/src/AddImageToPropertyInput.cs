/*
 * Declares an empty public class whose instances carry no data, as it declares no members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class AddImageToPropertyInput
    {
    }
}
