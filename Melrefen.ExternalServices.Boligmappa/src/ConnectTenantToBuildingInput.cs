/*
 * Declares an empty public class; with no members, its instances hold no values.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class ConnectTenantToBuildingInput
    {
    }
}
