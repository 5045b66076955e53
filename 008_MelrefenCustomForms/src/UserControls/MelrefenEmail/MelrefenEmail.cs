using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    using Common.Email;
    using DevExpress.XtraRichEdit;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Kontrollbruker sin e-post verktøy.
    /// </summary>
    public partial class MelrefenEmail : System.Windows.Forms.UserControl
    {
        public class SaveOption
        {
            public SaveOption()
            {
            }

            public string Caption { get; set; }
            public bool Active { get; set; }
            public SaveOptionExecutor Executor { get; set; }
        }

        /// <summary>
        /// Builds the click handler for adding attachments; the delegate supplies the chosen file
        /// paths and the list box receives them.
        /// </summary>
        internal class AddAttachmentEventHandler
        {
            private Melrefen.CustomForms.UserControls.FileListBox.FileListBox m_FileListBox;
            private GetAttachmentFilePaths m_GetAttachmentFilePaths;


            internal AddAttachmentEventHandler(Melrefen.CustomForms.UserControls.FileListBox.FileListBox listBox, GetAttachmentFilePaths getAttachmentFilePaths)
            {
                m_GetAttachmentFilePaths = getAttachmentFilePaths;
                m_FileListBox = listBox;
            }

            internal void ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
                // With no delegate nothing happens and no message is shown.
                if (m_GetAttachmentFilePaths != null)
                {
                    List<string> filePaths = m_GetAttachmentFilePaths();
                    List<string> invalidPaths = new List<string>();
                    foreach (var path in filePaths)
                    {
                        try
                        {
                            // A path that is missing or throws an IOException is collected instead
                            // of aborting the loop, so the remaining files are still added.
                            if (File.Exists(path))
                            {
                                FileInfo fileInfo = new FileInfo(path);
                                m_FileListBox.Items.Add(fileInfo);
                            }
                            else
                            {
                                invalidPaths.Add(path);
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            invalidPaths.Add(path);
                        }
                    }
                    // All missing paths are reported in one message box, one path per line, after
                    // the valid ones were added.
                    if (invalidPaths.Count > 0)
                    {
                        string message = string.Empty;
                        foreach (var path in invalidPaths)
                        {
                            message += path + "\r\n";
                        }
                        MessageBox.Show(message, "Finner ikke valgte fil/ene.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }
    }
}
