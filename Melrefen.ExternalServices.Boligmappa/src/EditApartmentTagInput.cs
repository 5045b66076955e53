/*
 * Declares an empty public class whose instances carry no data, as it has no members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class EditApartmentTagInput
    {
    }
}
