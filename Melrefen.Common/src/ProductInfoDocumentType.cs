namespace Melrefen.Common
{
    /// <summary>
    /// The name is shown as the heading of each group of links.
    /// </summary>
    public enum ProductInfoDocumentType
    {
        Produktblad,
        Monteringsanvisning,
        FDV,
        Sertifikat,
        Annet
    }
}
