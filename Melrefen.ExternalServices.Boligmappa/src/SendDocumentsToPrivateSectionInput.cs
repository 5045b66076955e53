/*
 * Declares SendDocumentsToPrivateSectionInput, an empty class with no members of any kind.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class SendDocumentsToPrivateSectionInput
    {
    }
}
