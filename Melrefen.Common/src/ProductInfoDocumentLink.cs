/*
 * One product link: its URL, a description, and the document group it is listed under.
 */
namespace Melrefen.Common
{
    public class ProductInfoDocumentLink
    {
        public string Url { get; set; }
        public string Description { get; set; }
        public ProductInfoDocumentType DocumentType { get; set; }
    }
}
