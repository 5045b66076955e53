/*
 * Tests a range of custom WinForms and DevExpress controls. Each control is built and shown
 * through Vindu, then given input either by setting properties or by calling the control's own
 * non-public On... handlers through reflection, in place of real mouse and key input. Files that a
 * control needs are written by Fil. Image viewers are polled on the message loop by Bildet until
 * their picture has loaded. The assertions read back visible state such as the selected tab, list
 * items, chart series, tree selection and the chosen colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Melrefen.Common;
using Melrefen.Common.CustomColorControl;
using Melrefen.CustomForms;
using Melrefen.CustomForms.UserControls;
using Melrefen.CustomForms.UserControls.ChartControls;
using Melrefen.CustomForms.UserControls.TextRangeControl;
using Melrefen.Tests.ObmeRiaTests;
using Xunit;
using FileInfo = Melrefen.CustomForms.UserControls.FileInfo;

namespace Melrefen.Tests.CustomFormsTests
{
    public class KontrollTests
    {
        /// <summary>
        /// A mouse or key event as the user makes it, on a control's own handler.
        /// </summary>
        static void Hendelse(Control kontroll, string metode, EventArgs e)
        {
            // The handler is looked up among non-public instance methods by its name and by the
            // exact runtime type of e, so a MouseEventArgs finds OnMouseDown(MouseEventArgs). If
            // no such method exists, GetMethod returns null and the Invoke call throws a
            // NullReferenceException.
            kontroll.GetType().GetMethod(metode, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(kontroll, new object[] { e });
        }

        /// <summary>
        /// Waits on the message loop until the picture viewer has loaded its image.
        /// </summary>
        static Image Bildet(IViewerAdapter adapter)
        {
            // The adapter's control is cast to PictureBox, so this helper only suits image
            // adapters.
            var bilde = (PictureBox)adapter.GetControl();
            // Pumps messages every 10 ms for up to 10 seconds. If the image never loads, null is
            // returned and the caller's read of Width fails.
            for (DateTime frist = DateTime.Now.AddSeconds(10); bilde.Image == null && DateTime.Now < frist; System.Threading.Thread.Sleep(10))
                Application.DoEvents();
            return bilde.Image;
        }

        static string Fil(string navn, Action<string> skriv)
        {
            // The file goes under the folder that Tjener.NyMappe returns. The skriv callback must
            // create the file at exactly this path, which is then returned.
            string sti = Path.Combine(Tjener.NyMappe(), navn);
            skriv(sti);
            return sti;
        }

        [Theory]
        [InlineData("feil", "logg", 0)]
        [InlineData(null, "logg", 1)]
        public void Meldinger_viser_feil_først_ellers_loggen(string feil, string logg, int fane)
        {
            Vindu.Kjør(() =>
            {
                var skjema = new MessageForm();
                // With no error an empty error array is passed. The errors tab, index 0, is
                // therefore expected only when an error is given, and otherwise the log tab, index
                // 1.
                skjema.AddMessages(new[] { logg }, feil == null ? new string[0] : new[] { feil });
                Vindu.Når(() => skjema.Visible, () =>
                {
                    Assert.Equal(fane, Vindu.Finn<XtraTabControl>(skjema).SelectedTabPageIndex);
                    // The memo edits are read in order, error first then log. With no error the
                    // first memo trims to empty, hence feil ?? "".
                    Assert.Equal(new[] { feil ?? "", logg }, Vindu.Alle(skjema).OfType<MemoEdit>().Select(m => m.Text.Trim()));
                    // The form's single SimpleButton is clicked, and ShowDialog is expected to
                    // return OK.
                    Vindu.Finn<SimpleButton>(skjema).PerformClick();
                });
                Assert.Equal(DialogResult.OK, skjema.ShowDialog());
            });
        }

        [Fact]
        public void Filviser_blar_gjennom_bilde_pdf_og_video()
        {
            string bilde = Fil("bilde.png", sti => new Bitmap(40, 30).Save(sti, System.Drawing.Imaging.ImageFormat.Png));
            string pdf = Fil("dok.pdf", sti => { var r = new PrintSystem.MelrefenRapport(); r.PrintString(0, 0, "Tegning"); r.ExportToPdf(sti); });
            // The video file is 100 zero bytes. The test only checks which adapter becomes active,
            // never playback.
            string video = Fil("film.wmv", sti => File.WriteAllBytes(sti, new byte[100]));
            Vindu.Vis(() => { var ny = new FileViewer(); ny.SetStandardZoom(100); return ny; }, viser =>
            {
                viser.AddFile(new FileInfo { AdapterType = ViewerAdapterType.Image, Path = bilde });
                viser.AddFile(new FileInfo { AdapterType = ViewerAdapterType.Pdf, Path = pdf });
                // Only this third call passes true, and afterwards the current index is this
                // file's, 2, with a video adapter.
                viser.AddFile(new FileInfo { AdapterType = ViewerAdapterType.Video, Path = video }, true);
                Assert.Equal(2, viser.GetCurrentFileIndex());
                Assert.IsType<ViewerAdapterVideo>(viser.Adapter);

                // Removing the current video is expected to leave the PDF as the current file.
                viser.RemoveFile();
                Assert.Equal(ViewerAdapterType.Pdf, viser.GetAdapterType());
                // Moving the viewer's zoom track bar is expected to reach the adapter: 150 on the
                // bar reads back as 150 from ZoomGet.
                Vindu.Finn<ZoomTrackBarControl>(viser).Value = 150;
                Assert.Equal(150, viser.Adapter.ZoomGet());
                // Going back one second gives the file-time comparison some slack. Only dok_*.pdf
                // files in the temp PrintToFile folder written since then count, and Single
                // demands exactly one such printout.
                DateTime start = DateTime.Now.AddSeconds(-1);
                viser.Adapter.Print();
                string utskrift = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "PrintToFile"), "dok_*.pdf").Single(f => File.GetLastWriteTime(f) >= start);
                Assert.Contains("Tegning", PrintSystemTests.Pdf.Sider(utskrift).Single());

                viser.RemoveFile();
                // After the PDF is removed, the image adapter is expected to keep zoom 150. Its
                // image must be the 40-pixel-wide bitmap written above.
                Assert.Equal(150, viser.Adapter.ZoomGet());
                Assert.Equal(40, Bildet(viser.Adapter).Width);
            });
        }

        [Fact]
        public void Produktinfo_viser_bilder_og_lenker_gruppert_etter_type()
        {
            string bilde = Fil("bilde.png", sti => new Bitmap(40, 30).Save(sti, System.Drawing.Imaging.ImageFormat.Png));
            var info = new ProductInfo();
            info.Images.Add(new ProductInfoDocumentLink { Url = bilde });
            // The two FDV links are entered on either side of a product-sheet link, so the
            // expected order below proves grouping by type rather than order of entry.
            info.Links.Add(new ProductInfoDocumentLink { Url = "http://localhost/fdv.pdf", Description = "FDV", DocumentType = ProductInfoDocumentType.FDV });
            info.Links.Add(new ProductInfoDocumentLink { Url = "http://localhost/blad.pdf", Description = "Produktblad", DocumentType = ProductInfoDocumentType.Produktblad });
            info.Links.Add(new ProductInfoDocumentLink { Url = "http://localhost/fdv2.pdf", Description = "FDV del 2", DocumentType = ProductInfoDocumentType.FDV });
            Vindu.Vis(() => new ProductInfoViewer(), viser =>
            {
                viser.ProductInfo = info;
                var lenker = Vindu.Finn<XtraScrollableControl>(viser).Controls.Cast<Control>().ToList();
                // Each group is expected as a bold label control with the type's name, followed by
                // hyperlink labels for its links: FDV first, then the product sheet.
                Assert.Equal(new[] { "<b>FDV</b>", "FDV", "FDV del 2", "<b>Produktblad</b>", "Produktblad" },
                    lenker.Select(l => l is HyperlinkLabelControl ? l.Text : ((LabelControl)l).Text));
                // The product image is shown by an embedded FileViewer, so its adapter is polled
                // like the file viewer's above.
                Assert.Equal(40, Bildet(Vindu.Finn<FileViewer>(viser).Adapter).Width);
            });
        }

        [Fact]
        public void Kolonnevelger_velger_kolonnen_som_klikkes()
        {
            var valgt = new List<int>();
            Vindu.Vis(() => new ColumnSelector(), velger =>
            {
                // Every RangeChanged start position is recorded. SetRange below must not add an
                // entry, since afterwards the list is expected to hold only the click's value.
                velger.RangeChanged += (s, e) => valgt.Add(e.StartPos);
                // The semicolon-separated lines become three grid columns, with the second line as
                // row 1.
                velger.Content = new List<string> { "Nr;Navn;Pris", "1;Rør;12,50" };
                velger.SetRange(2, 2);
                var rutenett = Vindu.Finn<DevExpress.XtraGrid.GridControl>(velger);
                Assert.Equal(3, rutenett.ColumnCount);
                Assert.Equal("Rør", rutenett.Rows[1].Cells[1].FormattedValue);
                // Range positions count columns from 1. So SetRange(2, 2) is expected to colour
                // column index 1 AliceBlue, and a click in column index 2 reports start position
                // 3.
                var stil = new DataGridViewCellFormattingEventArgs(1, 0, "Navn", typeof(string), new DataGridViewCellStyle());
                Hendelse(rutenett, "OnCellFormatting", stil);
                Assert.Equal(Color.AliceBlue, stil.CellStyle.BackColor);

                Rectangle celle = rutenett.GetCellDisplayRectangle(2, 1, false);
                // The mouse goes down 5 pixels inside the cell at column 2, row 1.
                Hendelse(rutenett, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, celle.X + 5, celle.Y + 5, 0));
                Assert.Equal(new[] { 3 }, valgt);
                Assert.Equal(2, velger.SelectedColumnIndex);
            });
        }

        [Fact]
        public void Tekstomraade_velges_med_mus_og_settes_fra_koden()
        {
            var valgt = new List<string>();
            Vindu.Vis(() => new TextRangeSelectControl(), velger =>
            {
                velger.RangeChanged += (s, e) => valgt.Add(e.StartPos + "-" + e.EndPos);
                velger.Content = new List<string> { "0001Rør      0012,50", "0002Kobling  0003,20" };
                // Unlike the column selector, this control reports SetRange through RangeChanged,
                // which gives the first recorded entry, 5-11.
                velger.SetRange(5, 11);
                var område = Vindu.Finn<RangeControl>(velger);
                Hendelse(område, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, 10, 0));
                // A drag from x = 8 to half the control's width is expected to give a range
                // starting at 1. Its end depends on the control's width, so only the start is
                // checked.
                Hendelse(område, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, område.Width / 2, 10, 0));
            });
            // These asserts run after Vindu.Vis returns, on the values collected inside the
            // callback.
            Assert.Equal("5-11", valgt[0]);
            Assert.StartsWith("1-", valgt[1]);
        }

        [Fact]
        public void Tekstomraade_med_innhold_foer_visning_zoomes_som_med_innhold_etter()
        {
            var linjer = new List<string> { new string('0', 400) };
            // The same list is assigned once before the control is shown and once after. Both must
            // give the same VisibleRangeScaleFactor.
            Vindu.Vis(() => { var ny = new TextRangeSelectControl(); ny.Content = linjer; return ny; }, velger =>
            {
                double zoom = Vindu.Finn<RangeControl>(velger).VisibleRangeScaleFactor;
                velger.Content = linjer;
                Assert.Equal(Vindu.Finn<RangeControl>(velger).VisibleRangeScaleFactor, zoom);
            });
        }

        [Fact]
        public void Vedleggslisten_viser_filene_og_fjerner_dem()
        {
            string mappe = Tjener.NyMappe();
            Vindu.Vis(() => new Melrefen.CustomForms.UserControls.FileListBox.FileListBox(), liste =>
            {
                foreach (string navn in new[] { "tilbud.pdf", "bilde.png" })
                {
                    File.WriteAllText(Path.Combine(mappe, navn), navn);
                    // The first two files exist on disk. The replacement entry later in the test
                    // does not, and it is still expected to show by name.
                    liste.Items.Add(new System.IO.FileInfo(Path.Combine(mappe, navn)));
                }
                var boks = Vindu.Finn<ImageListBoxControl>(liste);
                Assert.Equal(new[] { "tilbud.pdf", "bilde.png" }, boks.Items.Cast<object>().Select(boks.GetItemText));
                // Each entry is expected to get its own image in the box's image list.
                Assert.Equal(2, boks.ImageList.Images.Count);

                Rectangle første = boks.GetItemRectangle(0);
                // The mouse is moved over the first entry before Delete is pressed, and Delete is
                // expected to remove that entry, tilbud.pdf, from both the list and the box.
                Hendelse(boks, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, første.X + 5, første.Y + 5, 0));
                Hendelse(boks, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal("bilde.png", liste.Items.Single().Name);
                Assert.Equal(new[] { "bilde.png" }, boks.Items.Cast<object>().Select(boks.GetItemText));

                // A replaced entry shows its new file, and a cleared list shows none.
                liste.Items[0] = new System.IO.FileInfo(Path.Combine(mappe, "tegning.dwg"));
                Assert.Equal(new[] { "tegning.dwg" }, boks.Items.Cast<object>().Select(boks.GetItemText));
                liste.Items.Clear();
                Assert.Empty(boks.Items.Cast<object>());
            });
        }

        [Fact]
        public void Oppsett_deler_en_gruppe_i_kolonner()
        {
            var oppsett = new CustomLayoutControl();
            var kolonne = oppsett.RootColumns[0];
            var felt1 = kolonne.AddGroup();
            var felt2 = kolonne.AddGroup();

            // Asking for column 2 of a column with two groups is expected to split it into two
            // subgroups. The existing groups move into the first subgroup. Asking again for column
            // 1 returns that same first subgroup rather than splitting again.
            var andre = oppsett.GetColumn(kolonne, 2);

            var delkolonner = kolonne.Items.Cast<LayoutControlGroup>().ToList();
            Assert.Equal(2, delkolonner.Count);
            Assert.Same(andre, delkolonner[1]);
            Assert.Equal(new BaseLayoutItem[] { felt1, felt2 }, delkolonner[0].Items);
            Assert.Same(oppsett.GetColumn(kolonne, 1), delkolonner[0]);
            // On the root, asking for column 3 is expected to yield the third root column, leaving
            // three root columns in all.
            Assert.Same(oppsett.GetColumn(oppsett.Root, 3), oppsett.RootColumns[2]);
            Assert.Equal(3, oppsett.RootColumns.Count);
        }

        [Fact]
        public void Treet_holder_fast_valget_mens_det_er_laast()
        {
            Vindu.Vis(() => new XpTreeList(), tre =>
            {
                var ordre = tre.AppendNode(new object[] { "Ordre 100" }, null, 100);
                var jobb = tre.AppendNode(new object[] { "Jobb 1" }, ordre, 1, false);
                tre.ExpandAll();
                tre.FocusedNode = ordre;
                // While the selection is locked, moving focus to the child must leave the
                // selection on the order node.
                tre.SelectionLocked = true;
                tre.FocusedNode = jobb;
                Assert.Equal(new[] { ordre }, tre.Selection);

                tre.SelectionLocked = false;
                tre.FocusedNode = ordre;
                tre.FocusedNode = jobb;
                Assert.Equal(new[] { jobb }, tre.Selection);
                // The order node lies before its child in visible order, so the comparison is
                // negative.
                Assert.True(tre.CompareNodesByVisibleIndex(ordre, jobb) < 0);
            });
        }

        [Fact]
        public void Diagrammet_nullstilles_men_beholder_tittelen()
        {
            var serie = new Series("Timer", ViewType.Pie);
            serie.Points.Add(new SeriesPoint("Jan", 10));
            Vindu.Vis(() => new CustomChartControl(ViewType.Pie), diagram =>
            {
                diagram.AddSeries(serie, ViewType.Pie);
                diagram.SetChartName("Timer per måned");
                // Adding a pie series is expected to set its label pattern to argument and value
                // with two decimals.
                Assert.Equal("{A}: {V:N2}", serie.Label.TextPattern);
                // Resetting to a bar chart must remove every series but keep the single title set
                // just above.
                diagram.ResetChart(ViewType.Bar);
                Assert.Empty(diagram.GetChartControl().Series);
                Assert.Equal("Timer per måned", diagram.GetChartControl().Titles.Single().Text);
            });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Tekstredigering_viser_lagreknappene_bare_naar_de_er_slaatt_paa(bool lagreknapper)
        {
            // The flag is set in the initializer, before the control is shown. It must govern the
            // visibility of all four items on the tool strip.
            Vindu.Vis(() => new RichEditFormControl { showSaveButtons = lagreknapper }, redigering =>
            {
                var knapper = Vindu.Finn<ToolStrip>(redigering).Items.Cast<ToolStripItem>();
                Assert.Equal(new[] { lagreknapper, lagreknapper, lagreknapper, lagreknapper }, knapper.Select(k => k.Visible));
            });
        }

        [Fact]
        public void Fargevalg_har_egne_farger_paa_egen_fane()
        {
            Vindu.Vis(() => new CustomColorEdit(), farge =>
            {
                farge.Properties.ColorSource.Add(Color.FromArgb(30, 120, 200));
                farge.Properties.TabName = "Melrefen";
                // This callback is registered before ShowPopup opens the popup. It checks the
                // fourth tab, named by TabName, then selects the list's first colour and presses
                // Enter. After that, farge.Color is expected to be the added colour.
                Vindu.Når(() => Vindu.Åpen<CustomColorEditPopupForm>() != null, () =>
                {
                    var faner = Vindu.Finn<XtraTabControl>(Vindu.Åpen<CustomColorEditPopupForm>());
                    Assert.Equal("Melrefen", faner.TabPages[3].Text);
                    var liste = Vindu.Finn<ColorListBox>(faner.TabPages[3]);
                    liste.SelectedIndex = 0;
                    Hendelse(liste, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                });
                farge.ShowPopup();
                Assert.Equal(Color.FromArgb(30, 120, 200), farge.Color);
            });
        }
    }
}
