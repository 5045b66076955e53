/*
 * Serves as the IUriProvider used when DevExpress office content is exported to HTML for email. It
 * drops style sheets and turns images into "cid:" references. The image files are added to the
 * caller's EmbeddedImage list so they can be sent with the message. Images that have no URI are
 * first written to a temporary PNG file.
 */
using Melrefen.Common.Email;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    internal class CustomUriProvider : IUriProvider
    {
        /// <summary>
        /// Starts at 1 and rises by one per embedded image, so content ids differ even when file
        /// names repeat.
        /// </summary>
        private int m_CidCounter = 1;

        /// <summary>
        /// The list belongs to the caller and is only added to here.
        /// </summary>
        private List<EmbeddedImage> m_Images;


        public CustomUriProvider(List<EmbeddedImage> images)
        {
            m_Images = images;
        }

        public string CreateCssUri(string rootUri, string styleText, string relativeUri)
        {
            // An empty URI means no stylesheet link is written.
            return string.Empty;
        }

        public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri)
        {
            string uri = image.Uri;
            if (string.IsNullOrEmpty(uri))
            {
                if (image.CanGetImageBytes(OfficeImageFormat.Png))
                {
                    string tempFileName = System.IO.Path.GetTempFileName();
                    // GetTempFileName creates an empty file; it is renamed with a ".png" suffix
                    // and then opened to be written.
                    System.IO.File.Move(tempFileName, tempFileName + ".png");
                    tempFileName += ".png";

                    using (FileStream imageFile = new FileStream(tempFileName, FileMode.Open))
                    {
                        byte[] imageBytes = image.GetImageBytes(OfficeImageFormat.Png);
                        imageFile.Write(imageBytes, 0, imageBytes.Length);
                        uri = tempFileName;
                    }
                }
            }
            // Only an existing local file becomes a cid reference; any other URI is returned
            // unchanged.
            if (File.Exists(uri))
            {
                EmbeddedImage img = new EmbeddedImage()
                    {
                        Path = uri,
                        ContentId = string.Format("{0}@{1}", Path.GetFileName(uri), m_CidCounter++)
                    };
                m_Images.Add(img);
                uri = string.Format("cid:{0}", img.ContentId);
            }
            return uri;
        }
    }
}
