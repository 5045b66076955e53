// Stand-in for the DevExpress.XtraRichEdit.UI namespace.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraRichEdit.UI
{
    /// <summary>Saves the RichEditControl's text to a file the user picks.</summary>
    public class FileSaveItem : BarButtonItem
    {
        public FileSaveItem()
        {
            Caption = "Save";
        }

        public RichEditControl RichEditControl { get; set; }

        protected override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            // Always prompts here; DevExpress saves an already named document without asking.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Rich Text (*.rtf)|*.rtf|Text (*.txt)|*.txt" })
            {
                if (RichEditControl != null && dialog.ShowDialog() == DialogResult.OK)
                    RichEditControl.SaveFile(dialog.FileName, dialog.FilterIndex == 2 ? RichTextBoxStreamType.PlainText : RichTextBoxStreamType.RichText);
            }
        }
    }
}
