/*
 * Helpers that size a control to its content, read the DPI of the report a control belongs to, and
 * map the ReportBorder flags of a ReportAppearance onto DevExpress border sides, both for single
 * controls and for table rows. AddBlankCell appends a filler cell to a row.
 */
using Melrefen.Common.DataSource;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using System.Linq;

namespace PrintSystem
{
  public static class XRControlExtensions
  {
    public static void FitToContent(this XRControl control)
    {
      // Height and width become the largest bottom and right edges among the controls AllControls
      // returns. With none, DefaultIfEmpty yields null and the size becomes 0.
      control.HeightF = control.AllControls<XRControl>().DefaultIfEmpty().Max(c => c?.BottomF ?? 0);
      control.WidthF = control.AllControls<XRControl>().DefaultIfEmpty().Max(c => c?.RightF ?? 0);
      var parent = control.Parent;
      // The resize climbs through each parent until a control has none, so the enclosing
      // containers are resized too.
      if (parent != null)
        FitToContent(parent);
    }

    public static float GetPageDpi(this XRControl control)
    {
      // Any failure, such as a control with no root report, is rethrown as
      // InvalidOperationException with the original as its inner exception.
      try
      {
        var report = control.RootReport;
        // This is the DPI of the graphics page unit used for measuring, which MeasureString
        // converts from.
        return report.PrintingSystem.Graph.PageUnit.ToDpi();
      }
      catch (Exception e)
      {
        throw new InvalidOperationException("XRControl er ikke tilknyttet en rapport.", e);
      }
    }


    public static float GetReportDpi(this XRControl control)
    {
      try
      {
        var report = control.RootReport;
        return report.ReportUnit.ToDpi();
      }
      catch (Exception e)
      {
        throw new InvalidOperationException("XRControl er ikke tilknyttet en rapport.", e);
      }
    }
    public static void SetAppearance(this XRControl control, ReportAppearance appearance)
    {
      // A null Font leaves the control's font as it is. Colors and borders are always overwritten,
      // so any border missing from the appearance is removed.
      if (appearance.Font != null)
        control.Font = appearance.Font;
      control.ForeColor = appearance.ForegroundColor;
      control.BackColor = appearance.BackgroundColor;
      BorderSide newBorders = BorderSide.None;
      if ((appearance.Borders & ReportBorder.Bottom) == ReportBorder.Bottom)
        newBorders |= BorderSide.Bottom;
      if ((appearance.Borders & ReportBorder.Left) == ReportBorder.Left)
        newBorders |= BorderSide.Left;
      if ((appearance.Borders & ReportBorder.Right) == ReportBorder.Right)
        newBorders |= BorderSide.Right;
      if ((appearance.Borders & ReportBorder.Top) == ReportBorder.Top)
        newBorders |= BorderSide.Top;
      control.Borders = newBorders;
    }
  }

  public static class XRTableCellCollectionExtensions
  {
    public static XRTableCell AddBlankCell(this XRTableCellCollection collection, Color backColor, BorderSide borders, float colWidth)
    {
      XRTableCell blankCell = new XRTableCell();
      collection.Add(blankCell);
      blankCell.Borders = borders;
      // A no-break space gives the cell text instead of an empty string.
      blankCell.Text = "\u00a0";
      // Passing Black leaves the cell's BackColor unset.
      if (backColor != Color.Black)
        blankCell.BackColor = backColor;
      blankCell.WidthF = colWidth;
      return blankCell;
    }
    public static void SetAppearance(this XRTableRow row, ReportAppearance appearance)
    {
      // Outer left and right borders on a row go only to the edge cells. Every cell gets top and
      // bottom as flagged, and left and right as well when Vertical is set.
      ReportBorder outerBorders = ReportBorder.Left | ReportBorder.Top | ReportBorder.Right | ReportBorder.Bottom;
      BorderSide sideBorders = BorderSide.None;
      if (appearance.Borders.HasFlag(outerBorders))
        sideBorders |= BorderSide.Bottom | BorderSide.Top;
      if (appearance.Borders.HasFlag(ReportBorder.Bottom))
        sideBorders |= BorderSide.Bottom;
      if (appearance.Borders.HasFlag(ReportBorder.Top))
        sideBorders |= BorderSide.Top;
      if (appearance.Borders.HasFlag(ReportBorder.Vertical))
        sideBorders |= BorderSide.Left | BorderSide.Right;
      foreach (var cell in row.Cells)
      {
        ((XRTableCell)cell).Borders = sideBorders;
      }
      // With all four outer flags and no Vertical, a three-cell row gets Top|Bottom on every cell,
      // plus Left on the first cell and Right on the last.
      if (appearance.Borders.HasFlag(outerBorders) && row.Cells.Count > 0)
      {
        row.Cells[0].Borders |= BorderSide.Left;
        row.Cells[row.Cells.Count - 1].Borders |= BorderSide.Right;
      }
      // Unlike the XRControl overload, Font is assigned even when the appearance's Font is null.
      row.Font = appearance.Font;
      row.ForeColor = appearance.ForegroundColor;
      row.BackColor = appearance.BackgroundColor;
    }
  }
}
