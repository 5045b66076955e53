/*
 * Declares an empty public class; where System.IO is also imported, the name File is ambiguous and
 * needs qualifying.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class File
    {
    }
}
