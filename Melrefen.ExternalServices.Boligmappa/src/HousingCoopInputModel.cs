/*
 * Declares HousingCoopInputModel, an empty class with no fields or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class HousingCoopInputModel
    {
    }
}
