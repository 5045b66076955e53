/*
 * Runs print jobs built on PrintJobAdvancedAttachments. A small job supplies a one-line report and
 * a list of attachments. Output tasks are added with AddTask and executed by Run, and each test
 * then checks the result: pages and images in the produced PDF, error messages, the log of a
 * simulated user during preview, or files written to the temp PrintToFile folder. A separate test
 * drives the SAF-T financial export and checks the zipped XML files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraReports.UI;
using Melrefen.CustomForms.UserControls;
using Melrefen.Export.SAFTFinancial;
using Melrefen.Export.SAFTFinancial.Data;
using PrintSystem;
using PrintSystem.PrintProcess;
using Xunit;

namespace Melrefen.Tests.PrintSystemTests
{
    public class UtskriftsjobbTests
    {
        /// <summary>
        /// Supplies the job's report and attachments by overriding CreateReport and
        /// CreateAttachments; each attachment carries the caption "Vedlegg" plus the file name,
        /// which the tests look for on the pages.
        /// </summary>
        class Arbeidsordre : PrintJobAdvancedAttachments
        {
            readonly string[] vedlegg;

            public Arbeidsordre(AttachmentLayout oppsett, params string[] vedlegg) : base("ordre.pdf", oppsett)
            {
                this.vedlegg = vedlegg;
            }

            protected override XtraReport CreateReport()
            {
                var r = new MelrefenRapport { PaperKind = System.Drawing.Printing.PaperKind.A4 };
                r.PrintString(0, 0, "Arbeidsordre 77");
                return r;
            }

            protected override void CreateAttachments()
            {
                foreach (string fil in vedlegg)
                    Attachments.Add(new Attachment(fil, false, "Vedlegg " + Path.GetFileName(fil)));
            }
        }

        /// <summary>
        /// Creates a fresh folder with a landscape PNG, a portrait JPEG and a one-page PDF;
        /// attachments are passed as image, PDF, image, and the page assertions depend on that
        /// order.
        /// </summary>
        static Arbeidsordre Jobb(AttachmentLayout oppsett)
        {
            string mappe = Pdf.NyMappe();
            string bilde1 = Path.Combine(mappe, "bilde1.png"), bilde2 = Path.Combine(mappe, "bilde2.jpg"), pdf = Path.Combine(mappe, "tegning.pdf");
            new Bitmap(300, 200).Save(bilde1, ImageFormat.Png);
            new Bitmap(200, 300).Save(bilde2, ImageFormat.Jpeg);
            var tegning = new MelrefenRapport();
            tegning.PrintString(0, 0, "Tegning");
            tegning.ExportToPdf(pdf);
            return new Arbeidsordre(oppsett, bilde1, pdf, bilde2);
        }

        /// <summary>
        /// One per page gives 4 pages: the order, the drawing's PDF page, then one page per image.
        /// Two by two gives 3 pages, with both images on page index 2 and the JPEG caption on the
        /// last page.
        /// </summary>
        [Theory]
        [InlineData(AttachmentLayout.OnePerPage, 4, 1)]
        [InlineData(AttachmentLayout.TwoByTwoPage, 3, 2)]
        public void Utskrift_til_pdf_med_vedlegg(AttachmentLayout oppsett, int antallSider, int bilderPåSide3)
        {
            var jobb = Jobb(oppsett);
            // The "ut" subfolder isn't created beforehand, so a successful run must create it.
            string fil = Path.Combine(Pdf.NyMappe(), "ut", "ordre.pdf");
            // Adding the task already reports Ok; Run reports its own result.
            Assert.Equal(ResultCode.Ok, jobb.AddTask(new PdfTask(fil)).Result);

            Assert.Equal(ResultCode.Ok, jobb.Run());

            List<string> sider = Pdf.Sider(fil);
            Assert.Equal(antallSider, sider.Count);
            Assert.Contains("Arbeidsordre 77", sider[0]);
            Assert.Contains("Tegning", sider[1]);
            Assert.Contains("Vedlegg bilde1.png", sider[2]);
            Assert.Contains("Vedlegg bilde2.jpg", sider.Last());
            Assert.Equal(bilderPåSide3, Pdf.Bilder(fil, 2));
        }

        [Fact]
        public void Pdf_uten_filnavn_gir_feilmelding()
        {
            var jobb = Jobb(AttachmentLayout.OnePerPage);
            // The empty file name is accepted by AddTask; the failure shows only when Run is
            // called, with exactly one message.
            jobb.AddTask(new PdfTask(""));

            Assert.Equal(ResultCode.Error, jobb.Run());
            Assert.Equal(new[] { "Mangler filnavn." }, jobb.ErrorMessages);
        }

        [Fact]
        public void Forhåndsvisning_med_vannmerke_og_vedleggene_etterpå()
        {
            var jobb = Jobb(AttachmentLayout.OnePerPage);
            jobb.AddTask(new PreviewTask(true, "KOPI"));
            // The log must show a one-page preview, then a message box, then a form for
            // Attachments.pdf, so attachments are shown as a separate document after the preview.
            using (var bruker = new Bruker("Yes"))
            {
                Assert.Equal(ResultCode.Ok, jobb.Run());

                Assert.Contains("PrintPreviewRibbonFormEx: Print Preview 1 Print...,1 page", bruker.Logg);
                Assert.Contains(bruker.Logg, l => l.StartsWith("MessageBoxForm: Vis Vedlegg"));
                Assert.Contains(bruker.Logg, l => l.StartsWith("Form: Attachments.pdf"));
            }
            // The watermark text given to the preview task stays on the job's report after the
            // run.
            Assert.Equal("KOPI", jobb.Report.Watermark.Text);
        }

        [Fact]
        public void Utskrift_uten_skriver_går_til_fil_med_kopiene()
        {
            // With no printer, printing is expected to go to a PDF in this folder. The start time
            // is moved back one second so file timestamps of lower resolution still count as
            // written during this test.
            string mappe = Path.Combine(Path.GetTempPath(), "PrintToFile");
            DateTime start = DateTime.Now.AddSeconds(-1);
            var jobb = Jobb(AttachmentLayout.OnePerPage);
            jobb.AddTask(new PrintTask(2, true));

            Assert.Equal(ResultCode.Ok, jobb.Run());

            string fil = Directory.GetFiles(mappe, "Document_*.pdf").Single(f => File.GetLastWriteTime(f) >= start);
            List<string> sider = Pdf.Sider(fil);
            // Two copies of the four-page job give 8 pages, and the second copy starts at page
            // index 4 with the order page.
            Assert.Equal(8, sider.Count);
            Assert.Contains("Arbeidsordre 77", sider[4]);
        }

        [Fact]
        public void Bildevisningens_utskrift_uten_skriver_gir_bildet_stående_på_en_side()
        {
            string bilde = Path.Combine(Pdf.NyMappe(), "liggende.png");
            new Bitmap(400, 200).Save(bilde, ImageFormat.Png);
            DateTime start = DateTime.Now.AddSeconds(-1);
            Size utskrevet = Size.Empty;
            ViewerAdapterImage visning = null;
            // The factory assigns visning while creating the control, so the callback can use both
            // the adapter and its picture box.
            CustomFormsTests.Vindu.Vis(() => (PictureBox)(visning = new ViewerAdapterImage()).GetControl(), bildeboks =>
            {
                visning.LoadFromFile(bilde);
                // The image loads asynchronously; waiting until it is neither null nor the initial
                // placeholder ensures the real bitmap is printed.
                while (bildeboks.Image == null || bildeboks.Image == bildeboks.InitialImage)
                    Application.DoEvents();

                visning.Print();
                utskrevet = bildeboks.Image.Size;
            });

            // The 400 by 200 landscape image is expected turned to 200 by 400 after printing, and
            // the output holds one page with one image.
            Assert.Equal(new Size(200, 400), utskrevet);
            string fil = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "PrintToFile"), "Report_*.pdf").Single(f => File.GetLastWriteTime(f) >= start);
            Assert.Single(Pdf.Sider(fil));
            Assert.Equal(1, Pdf.Bilder(fil, 0));
        }

        [Fact]
        public void SAFT_eksport_gir_zip_med_masterfil_og_hovedboksfil()
        {
            string mappe = Pdf.NyMappe();
            var header = new AuditFileHeader { Company = new CompanyHeaderStructure { RegistrationNumber = "987654325", Name = "Rørlegger AS" } };
            // The last argument allows two general ledger files: Period3 is refused, and the zip
            // holds three files (_1_3 to _3_3), the master file plus two ledger files.
            var saft = new SAFTFinancialReport(header, new DirectoryInfo(mappe), 2);
            Assert.True(saft.CreateMaster());
            saft.AddToMasterFile(new AuditFileMasterFilesAccount { AccountID = "1920", AccountDescription = "Bank" });
            saft.AddToMasterFile(new AuditFileMasterFilesAccount { AccountID = "3000", AccountDescription = "Salg" });
            saft.AddToMasterFile(new AuditFileMasterFilesCustomer { CustomerID = "10001", Name = "Ola Nordmann" });
            // An account without a description is expected to throw ArgumentException and stays
            // out of the master file, which lists only 1920 and 3000.
            Assert.Throws<ArgumentException>(() => saft.AddToMasterFile(new AuditFileMasterFilesAccount { AccountID = "4000" }));
            var journal = new AuditFileGeneralLedgerEntriesJournal { JournalID = "GL", Description = "Hovedbok", Type = "GL" };
            // The debit total passed here is what appears as TotalDebit, written as "100".
            Assert.True(saft.CreateGeneralEntryFile(FileType.Period1, journal, 100m, 100m, 1));
            saft.AddToGeneralLedgerEntries(FileType.Period1, new AuditFileGeneralLedgerEntriesJournalTransaction
            {
                TransactionID = "1",
                TransactionDate = new DateTime(2024, 1, 31),
                Line = new[]
                {
                    new AuditFileGeneralLedgerEntriesJournalTransactionLine { AccountID = "1920", DebitAmount = new AmountStructure { Amount = 100m } },
                    new AuditFileGeneralLedgerEntriesJournalTransactionLine { AccountID = "3000", CreditAmount = new AmountStructure { Amount = 100m } }
                }
            });
            Assert.True(saft.CreateGeneralEntryFile(FileType.Period2, journal, 0m, 0m, 0));
            Assert.False(saft.CreateGeneralEntryFile(FileType.Period3, journal, 0m, 0m, 0));
            // A journal file closed on its own is left closed when the report is finished.
            Assert.True(saft.CloseGeneralEntryFile(FileType.Period1));

            // Finishing writes the zip, named with the registration number and ending in _1_1.zip.
            Assert.True(saft.FinalizeReport());

            using (ZipArchive zip = ZipFile.OpenRead(Directory.GetFiles(mappe, "SAF-T Financial_987654325_*_1_1.zip").Single()))
            {
                XNamespace n = "urn:StandardAuditFile-Taxation-Financial:NO";
                // Sorting by the last 8 characters of each entry name puts the master file
                // (_1_3.xml) first and the Period1 file second.
                var filer = zip.Entries.OrderBy(e => e.Name.Substring(e.Name.Length - 8)).Select(e => XDocument.Load(e.Open())).ToList();
                Assert.Equal(new[] { "_1_3.xml", "_2_3.xml", "_3_3.xml" }, zip.Entries.Select(e => e.Name.Substring(e.Name.Length - 8)).OrderBy(e => e));
                Assert.All(filer, f => Assert.Equal(n + "AuditFile", f.Root.Name));
                Assert.All(filer, f => Assert.Equal("987654325", f.Root.Element(n + "Header").Element(n + "Company").Element(n + "RegistrationNumber").Value));
                XElement master = filer[0].Root.Element(n + "MasterFiles");
                Assert.Equal(new[] { "1920", "3000" }, master.Element(n + "GeneralLedgerAccounts").Elements(n + "Account").Select(a => a.Element(n + "AccountID").Value));
                Assert.Equal("10001", master.Element(n + "Customers").Element(n + "Customer").Element(n + "CustomerID").Value);
                XElement hovedbok = filer[1].Root.Element(n + "GeneralLedgerEntries");
                Assert.Equal("100", hovedbok.Element(n + "TotalDebit").Value);
                XElement transaksjon = hovedbok.Element(n + "Journal").Element(n + "Transaction");
                Assert.Equal("2024-01-31", transaksjon.Element(n + "TransactionDate").Value);
                Assert.Equal(new[] { "1920", "3000" }, transaksjon.Elements(n + "Line").Select(l => l.Element(n + "AccountID").Value));
            }
        }
    }
}
