/*
 * Declares GetDocumentsByMatrikkelInput, a class with no members of any kind.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetDocumentsByMatrikkelInput
    {
    }
}
