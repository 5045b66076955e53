/*
 * Holds one file to attach to a print job: its file info, a flag for deleting it, and an optional
 * heading that the image grid draws above the picture.
 */
using System.IO;

namespace PrintSystem.PrintProcess
{
    public class Attachment
    {
        private FileInfo _file;

        public FileInfo FileInformation
        {
            get { return _file; }
            set { _file = value; }
        }

        private bool _deleteFile;

        public bool DeleteFile
        {
            get { return _deleteFile; }
            set { _deleteFile = value; }
        }

        private string _heading;

        public string Heading
        {
            get { return _heading; }
            set { _heading = value; }
        }


        /// <summary>
        /// new FileInfo does not require the file to exist, but it throws for an empty or malformed
        /// name.
        /// </summary>
        public Attachment(string fileName, bool delete, string heading = "")
        {
            _file = new FileInfo(fileName);
            _deleteFile = delete;
            _heading = heading;

        }
    }
}
