/*
 * Declares an empty public class; its instances carry no data, since it has no members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class CreateStakeholderInput
    {
    }
}
