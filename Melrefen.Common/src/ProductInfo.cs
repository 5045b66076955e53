using System.Collections;
using System.Collections.Generic;

namespace Melrefen.Common
{
    /// <summary>
    /// Pictures, videos and document links of a product.
    /// </summary>
    public class ProductInfo
    {
        public List<ProductInfoDocumentLink> Images { get; set; } = new List<ProductInfoDocumentLink>();
        public List<ProductInfoDocumentLink> Videos { get; set; } = new List<ProductInfoDocumentLink>();
        public ArrayList Links { get; set; } = new ArrayList();
    }
}
