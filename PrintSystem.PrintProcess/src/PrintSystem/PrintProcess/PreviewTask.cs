/*
 * Print task that shows the job's report in a preview window, optionally locked down and
 * watermarked, then offers to open the job's attachment PDF in a separate viewer.
 */
using System.Windows.Forms;
using TelviDor.FileViewerControllers;

namespace PrintSystem.PrintProcess
{
    public class PreviewTask : PrintTask
    {
        private bool previewLockdown = false;
        private string watermarkText = string.Empty;

        public PreviewTask()
        {
        }

        public PreviewTask(bool lockdown, string watermark)
        {
            previewLockdown = lockdown;
            watermarkText = watermark;
        }

        public override void Process()
        {
            PrintActions.ShowPreview(Parent.Report, previewLockdown, watermarkText);

            var caption = "Vis Vedlegg";
            var message = "Ønsker du å forhåndsvise vedlegg tilknyttet utskriften?";

            // The question is asked only when the job has attachments and their PDF exists,
            // because && stops at the first false condition.
            if (Parent.Attachments.Count > 0 && Parent.AttachmentsPdf != null &&
                MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ShowAttachments();
        }

        private void ShowAttachments()
        {
            var viewer = new PdfViewer();
            viewer.LoadDocument(Parent.AttachmentsPdf.FullName);
            viewer.Preview();
        }
    }
}
