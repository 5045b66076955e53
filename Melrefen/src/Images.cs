using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Melrefen.Properties;
using DevExpress.Utils.Svg;
using DevExpress.Utils;

namespace Melrefen
{
    /// <summary>
    /// Static klasse som inneholder kun metoder for håndtering og henting av grafikkbilder.
    /// </summary>
    public static class Images
    {
        #region Konstanter
        /// <summary>
        /// Siste grafikkfil for ImageList.
        /// </summary>
        private const int IMG_LAST = 186;
        #endregion

        #region Funksjoner: GetImage(), GetSvgImage()
        /// <summary>
        /// Funksjonen som henter bilde (ikon)
        /// </summary>
        /// <param name="filename">Bildefilnavn det skal hentes.</param>
        /// <returns>Image med ikonet.</returns>
        public static Image GetImage(string filename)
        {
            object obj;
            obj = Melrefen.Properties.Resources.ResourceManager.GetObject(filename);
            if (obj != null)
            {
                // A resource of another type, such as SVG bytes, gives null, the same as a missing
                // name.
                if (obj is Image) { return obj as Image; }
            }

            return null;
        }

        /// <summary>
        /// Funksjonen som henter moderne bilde (ikon)
        /// </summary>
        /// <param name="filename">Bildefilnavn det skal hentes (.svg).</param>
        /// <returns>SvgImage med ikonet.</returns>
        public static SvgImage GetSvgImage(string filename)
        {
            object obj;
            MemoryStream str;
            SvgImage svg;
            obj = Melrefen.Properties.Resources.ResourceManager.GetObject(filename);
            if (obj != null)
            {
                // Any object that is not a byte array, an Image included, gives null, the same as
                // a missing name.
                if (obj is byte[]) {
                    str = new MemoryStream(obj as byte[]);
                    if(str != null)
                    {
                        svg = SvgImage.FromStream(str);
                        // The stream is closed right after FromStream, so the returned SvgImage
                        // does not depend on it.
                        str.Close();
                        return svg;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Funksjoner: GetSmallImageList(), GetLargeImageList(), GetModernImageList()
        /// <summary>
        /// Funksjonen som henter resources små til et ImageList (16x16) over alle bilder og returnerer imagelist.
        /// </summary>
        /// <returns>ImageList med liste over alle små bilder.(16x16)</returns>
        public static ImageList GetSmallImageList()
        {
            ImageList imgLstImageList;
            imgLstImageList = new ImageList();
            // The size and colour depth are set before any image is added, so each added image is
            // held at 16x16 in 32-bit colour.
            imgLstImageList.ImageSize = new Size(16, 16);
            imgLstImageList.ColorDepth = ColorDepth.Depth32Bit;
            Image image;
            string strImageName;
            strImageName = string.Empty;
            // The bound is inclusive, so indices 0 to 186 give 187 lookups of "liten0" to
            // "liten186". A missing one is skipped, so every later image sits one index lower than
            // its number.
            for(int i = 0; i <= IMG_LAST; i++)
            {
                strImageName = "liten" + i;
                image = GetImage(strImageName);
                if(image != null)
                {
                    imgLstImageList.Images.Add(image);
                } else {
                    // This shows one blocking dialog per missing image and then carries on, so
                    // several gaps mean several dialogs in a row.
                    MessageBox.Show("Finner ikke grafikkfilen " + strImageName + ".png", "Feil ved lesing av grafikkfiler", MessageBoxButtons.OK);
                }
            }
            return imgLstImageList;
        }

        /// <summary>
        /// Funksjonen som henter resources store til et ImageList (32x32) over alle bilder og returnerer imagelist.
        /// </summary>
        /// <returns>ImageList med liste over alle store bilder.(32x32)</returns>
        public static ImageList GetLargeImageList()
        {
            ImageList imgLstImageList;
            imgLstImageList = new ImageList();
            imgLstImageList.ImageSize = new Size(32, 32);
            imgLstImageList.ColorDepth = ColorDepth.Depth32Bit;
            Image image;
            string strImageName;
            strImageName = string.Empty;
            for (int i = 0; i <= IMG_LAST; i++)
            {
                // The same 0 to 186 range as the small list, with "stor" names. An index matches
                // the small list only while both lists are complete.
                strImageName = "stor" + i;
                image = GetImage(strImageName);
                if (image != null)
                {
                    imgLstImageList.Images.Add(image);
                } else {
                    MessageBox.Show("Finner ikke grafikkfilen " + strImageName + ".png", "Feil ved lesing av grafikkfiler", MessageBoxButtons.OK);
                }
            }
            return imgLstImageList;
        }

        /// <summary>
        /// Funksjonen som henter resources til et SvgImageCollection over alle bilder og returnerer samlingen.
        /// </summary>
        /// <returns>SvgImageCollection med liste over alle moderne bilder.</returns>
        public static SvgImageCollection GetModernImageList()
        {
            SvgImageCollection svgImgLst = new SvgImageCollection();
            SvgImage svgImage;
            string strImageName;
            strImageName = string.Empty;
            for (int i = 0; i <= IMG_LAST; i++)
            {
                // SVG resources are stored as byte arrays, so this goes through GetSvgImage rather
                // than GetImage.
                strImageName = "modern_icon" + i;
                svgImage = GetSvgImage(strImageName);
                if (svgImage != null)
                {
                    svgImgLst.Add(svgImage);
                }
                else {
                    MessageBox.Show("Finner ikke grafikkfilen " + strImageName + ".svg", "Feil ved lesing av grafikkfiler", MessageBoxButtons.OK);
                }
            }
            return svgImgLst;
        }
        #endregion
    }
}
