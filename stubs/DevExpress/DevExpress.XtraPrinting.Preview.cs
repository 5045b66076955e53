// Stand-in for the DevExpress.XtraPrinting.Preview namespace.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>The preview window: the report's pages as pictures under a tool strip of the commands the printing system shows.</summary>
    public class PrintPreviewRibbonFormEx : Form
    {
        public PrintPreviewRibbonFormEx()
        {
            Text = "Print Preview";
            Size = new Size(900, 1000);
            StartPosition = FormStartPosition.CenterScreen;
        }

        internal void ShowReport(XtraReport report)
        {
            var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            for (int i = 0; i < report.Pages.Count; i++)
                pages.Controls.Add(new PictureBox { Image = PageExport.ToBitmap(report.Pages[i], i, 96f, report.Watermark), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
            var tools = new ToolStrip { Dock = DockStyle.Top };
            AddCommand(tools, report.PrintingSystem, PrintingSystemCommand.Print, "Print...", report.PrintDialog);
            AddCommand(tools, report.PrintingSystem, PrintingSystemCommand.PrintDirect, "Quick Print", () => report.Print(new PrinterSettings()));
            AddCommand(tools, report.PrintingSystem, PrintingSystemCommand.ExportPdf, "Export to PDF...", () => Export("PDF|*.pdf", report.ExportToPdf));
            AddCommand(tools, report.PrintingSystem, PrintingSystemCommand.ExportXlsx, "Export to Excel...", () => Export("Excel|*.xlsx", report.ExportToXlsx));
            AddCommand(tools, report.PrintingSystem, PrintingSystemCommand.ClosePreview, "Close", Close);
            tools.Items.Add(new ToolStripLabel(report.Pages.Count + (report.Pages.Count == 1 ? " page" : " pages")));
            Controls.Add(pages);
            Controls.Add(tools);
            ShowDialog();
        }

        private static void AddCommand(ToolStrip tools, PrintingSystemBase printingSystem, PrintingSystemCommand command, string text, Action action)
        {
            if (printingSystem.IsVisible(command))
                tools.Items.Add(new ToolStripButton(text, null, (s, e) => action()) { Name = command.ToString() });
        }

        private void Export(string filter, Action<string> export)
        {
            using (var dialog = new SaveFileDialog { Filter = filter })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    export(dialog.FileName);
        }
    }
}
