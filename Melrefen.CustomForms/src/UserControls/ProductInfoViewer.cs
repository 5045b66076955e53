/*
 * Shows a product's images and videos in the embedded file viewer and lists its document links,
 * grouped by document type, in the scrollable panel below. Assigning ProductInfo calls
 * RefreshViewer, which clears the file viewer, adds images then videos, and rebuilds the link
 * list. Link rows are stacked using the shared running offset _verticalLinkPos, which AddLinkGroup
 * and AddLink advance. Positions are multiplied by a font- and DPI-based factor computed once in
 * the constructor.
 */
using Melrefen.Common;
using DevExpress.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls
{
    public partial class ProductInfoViewer : UserControl
    {

        /// <summary>
        /// Next row's y offset in unscaled units; each header or link adds 22, and RefreshViewer
        /// resets it to 0.
        /// </summary>
        int _verticalLinkPos;
        /// <summary>
        /// Computed only once, so later font or DPI changes do not affect rows added afterwards.
        /// </summary>
        float _scalefactor;


        ProductInfo _productInfo = new ProductInfo();

        public ProductInfo ProductInfo
        {
            set
            {
                _productInfo = value;
                // The property is write-only, and every assignment rebuilds the whole display.
                RefreshViewer();
            }
        }

        public ProductInfoViewer()
        {
            InitializeComponent();
            FileViewer.SetStandardZoom(100);

            _scalefactor = GetScaleFactor();
        }

        private void RefreshViewer()
        {
            // Reset first so the rebuilt link list starts again at the top of the panel.
            _verticalLinkPos = 0;
            FileViewer.Reset();
            if (_productInfo != null)
            {
                foreach (ProductInfoDocumentLink image in _productInfo.Images)
                {
                    FileViewer.AddFile(new FileInfo
                    {
                        AdapterType = ViewerAdapterType.Image,
                        Path = image.Url
                    });
                }
                // Videos are added after all images, so they come after them in the viewer.
                foreach (ProductInfoDocumentLink video in _productInfo.Videos)
                {
                    FileViewer.AddFile(new FileInfo
                    {
                        AdapterType = ViewerAdapterType.Video,
                        Path = video.Url
                    });
                }
                RefreshDocumentLinks();
            }
        }

        private void AddLink(string url, string description)
        {
            string text = string.Format("<href={0}>{1}</href>", url, description);
            var label = new DevExpress.XtraEditors.HyperlinkLabelControl()
            {
                Text = text
            };
            label.HyperlinkClick += label_HyperlinkClick;
            LinkContainer.Controls.Add(label);

            int posx = (int)(20 * _scalefactor);
            // Example: with a factor of 1.25, the third row (offset 44) is placed at y 55.
            int posy = (int)(_verticalLinkPos * _scalefactor);
            label.Location = new Point(posx, posy);
            _verticalLinkPos += 22;
        }

        void label_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            ((DevExpress.XtraEditors.HyperlinkLabelControl)sender).LinkVisited = true;
            // The href target built in AddLink arrives as e.Link and is opened through
            // Process.Start.
            System.Diagnostics.Process.Start(e.Link);
        }

        private void AddLinkGroup(ProductInfoDocumentType productInfoDocumentType)
        {
            string text = string.Format("<b>{0}</b>", productInfoDocumentType.ToString());
            var label = new DevExpress.XtraEditors.LabelControl()
            {
                Text = text,
                AllowHtmlString = true
            };

            LinkContainer.Controls.Add(label);

            int posx = (int)(10 * _scalefactor);
            int posy = (int)(_verticalLinkPos * _scalefactor);
            label.Location = new Point(posx, posy);
            _verticalLinkPos += 22;
        }

        private void RefreshDocumentLinks()
        {
            // GroupBy keeps groups in the order each type first appears, and keeps links in their
            // original order within each group.
            var productInfoDocumentLinksGrouped = (from link in _productInfo.Links.Cast<ProductInfoDocumentLink>()
                                                  group new Tuple<string, string>(link.Url, link.Description) by link.DocumentType into g
                                                  select new
                                                  {
                                                      DocumentType = g.Key,
                                                      Links = g.ToList(),
                                                  });

            // Emptied first because AddLinkGroup and AddLink only append controls.
            LinkContainer.Controls.Clear();
            foreach (var link in productInfoDocumentLinksGrouped)
            {
                AddLinkGroup(link.DocumentType);
                foreach (var documentLink in link.Links)
                {
                    AddLink(documentLink.Item1, documentLink.Item2);
                }
            }
        }


        #region Translate 100%

        float GetScaleFactor()
        {
            // Example: a 9-point font on a 120 DPI screen gives 1 × 1.25 = 1.25.
            var pixelFactor = Font.Size / 9f;
            var dpiFactor = CreateGraphics().DpiX / 96f;

            return pixelFactor * dpiFactor;
        }

        #endregion
    }
}
