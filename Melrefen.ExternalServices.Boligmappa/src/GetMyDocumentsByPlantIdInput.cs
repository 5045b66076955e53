/*
 * Declares GetMyDocumentsByPlantIdInput as an empty class without any members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetMyDocumentsByPlantIdInput
    {
    }
}
