/*
 * Holds two file names, one for an attachment and one for a file.
 */
namespace Melrefen.CustomForms
{
    class FtpFile
    {
        public string AttachmentFileName { get; set; }
        public string FileName { get; set; }
    }
}
