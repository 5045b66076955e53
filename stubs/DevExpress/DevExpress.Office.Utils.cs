// Stand-in for the DevExpress.Office.Utils namespace.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DevExpress.Office.Utils
{
    /// <summary>
    /// Only four formats exist here; the DevExpress enum also has others, such as Emf, Wmf and
    /// Tiff.
    /// </summary>
    public enum OfficeImageFormat
    {
        Png,
        Jpeg,
        Bmp,
        Gif
    }

    /// <summary>An image in a document, with the file it came from (Uri) if any.</summary>
    public class OfficeImage
    {
        public OfficeImage(Image image, string uri)
        {
            Image = image;
            Uri = uri;
        }

        public Image Image { get; private set; }
        public string Uri { get; set; }

        public bool CanGetImageBytes(OfficeImageFormat format)
        {
            return Image != null;
        }

        public byte[] GetImageBytes(OfficeImageFormat format)
        {
            ImageFormat imageFormat = format == OfficeImageFormat.Jpeg ? ImageFormat.Jpeg : format == OfficeImageFormat.Bmp ? ImageFormat.Bmp : format == OfficeImageFormat.Gif ? ImageFormat.Gif : ImageFormat.Png;
            using (MemoryStream stream = new MemoryStream())
            {
                Image.Save(stream, imageFormat);
                return stream.ToArray();
            }
        }
    }
}
