/*
 * Declares an empty public class; it declares no fields, properties or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class EditUserInput
    {
    }
}
