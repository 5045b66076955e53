/*
 * Holds report settings: a header appearance plus a list of total definitions, each with a type,
 * caption, font and colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Melrefen.Common.DataSource;

namespace PrintSystem {
	public class ReportTotal {
		public ReportTotalType Type { get; set; }
		public string Caption { get; set; }
		public Font Font { get; set; }
		public Color ForegroundColor { get; set; }
	}

	public class ReportTotals : List<ReportTotal> { 
		public ReportAppearance Appearance { get; set; }
		/// <summary>
		/// Creates the total, appends it and returns it so the caller can set its font and colour.
		/// </summary>
		public ReportTotal Add(ReportTotalType type, string caption) {
			ReportTotal total;
			Add(total = new ReportTotal() { Type = type, Caption = caption });
			return total;
		}
	}

	public class SpesReportSettings {
		public ReportAppearance TableHeaderAppearance { get; set; }
		public ReportTotals Totals { get; } = new ReportTotals();
	}
}
