/*
 * Builds a detail report band that lays out a columned table from an ISpesDataSource: an optional
 * RTF preamble, a column header repeated on every page, a subreport for the rows, a sum row and a
 * block of report totals. The constructor builds no layout itself; it only hooks
 * DataSourceDemanded, and each time data is demanded the bands are cleared and rebuilt in a fixed
 * order. The list of HierarkialSummary objects is shared between the sum row and the
 * SpesItemReport subreport, with one entry for each column that has ShowTotal, matched by
 * position. The totals block reads its numbers by reflection from the single ISpesTotals object
 * bound as this band's data source.
 */
using Melrefen.Common.DataSource;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PrintSystem
{
  public class SpesReport : DetailReportBand
  {
    public SpesReportSettings Settings { get; set; } = new SpesReportSettings();
    private ISpesDataSource m_DataSource;
    private GroupHeaderBand m_HeaderSection;
    private ReportFooterBand m_ReportFooter;
    private DetailBand m_DetailSection;
    private GroupFooterBand m_GroupFooter;
    private ReportHeaderBand m_PreambleSection;
    /// <summary>
    /// One entry per ShowTotal column, in column order. The sum row finds its entry by counting
    /// those columns in the same order, and this same list object is handed to the subreport.
    /// </summary>
    private List<HierarkialSummary> m_TotalSummaries = new List<HierarkialSummary>();

    public SpesReport(XtraReport parent, ISpesDataSource dataSource, ISpesTotals totals)
    {
      // The band attaches itself to the parent here, so callers do not add it themselves.
      parent.Bands.Add(this);
      m_DataSource = dataSource;
      var totalsCollection = new List<ISpesTotals>();
      totalsCollection.Add(totals);

      // Wrapping the single totals object in a one-item list makes the band run once, and
      // GetCurrentRow in the footer then returns that object.
      DataSource = totalsCollection;

      DataSourceDemanded +=
                (s, e) =>
                {
                // Data is demanded again for each document created, so bands and totals start anew.
                Bands.Clear();
                // The list is cleared in place rather than replaced, so it keeps its identity. It
                // must be refilled before the detail section passes it to the subreport and before
                // the sum row indexes it at print time.
                m_TotalSummaries.Clear();
                InitTotalSummaries();
                InitHeaderSection();
                InitDetailSection();
                InitFooterSection();
              };

    }


    private void InitTotalSummaries()
    {
      foreach (var col in m_DataSource.Columns)
      {
        if (col.ShowTotal)
        {
          var summary = new HierarkialSummary();
          m_TotalSummaries.Add(summary);
        }
      }
    }

    private void InitFooterSection()
    {


      InitAutoSummaries();
      InitReportTotals();
    }

    private void InitReportTotals()
    {
      m_ReportFooter = new ReportFooterBand();
      Bands.Add(m_ReportFooter);
      // The totals table is built at print time, when the current row is the totals object, not
      // when the bands are built.
      m_ReportFooter.BeforePrint +=
                (s, e) =>
                {
                  if (Settings != null)
                  {
                    XRTable totalsTable = new XRTable();
                    m_ReportFooter.Controls.Add(totalsTable);
                    totalsTable.BeginInit();

                    float maxLen = 0;
                    if (Settings.Totals.Count > 0)
                      maxLen = (from t in Settings.Totals select RootReport.MeasureString(t.Caption, t.Font).Width).Max();

                    // Totals print in the order of their Type enum value.
                    var orderedTotals = from t in Settings.Totals
                                        orderby t.Type
                                        select t;


                    foreach (var total in orderedTotals)
                    {
                      var item = GetCurrentRow();
                      // Reads the property whose name equals the Type value. It must hold a
                      // decimal, because the value is unboxed with a decimal cast; a missing
                      // property or a zero value leaves that total out.
                      PropertyInfo info = item.GetType().GetProperty(total.Type.ToString());
                      if (info != null && ((decimal)info.GetValue(item)) != 0)
                      {
                        XRTableRow row = new XRTableRow();
                        totalsTable.Rows.Add(row);
                        row.Font = total.Font;
                        row.ForeColor = total.ForegroundColor;

                        XRTableCell nameCell = new XRTableCell();
                        row.Cells.Add(nameCell);

                        nameCell.WidthF = maxLen;
                        nameCell.Text = total.Caption;
                        nameCell.TextAlignment = TextAlignment.MiddleLeft;

                        XRTableCell valCell = new XRTableCell();
                        row.Cells.Add(valCell);

                        valCell.Text = string.Format("{0:N2}", info.GetValue(item));
                        // Each value cell first gets the width of its own formatted text; the loop
                        // below widens all of them to the widest one.
                        valCell.WidthF = RootReport.MeasureString(valCell.Text, total.Font).Width;
                        valCell.TextAlignment = TextAlignment.MiddleRight;
                      }
                    }

                    // With no rows the width stays 0 and the loop below does nothing.
                    float maxColLen = 0;
                    if (totalsTable.Rows.Count > 0)
                      maxColLen = (from r in totalsTable.Rows.OfType<XRTableRow>()
                                    select r.Cells[1]).Max(r => r.WidthF);

                    foreach (var row in totalsTable.Rows.OfType<XRTableRow>().Select(r => r.Cells[1]))
                    {
                      row.WidthF = maxColLen;
                    }
                    totalsTable.AdjustSize();
                    totalsTable.EndInit();
                  }
                };
    }

    private void InitAutoSummaries()
    {
      m_GroupFooter = new GroupFooterBand();
      Bands.Add(m_GroupFooter);
      XRTable summaryTable = new XRTable();
      m_GroupFooter.Controls.Add(summaryTable);
      summaryTable.BeginInit();
      XRTableRow summaryRow = new XRTableRow();
      summaryTable.Rows.Add(summaryRow);
      // Set when the first Text column is met, so only that column gets the Sum caption.
      bool firstTextCol = false;
      int currentSummaryIndex = 0;
      foreach (var col in m_DataSource.Columns)
      {
        XRTableCell summaryCell = new XRTableCell();
        summaryRow.Cells.Add(summaryCell);
        summaryCell.Padding = this.RootReport.GetDefaultPadding();
        // Width and padding follow the header cells made in InitColumnsFromDataSource, so each sum
        // cell sits under its header.
        summaryCell.WidthF = col.Width + summaryCell.Padding.Left + summaryCell.Padding.Right;
        summaryCell.TextAlignment = col.Alignment;
        if (!firstTextCol && col.FieldType == FieldType.Text)
        {
          summaryCell.Text = "Sum";
          firstTextCol = true;
        }
        if (col.ShowTotal)
        {
          // The index is copied to a local so that each closure keeps its own value instead of the
          // counter's final one.
          int currentIndex = currentSummaryIndex++;
          // The text is filled in when the cell prints, from the summary's value at that moment.
          summaryCell.PrintOnPage +=
                      (s, e) =>
                      {
                        string formatString = col.FieldType.GetDefaultFormatString(col.DecimalCount);
                        summaryCell.Text = string.Format(formatString, m_TotalSummaries[currentIndex].GetSummary());
                      };
        }
      }
      summaryTable.AdjustSize();
      summaryTable.EndInit();
    }

    private void InitDetailSection()
    {
      m_DetailSection = new DetailBand();
      Bands.Add(m_DetailSection);
      m_DetailSection.HeightF = 1f;
      var subReport = new XRSubreport();
      m_DetailSection.Controls.Add(subReport);
      // The subreport gets the same data source and the shared summary list.
      subReport.ReportSource = new SpesItemReport(m_DataSource, null, m_TotalSummaries);
    }

    private void AddRtfSubSection(Band parentBand, string rtf, bool addPageBreak)
    {
      SubBand subBand = new SubBand();
      parentBand.SubBands.Add(subBand);
      XRRichText subBandText = new XRRichText();
      subBand.Controls.Add(subBandText);
      // The text spans the printable width: the page width less the left and right margins.
      subBandText.WidthF = RootReport.PageWidth - RootReport.Margins.Left - RootReport.Margins.Right;
      subBandText.Rtf = rtf;
      subBand.HeightF = 1f;
      if (addPageBreak)
        subBand.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
    }

    private void AddRtfSection(Band parentBand, string rtf)
    {
      // The RTF string is written to a stream and loaded into a document server so it can be
      // searched and cut into ranges.
      MemoryStream stream = new MemoryStream();
      StreamWriter writer = new StreamWriter(stream);
      writer.Write(rtf);
      writer.Flush();
      stream.Position = 0;
      DevExpress.XtraRichEdit.RichEditDocumentServer preambleTextServer = new DevExpress.XtraRichEdit.RichEditDocumentServer();
      preambleTextServer.LoadDocument(stream, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
      writer.Close();
      stream.Close();
      // Character 12 is the form feed that marks a page break in the document text, and the text
      // is split at each one.
      var pageBreakSearch = preambleTextServer.Document.FindAll(((char)12).ToString(), SearchOptions.None);
      DocumentPosition lastPos = preambleTextServer.Document.Paragraphs[0].Range.Start;
      foreach (var rr in pageBreakSearch)
      {
        // Each piece runs from the end of the previous break, or from the document start, up to
        // the next break, so the break character itself is left out.
        var subRange = preambleTextServer.Document.CreateRange(lastPos, rr.Start.ToInt() - lastPos.ToInt());
        AddRtfSubSection(parentBand, preambleTextServer.Document.GetRtfText(subRange), true);
        lastPos = rr.End;
      }
      // The trailing piece runs to the end of the last paragraph and gets no page-break flag; with
      // two breaks this yields three sub bands flagged true, true, false.
      var lastParaRange = preambleTextServer.Document.CreateRange(lastPos, preambleTextServer.Document.Paragraphs[preambleTextServer.Document.Paragraphs.Count - 1].Range.End.ToInt() - lastPos.ToInt());
      AddRtfSubSection(parentBand, preambleTextServer.Document.GetRtfText(lastParaRange), false);
    }

    private void InitHeaderSection()
    {
      // The preamble band is added only when there is preamble RTF.
      if (!string.IsNullOrEmpty(m_DataSource.PreambleRtf))
      {
        m_PreambleSection = new ReportHeaderBand();
        Bands.Add(m_PreambleSection);
        AddRtfSection(m_PreambleSection, m_DataSource.PreambleRtf);
      }
      m_HeaderSection = new GroupHeaderBand();
      Bands.Add(m_HeaderSection);
      m_HeaderSection.HeightF = 1f;
      m_HeaderSection.RepeatEveryPage = true;
      m_HeaderSection.GroupUnion = GroupUnion.None;
      XRTable headerTable = new XRTable();
      m_HeaderSection.Controls.Add(headerTable);
      headerTable.BeginInit();
      XRTableRow headerRow = new XRTableRow();
      headerTable.Rows.Add(headerRow);
      InitColumnsFromDataSource(headerRow);
      // Appearance is applied after the cells exist, because the row overload sets borders on the
      // cells already in the row.
      headerRow.SetAppearance(Settings.TableHeaderAppearance);
      headerTable.AdjustSize();
      headerTable.EndInit();
    }

    private void InitColumnsFromDataSource(XRTableRow headerRow)
    {
      foreach (var col in m_DataSource.Columns)
      {
        XRTableCell headerCell = new XRTableCell();
        headerRow.Cells.Add(headerCell);
        headerCell.Text = col.Caption;
        headerCell.TextAlignment = col.Alignment;
        // Each cell gets a fresh padding, and its width is the column width plus the left and
        // right padding; for example, 500 plus 10 and 10 gives 520.
        PaddingInfo padding = this.RootReport.GetDefaultPadding();
        headerCell.WidthF = col.Width + padding.Left + padding.Right;
        headerCell.Padding = padding;
        headerCell.CanGrow = false;
      }
    }
  }
}
