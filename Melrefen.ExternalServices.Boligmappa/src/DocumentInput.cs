/*
 * Declares an empty public class; it has no fields, properties or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class DocumentInput
    {
    }
}
