using System.IO.Compression;

namespace Melrefen.Common.FileTools
{
    public static class Compression
    {
        /// <summary>
        /// Zips the files of the folder, and its subfolders, into a new zip file.
        /// </summary>
        public static void CreateZipFile(string zipFileName, string folder)
        {
            ZipFile.CreateFromDirectory(folder, zipFileName);
        }
    }
}
