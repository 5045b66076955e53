/*
 * Prints and exports DevExpress reports: a preview with an optional lock-down and watermark, a
 * direct print, a print dialog, and PDF or XLSX export. Each print method wraps the report in a
 * ReportPrintTool inside a using block and turns off the report's margins warning before printing.
 * The preview wires its form's KeyDown to PreviewForm_KeyDown so Escape closes it. The export
 * methods show IOException in a message box.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PrintSystem
{
    public static class PrintActions
    {
        /// <summary>
        /// Escape closes the preview. Lock-down hides every command except Print. The watermark is
        /// set on the report, so later prints of it show the watermark too.
        /// </summary>
        public static void ShowPreview(XtraReport report, bool lockDown, string watermarkText)
        {
            using (var reportPrintTool = new ReportPrintTool(report))
            {
                PrintingSystemBase ps = reportPrintTool.PrintingSystem;
                // The handler is attached to each new preview form; KeyPreview makes the form see
                // key presses before the focused control does, so Escape works anywhere in the
                // preview.
                reportPrintTool.PreviewRibbonForm.KeyDown += PreviewForm_KeyDown;
                reportPrintTool.PreviewRibbonForm.KeyPreview = true;

                if (lockDown)
                {
                    // Every value of the command enum is hidden except Print, so the ribbon keeps
                    // only that one action.
                    foreach (PrintingSystemCommand command in Enum.GetValues(typeof(PrintingSystemCommand)))
                        //Vis utskriftdialog som normalt..
                        if (command != PrintingSystemCommand.Print)
                            ps.SetCommandVisibility(command, CommandVisibility.None);                    
                }

                if (!String.IsNullOrWhiteSpace(watermarkText))
                {
                    report.Watermark.Text = watermarkText;
                    report.Watermark.ForeColor = Color.Red;
                    report.Watermark.TextDirection = DirectionMode.BackwardDiagonal;
                    // The current font family is kept and only the size changes, to 20 points.
                    report.Watermark.Font = new Font(report.Watermark.Font.FontFamily, 20);
                }

                // This is set on the report itself, so the warning also stays off for later prints
                // of the same report.
                report.ShowPrintMarginsWarning = false;
                reportPrintTool.ShowRibbonPreviewDialog();
            }
        }

        static void PreviewForm_KeyDown(object sender, KeyEventArgs e)

        {

            // Senders of any other type are ignored.
            if (sender is PrintPreviewRibbonFormEx)

            {

                PrintPreviewRibbonFormEx ppf = sender as PrintPreviewRibbonFormEx;

                if (e.KeyCode == Keys.Escape)
                    ppf.Close();

            }

        }

        public static void Print(XtraReport report)
        {
            using (var reportPrintTool = new ReportPrintTool(report))
            {
                report.ShowPrintMarginsWarning = false;
                // Prints straight to the default printer without showing a dialog.
                reportPrintTool.Print();
            }
        }

        public static void PrintDialog(XtraReport report)
        {
            using (ReportPrintTool reportPrintTool = new ReportPrintTool(report))
            {
                report.ShowPrintMarginsWarning = false;
                // Shows the report's own dialog; the print tool is only created and disposed
                // around it.
                report.PrintDialog();
            }
        }

        /// <summary>
        /// Only IOException is shown to the user; other export errors are passed on to the caller.
        /// </summary>
        public static void ExportToPDF(string filePath, XtraReport report)
        {
            try
            {
                report.ExportToPdf(filePath);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "Klarte ikke å åpne fil.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void ExportToExcel(string filePath, XtraReport report)
        {
            try
            {
                // The file path is used as given, so its extension does not choose the format.
                report.ExportToXlsx(filePath);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "Klarte ikke å åpne fil.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
