namespace Melrefen.Common.ErrorHandling.Logging
{
    /// <summary>
    /// Logger always sets Name to a fixed product name and takes Version from the data.
    /// </summary>
    public class ProductBuild
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
