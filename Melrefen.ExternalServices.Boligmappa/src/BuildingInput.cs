/*
 * Declares an empty public class with no members; its instances carry no data.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class BuildingInput
    {
    }
}
