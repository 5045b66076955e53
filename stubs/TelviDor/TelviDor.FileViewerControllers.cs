// Stand-in for the TelviDor.FileViewerControllers namespace (TelviDor's file viewers).
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TelviDor.FileViewerControllers
{
    /// <summary>Shows a loaded PDF file in a window by its name and size; there is no PDF renderer here.</summary>
    public class PdfViewer
    {
        private string fileName;

        public void LoadDocument(string fileName)
        {
            this.fileName = fileName;
        }

        public void Preview()
        {
            using (var form = new Form { Text = Path.GetFileName(fileName), Size = new Size(600, 300), StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = fileName + "\n" + new FileInfo(fileName).Length + " bytes" });
                form.ShowDialog();
            }
        }
    }
}
