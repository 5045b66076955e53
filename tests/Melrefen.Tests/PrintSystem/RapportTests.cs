/*
 * Builds reports with MelrefenRapport and the register, grid, specification, text-item, label and
 * chart builders, then checks the result. Most tests export the report to PDF through TilPdf and
 * read back one text string per page. IRekkefølge then checks that the expected strings appear on
 * that page in the given order. A few tests check builder state directly: the active section, a
 * label found by its tag, and the table of contents position after CreateDocument. One test counts
 * drawing operators in the exported PDF. Every test shares the static font, so all appearances use
 * the same size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Melrefen.Common.DataSource;
using PrintSystem;
using Xunit;

namespace Melrefen.Tests.PrintSystemTests
{
    public class RapportTests
    {
        /// <summary>
        /// Shared by every test so text metrics stay the same between reports; wrapped in
        /// ReportAppearance or passed directly where a builder needs a font.
        /// </summary>
        static readonly Font font = new Font("Arial", 10);

        /// <summary>
        /// Each call exports into a fresh folder from Pdf.NyMappe, so exporting the same report
        /// twice in one test never overwrites the first file; the result holds one text string per
        /// page, indexed from 0.
        /// </summary>
        static List<string> TilPdf(XtraReport rapport)
        {
            string fil = Path.Combine(Pdf.NyMappe(), "rapport.pdf");
            PrintActions.ExportToPDF(fil, rapport);
            return Pdf.Sider(fil);
        }

        /// <summary>
        /// Searches each text from the end of the previous match with an ordinal comparison. For
        /// example, with texts "Avdeling: Lager" listed twice, the second search starts after the
        /// first hit, so the page must contain two occurrences. A missing or out-of-order text
        /// fails with the whole page text in the message.
        /// </summary>
        static void IRekkefølge(string side, params string[] tekster)
        {
            int plass = 0;
            foreach (string tekst in tekster)
            {
                plass = side.IndexOf(tekst, plass, StringComparison.Ordinal);
                Assert.True(plass >= 0, tekst + " mangler i rekkefølgen på siden:\n" + side);
                // Skipping past the match forces repeated texts to match separate occurrences;
                // without it a single occurrence would satisfy both.
                plass += tekst.Length;
            }
        }

        [Fact]
        public void Rapportbygger_skriver_tekst_tall_rik_tekst_strekkode_bilde_linjer_avkrysning_topptekst_og_sidetall()
        {
            // The second page is also the last one and must still carry "Side 2", so footer
            // suppression on the last page is left off.
            var r = new MelrefenRapport { PaperKind = PaperKind.A4, SuppressFooterOnLastPage = false };
            r.SetMargins(10, 15, 20, 20);
            r.PrintString(0, 0, "Ordrebekreftelse");
            // Expected as 1234.5 formatted with N2 in the current culture, so the check follows
            // the machine's number format and the final argument yields two decimals.
            r.PrintNumber(6, 0, 1234.5m, 40, 2);
            // Only the human-readable barcode text is checked, as plain text in the page.
            r.PrintBarCode(0f, 12f, 60f, 10f, "123456789012", BarCodeType.Ean13);
            r.PrintCheckbox(0, 24, true);
            r.PrintLine(0d, 300d, 1700d, 300d, Color.Black, 2d);
            r.PrintRectangle(Color.LightGray, Color.Black, 100d, 30d, 50d, 10d);
            r.PrintImage(new Bitmap(40, 20), new RectangleF(1200, 0, 400, 200));
            // The panel must be made active before PrintTopTextField writes into it and finished
            // afterwards; each field is expected to print its caption before its value.
            var panel = r.AddTopTextPanel(40, 0, 0, 0, 1, true, Color.White);
            r.SetActivePanel(panel);
            r.PrintTopTextField(new TopTextFieldParameters { font = font }, "Ola Nordmann", "Kunde:");
            // TopF = 1 with the vertical relative position places the second field under the
            // first, which keeps "Adresse:" after the first field in reading order.
            r.PrintTopTextField(new TopTextFieldParameters { font = font, TopF = 1, relativPos = TopTextFieldRelativPosition.Vertical }, "Storgata 1", "Adresse:");
            r.PanelFinish(panel);
            // Text printed between CreateDetailReport and EndDetailReport goes into that detail
            // report; it must appear exactly once even though the report spans two pages.
            r.CreateDetailReport("Detalj");
            r.PrintString(0, 0, "Detaljlinje");
            r.EndDetailReport();
            // Page numbers go in the bottom margin; the detail band is made active again
            // afterwards so the rich text lands in the body.
            r.SetActiveSection(r.BottomMargin);
            // "{0}" receives the page number, giving "Side 1" and "Side 2".
            r.PrintPagenumbers(new TopTextFieldParameters { TopF = 20, LeftF = 800, Tekst = "Side {0}" });
            r.SetActiveSection(r.Bands[BandKind.Detail]);
            // The RTF page break splits the text over two pages, which is what makes the page
            // count 2.
            r.PrintRichText(0, 0, @"{\rtf1\ansi F\'f8rste side\par\page Andre side\par}", 100, false);

            List<string> sider = TilPdf(r);

            Assert.Equal(2, sider.Count);
            IRekkefølge(sider[0], "Side 1", "Ordrebekreftelse", 1234.5m.ToString("N2"), "123456789012", "Kunde:", "Ola Nordmann", "Adresse:", "Storgata 1", "Detaljlinje", "Første side");
            Assert.Single(Regex.Matches(sider[0], "Detaljlinje").Cast<Match>());
            IRekkefølge(sider[1], "Side 2", "Andre side");
            // Text from before the RTF page break must not carry over onto the second page.
            Assert.DoesNotContain("Første", sider[1]);
            // Rich text placed in detail reports named RichText is expected at width 1000, ten
            // times the 100 passed to PrintRichText.
            Assert.All(r.Bands.OfType<MelrefenDetailReport>().Where(d => d.Name == "RichText").SelectMany(d => d.AllControls<XRRichText>()), rt => Assert.Equal(1000, rt.WidthF));
        }

        [Fact]
        public void Seksjon_etter_detaljrapport_merket_felt_og_innholdsfortegnelse_under_topptekstene()
        {
            // Checks two things: that ending a detail report leaves the detail band active even
            // though the page header was active before, and that after layout the table of
            // contents sits below the forced headers.
            var r = new MelrefenRapport();
            r.AddForcedHeader("Tvungen topptekst", new ReportAppearance(font));
            r.PrintTableOfContents(font, font);
            r.SetActiveSection(r.Bands[BandKind.PageHeader]);
            r.CreateDetailReport("Detalj");
            r.PrintString(0, 0, "Detaljlinje");
            r.EndDetailReport();
            Assert.Same(r.Bands[BandKind.Detail], r.ActiveSection);

            // PrintString returns the label it created, so a tag can be set on it; GetLabel must
            // pick the tagged label and ignore the untagged one in the same band.
            XRLabel merket = r.PrintString(1, 0, "Merket");
            merket.Tag = 7;
            r.PrintString(0, 0, "Umerket");
            Assert.Same(merket, r.GetLabel(BandKind.Detail, 7));

            // Positions are compared only after CreateDocument has laid out the report; the table
            // of contents must start at least 10 units below the bottom of the forced headers
            // section.
            r.CreateDocument();
            Assert.True(r.TableOfContents.TopF >= r.ForcedHeadersSection.BottomF + 10);
        }

        [Fact]
        public void Registerrapport_fra_frittstående_datakilde_med_grupper_og_summer()
        {
            // Four columns keyed 1 to 4; only Beløp is summed (the last argument), and the report
            // is grouped on column 1.
            var kolonner = new Kolonner();
            kolonner.Liste.Add(Kolonner.Kolonne(1, "Avdeling", typeof(string), FieldType.Text));
            kolonner.Liste.Add(Kolonner.Kolonne(2, "Vare", typeof(string), FieldType.Text));
            kolonner.Liste.Add(Kolonner.Kolonne(3, "Beløp", typeof(decimal), FieldType.Amount, true));
            kolonner.Liste.Add(Kolonner.Kolonne(4, "Levert", typeof(bool), FieldType.CheckBox));
            kolonner.GroupOptions.Add(1);
            var kilde = new RegisterRapportStandaloneDataSource(kolonner);
            // Rows are added in the order Salg, Lager, Salg, Lager, yet the output is expected
            // grouped with Lager first. Lager totals 20 + 5 = 25.00, Salg totals 100.5 + 30 =
            // 130.50, and the grand total is 155.50.
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), "Salg", "Rør", 100.5m, true));
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), "Lager", "Kran", 20m, false));
            // A text item attached to a row is expected on the page right after that row's amount.
            var medTekst = Kolonner.Rad(new BrowseDataSourceItem(), "Salg", "Ventil", 30m, true);
            medTekst.Texts.Add(new DataSourceTextItem("Merknad til ventil", null, null));
            kilde.AddRow(medTekst);
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), "Lager", "Pumpe", 5m, true));

            var r = new MelrefenRapport();
            var register = r.CreateRegisterRapport("Varer", kilde);
            // Appearances are set after CreateRegisterRapport but before EndDetailReport and
            // export.
            register.HeaderAppearance = new ReportAppearance(new Font(font, FontStyle.Bold));
            register.ListAppearance = new ReportAppearance(font);
            register.TotalsAppearance = new ReportAppearance(new Font(font, FontStyle.Bold));
            r.EndDetailReport();

            string side = Assert.Single(TilPdf(r));
            IRekkefølge(side, "Avdeling", "Vare", "Beløp", "Avdeling: Lager", "Kran", "20.00", "Pumpe", "5.00", "Avdeling: Lager", "25.00",
                        "Avdeling: Salg", "Rør", "100.50", "Ventil", "30.00", "Merknad til ventil", "Avdeling: Salg", "130.50", "155.50");
        }

        [Fact]
        public void Registerrapport_med_grupper_der_alle_kolonnene_summeres()
        {
            // The grouping column is itself summed; both rows have 8 hours, so they form one
            // group, and Beløp sums to 100 + 50 = 150.00.
            var kolonner = new Kolonner();
            kolonner.Liste.Add(Kolonner.Kolonne(1, "Timer", typeof(decimal), FieldType.Amount, true));
            kolonner.Liste.Add(Kolonner.Kolonne(2, "Beløp", typeof(decimal), FieldType.Amount, true));
            kolonner.GroupOptions.Add(1, GroupSummaryLocation.Both);
            var kilde = new RegisterRapportStandaloneDataSource(kolonner);
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), 8m, 100m));
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), 8m, 50m));
            var r = new MelrefenRapport();
            var register = r.CreateRegisterRapport("Timer", kilde);
            register.HeaderAppearance = register.ListAppearance = register.TotalsAppearance = new ReportAppearance(font);
            r.EndDetailReport();

            IRekkefølge(Assert.Single(TilPdf(r)), "Timer", "Beløp", "100.00", "50.00", "150.00");
        }

        [Fact]
        public void Tabellrapport_med_kolonnetyper()
        {
            var r = new MelrefenRapport();
            // Columns are declared first, then the header row, then rows whose cells are filled in
            // column order.
            var grid = r.CreateGridRapport("Timer");
            grid.AddColumn(GridColumnType.String, "Navn", 500);
            grid.AddColumn(GridColumnType.Date, "Dato", 300);
            grid.AddColumn(GridColumnType.Numeric, "Timer", 300, 2);
            grid.AddColumn(GridColumnType.Percent, "Andel", 300, 1);
            grid.AddColumnHeader();
            grid.AddRow();
            grid.AddCell("Ola");
            grid.AddCell(new DateTime(2024, 5, 17));
            grid.AddCell(7.5m);
            // A string sent to the percent column is expected to be refused with null; the
            // following 25m is expected right after 7.5 and before the next row, shown as 0.25 in
            // P1 format, so percent cells take whole percents.
            Assert.Null(grid.AddCell((object)"25"));
            grid.AddCell(25m);
            // Row values given as strings are expected on the page exactly as passed, without date
            // or number formatting.
            grid.AddRow(new List<string> { "Kari", "01.06.24", "3" });
            r.EndDetailReport();

            IRekkefølge(Assert.Single(TilPdf(r)), "Navn", "Dato", "Timer", "Andel", "Ola", new DateTime(2024, 5, 17).ToShortDateString(), 7.5m.ToString("N2"), 0.25m.ToString("P1"), "Kari", "01.06.24", "3");
        }

        [Fact]
        public void Spesifikasjonsrapport_med_underposter_og_totaler()
        {
            var kolonner = new List<BrowseDataSourceColumn> { Kolonner.Kolonne(1, "Tekst", typeof(string), FieldType.Text), Kolonner.Kolonne(2, "Sum", typeof(decimal), FieldType.Amount, true), Kolonner.Kolonne(3, "Enhet", typeof(string), FieldType.Text) };
            // Builds a post with its children; comment posts get a sum of 0 here and are expected
            // to show the total of their children.
            SpesPost Post(string tekst, decimal sum, SpesItemType type = SpesItemType.Normal, params SpesPost[] under)
            {
                var post = Kolonner.Rad(new SpesPost { ItemType = type, Appearance = new ReportAppearance(font) }, tekst, sum, "stk");
                post.Under.AddRange(under);
                return post;
            }
            var spes = new Spesifikasjon
            {
                Kolonner = kolonner,
                PreambleRtf = @"{\rtf1\ansi Innledning til tilbudet\par}",
                Poster = new List<SpesPost> { Post("Bad", 0m, SpesItemType.Comment, Post("Fliser", 1000m), Post("Lim", 200m)), Post("Rørarbeid", 0m, SpesItemType.Comment, Post("Rør 15 mm", 300m)) }
            };
            var r = new MelrefenRapport();
            // The sum column totals 1000 + 200 + 300 = 1500, which matches SumEksMva in the Summer
            // values, and VAT is 375 to give 1875.
            var rapport = r.CreateSpesReport(spes, new Summer { SumEksMva = 1500m, Mva = 375m, SumInklMva = 1875m });
            rapport.Settings.TableHeaderAppearance = new ReportAppearance(new Font(font, FontStyle.Bold));
            rapport.Settings.Totals.Add(ReportTotalType.SumEksMva, "Sum eks. mva").Font = font;
            rapport.Settings.Totals.Add(ReportTotalType.SumInklMva, "Sum inkl. mva").Font = font;
            // Totals are added as ex. VAT, incl. VAT, VAT, but the page is expected to list ex.
            // VAT, VAT, incl. VAT.
            rapport.Settings.Totals.Add(ReportTotalType.Mva, "Mva").Font = font;

            string side = Assert.Single(TilPdf(r));
            // Bad shows 1000 + 200 = 1200 before its children, and Rørarbeid shows 300.
            IRekkefølge(side, "Innledning til tilbudet", "Tekst", "Sum", "Bad", 1200m.ToString("N2"), "Fliser", 1000m.ToString("N2"), "Lim",
                        "Rørarbeid", 300m.ToString("N2"), "Rør 15 mm", "Sum", 1500m.ToString("N2"), "Sum eks. mva", "Mva", 375m.ToString("N2"), "Sum inkl. mva", 1875m.ToString("N2"));
            // The column total row must directly precede the first total line, with only line
            // breaks between them.
            Assert.Contains("Sum\n" + 1500m.ToString("N2") + "\nSum eks. mva", side);
        }

        [Fact]
        public void Tekstpostrapport_skriver_tekst_og_rik_tekst_for_hver_post()
        {
            // Covers a plain text only, an RTF text only, and a plain text with its own appearance
            // plus an empty RTF string; the RTF's bold run must read back as "Rik merknad".
            var tekster = new List<IDataSourceTextItem>
            {
                new DataSourceTextItem("Første merknad", null, null),
                new DataSourceTextItem(null, null, @"{\rtf1\ansi Rik {\b merknad}\par}"),
                new DataSourceTextItem("Andre merknad", new ReportAppearance(font), "")
            };
            var r = new MelrefenRapport();
            r.AddToActiveBand(new XRSubreport { ReportSource = new TextItemReport(tekster, new ReportAppearance(font), 1000) });

            IRekkefølge(Assert.Single(TilPdf(r)), "Første merknad", "Rik merknad", "Andre merknad");
        }

        [Fact]
        public void Etiketter_i_rader_og_ny_side()
        {
            // Three labels per row; AddNewPage before the fourth label must start a second page,
            // so the first page holds only labels 1 to 3.
            var r = new LabelReport { PaperKind = PaperKind.A4, labelWidth = 700, labelHeight = 370, nrLabelsHorizontal = 3 };
            for (int i = 1; i <= 5; i++)
            {
                if (i == 4)
                    r.AddNewPage();
                var etikett = new MelrefenRapport();
                etikett.PrintString(2, 2, "Etikett " + i);
                r.AddLabel(etikett, true);
            }

            List<string> sider = TilPdf(r);
            Assert.Equal(2, sider.Count);
            IRekkefølge(sider[0], "Etikett 1", "Etikett 2", "Etikett 3");
            IRekkefølge(sider[1], "Etikett 4", "Etikett 5");
            Assert.DoesNotContain("Etikett 4", sider[0]);
        }

        [Fact]
        public void Gantt_diagram_rapport()
        {
            // Two series, and one argument appears in both; the point labels are expected first,
            // then the series names.
            var gantt = new GanttChart();
            gantt.AddPoint("Plan", new SeriesPoint("Graving", new DateTime(2024, 1, 1), new DateTime(2024, 1, 10)));
            gantt.AddPoint("Plan", new SeriesPoint("Rørlegging", new DateTime(2024, 1, 8), new DateTime(2024, 1, 20)));
            gantt.AddPoint("Utført", new SeriesPoint("Graving", new DateTime(2024, 1, 2), new DateTime(2024, 1, 12)));
            var r = new MelrefenRapport();
            r.CreateChartReport().Chart = gantt;

            IRekkefølge(Assert.Single(TilPdf(r)), "Graving", "Rørlegging", "Graving", "Plan", "Utført");
        }

        [Fact]
        public void Rapport_laget_på_nytt_gir_de_samme_sidene_også_med_tomme_diagram()
        {
            // Combines a register, a specification, a chart with a label pattern for a series that
            // has no points, and an empty chart. It then checks that building the document a
            // second time gives exactly the same PDF pages.
            var kolonner = new Kolonner();
            kolonner.Liste.Add(Kolonner.Kolonne(1, "Vare", typeof(string), FieldType.Text));
            kolonner.Liste.Add(Kolonner.Kolonne(2, "Beløp", typeof(decimal), FieldType.Amount, true));
            var kilde = new RegisterRapportStandaloneDataSource(kolonner);
            kilde.AddRow(Kolonner.Rad(new BrowseDataSourceItem(), "Kran", 20m));
            var r = new MelrefenRapport();
            var register = r.CreateRegisterRapport("Varer", kilde);
            register.HeaderAppearance = register.ListAppearance = register.TotalsAppearance = new ReportAppearance(font);
            r.EndDetailReport();
            // The collection initializer adds to the existing Under list; the comment post is
            // expected with its child's sum 1000 under a "Sum" line.
            var bad = Kolonner.Rad(new SpesPost { ItemType = SpesItemType.Comment, Under = { Kolonner.Rad(new SpesPost(), "Fliser", 1000m) } }, "Bad", 0m);
            r.CreateSpesReport(new Spesifikasjon { Kolonner = kolonner.Liste, Poster = new List<SpesPost> { bad } }, new Summer()).Settings.TableHeaderAppearance = new ReportAppearance(font);
            var gantt = new GanttChart();
            gantt.SetLabelTextPattern("Plan", "{A}");
            gantt.AddPoint("Utført", new SeriesPoint("Graving", new DateTime(2024, 1, 2), new DateTime(2024, 1, 12)));
            r.CreateChartReport().Chart = gantt;
            r.CreateChartReport().Chart = new GanttChart();

            r.CreateDocument();
            List<string> første = TilPdf(r);
            // Rebuilding must not duplicate or drop content, so the second export has to equal the
            // first page for page.
            r.CreateDocument();

            Assert.Equal(første, TilPdf(r));
            // "20.00" appears twice: once for the row and once for the register total.
            IRekkefølge(Assert.Single(første), "Kran", "20.00", "20.00", "Bad", "Fliser", "Sum", 1000m.ToString("N2"), "Graving", "Utført");
        }

        [Fact]
        public void Spesifikasjonsrapport_viser_avkrysning_for_ja_nei_kolonne()
        {
            var kolonner = new List<BrowseDataSourceColumn> { Kolonner.Kolonne(1, "Tekst", typeof(string), FieldType.Text), Kolonner.Kolonne(2, "Levert", typeof(bool), FieldType.Boolean) };
            var r = new MelrefenRapport();
            r.CreateSpesReport(new Spesifikasjon { Kolonner = kolonner, Poster = new List<SpesPost> { Kolonner.Rad(new SpesPost(), "Rør", true), Kolonner.Rad(new SpesPost(), "Kran", false) } }, new Summer())
             .Settings.TableHeaderAppearance = new ReportAppearance(font);
            // Exported without TilPdf because the operator count needs the PDF file itself, for
            // page 0.
            string fil = Path.Combine(Pdf.NyMappe(), "rapport.pdf");
            PrintActions.ExportToPDF(fil, r);

            // Two boxes and a cross in the first: a stroke for each box and for each of the cross's two lines.
            List<string> operatorer = Pdf.Operatorer(fil, 0);
            Assert.Equal(4, operatorer.Count(o => o == "S"));
            Assert.Equal(2, operatorer.Count(o => o == "l"));
        }
    }
}
