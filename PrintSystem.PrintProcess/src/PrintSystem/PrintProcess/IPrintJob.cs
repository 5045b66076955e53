using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.IO;

namespace PrintSystem.PrintProcess
{
    /// <summary>
    /// What a print task reads from its job: the report, the attachments, the report PDF with the
    /// attachments appended, and the attachments' own PDF.
    /// </summary>
    public interface IPrintJob
    {
        XtraReport Report { get; }
        List<Attachment> Attachments { get; }
        FileInfo Pdf { get; }
        FileInfo AttachmentsPdf { get; }
    }
}
