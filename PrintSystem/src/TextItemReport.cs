/*
 * Prints a collection of IDataSourceTextItem, giving each item a one-column table with two rows:
 * the plain Text, then the Rtf as rich text. Each row is cancelled at print time when its value is
 * null or empty, so an item shows only the parts it has. The parent appearance styles both rows,
 * and an item's own TextAppearance restyles the text cell as it prints.
 */
using Melrefen.Common.DataSource;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Drawing;

namespace PrintSystem
{
  public class TextItemReport : DevExpress.XtraReports.UI.XtraReport
  {
    private ReportAppearance m_ParentAppearance;
    private DetailBand m_DetailBand = new DetailBand();
    private float m_Width;

    public TextItemReport(ICollection<IDataSourceTextItem> dataSource, ReportAppearance parentAppearance, float width)
    {
      m_ParentAppearance = parentAppearance;
      m_Width = width;
      DataSource = dataSource;

      BeginUpdate();

      // Widths, including the width passed in, are in tenths of a millimetre.
      ReportUnit = ReportUnit.TenthsOfAMillimeter;
      Bands.AddRange(new Band[] { m_DetailBand });
      m_DetailBand.HeightF = 1f;
      m_DetailBand.CanShrink = true;

      EndUpdate();

      // The table is built after EndUpdate, once the detail band is in the report.
      Init();

    }

    private void Init()
    {
      // Add single cell
      XRTable singleCell = new XRTable();
      m_DetailBand.Controls.Add(singleCell);
      singleCell.BeginInit();
      XRTableRow textCellRow = new XRTableRow();
      singleCell.Rows.Add(textCellRow);
      // Aqua shows only when no parent appearance is given, because the row SetAppearance below
      // overwrites BackColor.
      textCellRow.BackColor = Color.Aqua;
      XRTableCell plainTextCell = new XRTableCell();
      textCellRow.Cells.Add(plainTextCell);
      plainTextCell.DataBindings.Add("Text", DataSource, "Text");
      plainTextCell.WidthF = m_Width;
      plainTextCell.Padding = this.GetDefaultPadding();
      //Initialize Cell Appearance
      textCellRow.BeforePrint += (s, e) =>
      {
        IDataSourceTextItem ds = GetCurrentRow() as IDataSourceTextItem;
        // Cancelling hides the row for items with no Text, and also when the current row is not an
        // IDataSourceTextItem.
        e.Cancel = string.IsNullOrEmpty(ds?.Text);
      };
      plainTextCell.BeforePrint += (s, e) =>
      {
        IDataSourceTextItem ds = GetCurrentRow() as IDataSourceTextItem;
        if (ds?.TextAppearance != null)
        {
          // The item's appearance is applied on each print; the cell keeps its Font when that
          // appearance has none.
          plainTextCell.SetAppearance(ds.TextAppearance);
        }
      };
      // Add second cell
      XRTableRow subtitleRow = new XRTableRow();
      singleCell.Rows.Add(subtitleRow);
      XRTableCell subtitleRowCell1 = new XRTableCell();
      subtitleRow.Cells.Add(subtitleRowCell1);
      subtitleRowCell1.Padding = this.GetDefaultPadding();
      XRRichText subtitleRowText = new XRRichText();
      subtitleRowCell1.Controls.Add(subtitleRowText);
      subtitleRowCell1.WidthF = m_Width;
      subtitleRowText.WidthF = m_Width;
      subtitleRowText.DataBindings.Add("Rtf", DataSource, "Rtf");
      //Ini Subtitle appearance
      if (m_ParentAppearance != null)
      {
        subtitleRow.SetAppearance(m_ParentAppearance);
        textCellRow.SetAppearance(m_ParentAppearance);
      }
      subtitleRow.BeforePrint +=
                  (s, e) =>
                  {
                    IDataSourceTextItem ds = GetCurrentRow() as IDataSourceTextItem;
                    e.Cancel = string.IsNullOrEmpty(ds?.Rtf);
                  };
      singleCell.AdjustSize();
      singleCell.EndInit();
    }

  }
}
