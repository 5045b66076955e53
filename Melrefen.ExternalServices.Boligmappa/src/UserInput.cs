/*
 * Declares UserInput as an empty class that has no members.
 */
namespace Melrefen.ExternalServices.BoligmappaApi
{
    public class UserInput
    {
    }
}
