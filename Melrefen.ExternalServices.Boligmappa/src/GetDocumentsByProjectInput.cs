/*
 * Declares GetDocumentsByProjectInput as an empty class, holding no fields or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetDocumentsByProjectInput
    {
    }
}
