/*
 * Declares GetCompaniesWithJobDetailsInput, an empty class with no fields, properties or methods.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class GetCompaniesWithJobDetailsInput
    {
    }
}
