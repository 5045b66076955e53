/*
 * Test helpers for the print system. Pdf opens a written PDF with PdfSharp and returns each page's
 * text, operator names or XObject count. Bruker answers, from a Windows Forms timer, the windows
 * that a print job opens, and logs what they showed. Kolonner, SpesPost, Spesifikasjon and Summer
 * are in-memory implementations of the data-source and totals interfaces, so a job can be given
 * rows without a server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrefen.Common.DataSource;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;

namespace Melrefen.Tests.PrintSystemTests
{
    /// <summary>Reads back what a PDF shows: the text objects of each page, and its images.</summary>
    static class Pdf
    {
        /// <summary>
        /// Each page becomes one string: its text strings joined by newlines, in content order.
        /// </summary>
        public static List<string> Sider(string fil)
        {
            using (var dok = PdfReader.Open(fil, PdfDocumentOpenMode.Import))
                return dok.Pages.Cast<PdfPage>().Select(s => string.Join("\n", Tekster(ContentReader.ReadContent(s)))).ToList();
        }

        public static int Bilder(string fil, int side)
        {
            using (var dok = PdfReader.Open(fil, PdfDocumentOpenMode.Import))
                return dok.Pages[side].Resources.Elements.GetDictionary("/XObject")?.Elements.Count ?? 0;
        }

        /// <summary>The drawing operators of a page, in order.</summary>
        public static List<string> Operatorer(string fil, int side)
        {
            using (var dok = PdfReader.Open(fil, PdfDocumentOpenMode.Import))
                return Operatorer(ContentReader.ReadContent(dok.Pages[side])).ToList();
        }

        /// <summary>
        /// Walks depth-first and yields only operator names. Operands are not visited.
        /// </summary>
        static IEnumerable<string> Operatorer(CObject o)
        {
            if (o is COperator op)
                return new[] { op.OpCode.Name };
            return o is CSequence seq ? seq.SelectMany(Operatorer) : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Collects strings found anywhere inside operators' operands and nested sequences. Other
        /// objects add nothing.
        /// </summary>
        static IEnumerable<string> Tekster(CObject o)
        {
            if (o is CString s)
                return new[] { s.Value };
            if (o is COperator op)
                return op.Operands.SelectMany(Tekster);
            return o is CSequence seq ? seq.SelectMany(Tekster) : Enumerable.Empty<string>();
        }

        public static string NyMappe()
        {
            // Every call gets its own folder under printsystem-tests.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "printsystem-tests", Guid.NewGuid().ToString("N"))).FullName;
        }
    }

    /// <summary>
    /// Answers the windows a job opens, as its user would: Escape in the preview, the named button
    /// in a message box; other windows are closed. Logs what each window showed.
    /// </summary>
    class Bruker : IDisposable
    {
        public readonly List<string> Logg = new List<string>();
        /// <summary>
        /// This is the Windows Forms timer, so it ticks on the thread that creates the Bruker, and
        /// only while that thread processes messages.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 300 };

        public Bruker(string knapp)
        {
            timer.Tick += (s, e) =>
            {
                // The list is copied first, because answering or closing a form changes
                // Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    var kontroller = Alle(f).ToList();
                    // Each line is type name, title, number of picture boxes, then the toolbar
                    // item texts comma-joined, e.g. "Form1: Utskrift 1 Skriv ut,Lukk".
                    Logg.Add(f.GetType().Name + ": " + f.Text + " " + kontroller.OfType<PictureBox>().Count() + " " +
                             string.Join(",", kontroller.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Select(i => i.Text)));
                    // Removing "&" drops mnemonic markers, so "&Ja" matches "Ja".
                    var svar = kontroller.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == knapp);
                    if (svar != null)
                        svar.PerformClick();
                    else if (f is DevExpress.XtraPrinting.Preview.PrintPreviewRibbonFormEx)
                        typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                       .Invoke(f, new object[] { new KeyEventArgs(Keys.Escape) });
                    else
                        f.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Pre-order: each child comes before its own descendants.
        /// </summary>
        static IEnumerable<Control> Alle(Control c)
        {
            foreach (Control barn in c.Controls)
                foreach (Control x in new[] { barn }.Concat(Alle(barn)))
                    yield return x;
        }

        public void Dispose()
        {
            // After this, no window gets answered.
            timer.Dispose();
        }
    }

    class Kolonner : IRegisterColumnDescriptor
    {
        public List<BrowseDataSourceColumn> Liste = new List<BrowseDataSourceColumn>();
        public IEnumerable<BrowseDataSourceColumn> Columns => Liste;
        /// <summary>
        /// Both filters keep Liste's order, not the order of SortFields or GroupOptions.
        /// </summary>
        public IEnumerable<BrowseDataSourceColumn> SortColumns => Liste.Where(k => SortFields.Contains(k.ColumnId));
        /// <summary>
        /// A column counts when any group option's FeltId contains its id.
        /// </summary>
        public IEnumerable<BrowseDataSourceColumn> GroupColumns => Liste.Where(k => GroupOptions.Any(g => g.FeltId.Contains(k.ColumnId)));
        public BrowseGroupOptionCollection GroupOptions { get; } = new BrowseGroupOptionCollection();
        public BindingList<int> SortFields { get; } = new BindingList<int>();

        public static BrowseDataSourceColumn Kolonne(int id, string tittel, Type type, FieldType felt, bool total = false)
        {
            // Every column gets width 300 and two decimals.
            return new BrowseDataSourceColumn { ColumnId = id, Caption = tittel, DataType = type, FieldType = felt, Width = 300, ShowTotal = total, DecimalCount = 2 };
        }

        /// <summary>
        /// Each value gets a matching Visible entry of true, so the two lists stay the same length.
        /// The row itself is returned so it can be built inline.
        /// </summary>
        public static T Rad<T>(T rad, params object[] verdier) where T : BrowseDataSourceItem
        {
            foreach (object v in verdier)
            {
                rad.ColumnValues.Add(v);
                rad.Visible.Add(true);
            }
            return rad;
        }
    }

    class SpesPost : BrowseDataSourceItem, ISpesDataSourceItem
    {
        public SpesItemType ItemType { get; set; }
        public List<SpesPost> Under = new List<SpesPost>();
        public bool HasSubLevel => Under.Count > 0;
        /// <summary>
        /// The sub-level copies the parent's column list and uses Under as its rows.
        /// </summary>
        public ISpesDataSource CreateSubLevelDataSource(ISpesDataSource parent) => new Spesifikasjon { Kolonner = parent.Columns.ToList(), Poster = Under };
    }

    class Spesifikasjon : ISpesDataSource
    {
        public List<BrowseDataSourceColumn> Kolonner;
        public List<SpesPost> Poster;
        public IEnumerable<BrowseDataSourceColumn> Columns => Kolonner;
        public string PreambleRtf { get; set; }

        public DataTable ToDataTable()
        {
            var tabell = new DataTable();
            foreach (var k in Kolonner)
                tabell.Columns.Add(k.ColumnId.ToString(), k.DataType);
            // The extra last column carries the post itself.
            tabell.Columns.Add("_DataSourceItem", typeof(object));
            foreach (var p in Poster)
                tabell.Rows.Add(p.ColumnValues.ToArray().Concat(new object[] { p }).ToArray());
            return tabell;
        }
    }

    public class Summer : ISpesTotals
    {
        public decimal SumEksMva { get; set; }
        public decimal Mva { get; set; }
        public decimal SumInklMva { get; set; }
    }
}
