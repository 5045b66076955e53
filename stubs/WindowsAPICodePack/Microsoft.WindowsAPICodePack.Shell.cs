// Stand-in for Microsoft.WindowsAPICodePack.Shell, the Windows shell's file thumbnails.
using System.Drawing;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// FromFilePath throws FileNotFoundException unless the path is an existing file or folder;
    /// each SmallBitmap read draws a new bitmap.
    /// </summary>
    public class ShellFile
    {
        private ShellFile(string path)
        {
            Path = path;
            Thumbnail = new ShellThumbnail(path);
        }

        public string Path { get; private set; }
        public ShellThumbnail Thumbnail { get; private set; }

        public static ShellFile FromFilePath(string path)
        {
            if (!File.Exists(path) && !Directory.Exists(path))
                throw new FileNotFoundException("Finner ikke " + path, path);
            return new ShellFile(path);
        }
    }

    /// <summary>No shell icons here: a 16x16 page with the file's extension on it.</summary>
    public class ShellThumbnail
    {
        private readonly string path;

        internal ShellThumbnail(string path)
        {
            this.path = path;
        }

        public Bitmap SmallBitmap
        {
            get
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Font font = new Font(FontFamily.GenericSansSerif, 5f))
                {
                    g.FillRectangle(Brushes.White, 2, 0, 12, 15);
                    g.DrawRectangle(Pens.Gray, 2, 0, 11, 15);
                    g.DrawString(System.IO.Path.GetExtension(path).TrimStart('.'), font, Brushes.Black, 1, 5);
                }
                return bitmap;
            }
        }
    }
}
