/*
 * Declares GetDocumentsByStakeholderInput, an empty class that has no members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetDocumentsByStakeholderInput
    {
    }
}
