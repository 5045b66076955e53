/*
 * Declares an empty public class that has no fields, properties or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class CreatePropertyPlantInput
    {
    }
}
