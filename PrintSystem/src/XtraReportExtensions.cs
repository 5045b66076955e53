/*
 * Report-level helpers for printable width, text measurement in report units and a standard cell
 * padding.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using System.Text;

namespace PrintSystem
{
  public static class XtraReportExtensions
  {
    public static float GetPrintableWidth(this XtraReport report)
    {
      return report.PageWidth - report.Margins.Left - report.Margins.Right;
    }

    public static SizeF MeasureString(this XtraReport report, string text, Font font)
    {
      // Measures in the printing graph's page unit, then converts to the report's unit so the
      // result matches WidthF values.
      return GraphicsUnitConverter.Convert(report.PrintingSystem.Graph.MeasureString(text, font), report.GetPageDpi(), report.GetReportDpi());
    }

    public static PaddingInfo GetDefaultPadding(this XtraReport report)
    {
      // 10 left and right and 0 top and bottom at 254 dpi, which is 1 mm on each side in tenths of
      // a millimetre.
      return new PaddingInfo(10, 10, 0, 0, 254);
    }
  }
}
