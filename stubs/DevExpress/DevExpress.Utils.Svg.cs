// Stand-in for the DevExpress.Utils.Svg namespace.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils.Svg
{
    /// <summary>The SVG document's bytes and the size it gives (width/height, else viewBox, else 32).</summary>
    public class SvgImage
    {
        private SvgImage(byte[] data)
        {
            Data = data;
            Width = Height = 32;
            XElement root = XDocument.Load(new MemoryStream(data)).Root;
            string[] viewBox = ((string)root.Attribute("viewBox") ?? "").Split(' ', ',').Where(s => s != "").ToArray();
            if (viewBox.Length == 4)
            {
                Width = (int)double.Parse(viewBox[2], System.Globalization.CultureInfo.InvariantCulture);
                Height = (int)double.Parse(viewBox[3], System.Globalization.CultureInfo.InvariantCulture);
            }
            int size;
            if (int.TryParse((string)root.Attribute("width"), out size)) Width = size;
            if (int.TryParse((string)root.Attribute("height"), out size)) Height = size;
        }

        public byte[] Data { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public static SvgImage FromStream(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            return new SvgImage(copy.ToArray());
        }
    }
}
