/*
 * Declares Matrikkel, an empty class that holds no members at all.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class Matrikkel
    {
    }
}
