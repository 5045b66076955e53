/*
 * Declares SendDocumentsToPlantInput as an empty class without fields or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class SendDocumentsToPlantInput
    {
    }
}
