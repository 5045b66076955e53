namespace Melrefen.Common.FileTools
{
    /// <summary>
    /// Makes Melrefen.Common.UserTemp reachable under the FileTools namespace.
    /// </summary>
    public class UserTemp : Melrefen.Common.UserTemp
    {
    }
}
