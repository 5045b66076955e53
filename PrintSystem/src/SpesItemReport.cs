/*
 * Builds a DevExpress report for one level of a hierarchical item list and nests copies of itself
 * for sub-levels. Items become DataTable rows whose _DataSourceItem column holds the item object.
 * Each section's BeforePrint handler reads that object and cancels itself by item type, so one
 * detail band serves plain lines, texts, composite items and page breaks. A group header shows the
 * parent item's columns, texts and custom totals, which roll up through HierarkialSummary trees
 * shared with nested reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.Data;
using System.Drawing;
using DevExpress.Data.Filtering;
using Melrefen.Common.DataSource;
using DevExpress.XtraRichEdit;
using System.Drawing.Printing;

namespace PrintSystem {
	/// <summary>
	/// Node of a running-total tree. GetSummary returns this node's own total plus every
	/// descendant's, e.g. own 2 with children holding 5 and 3 gives 10. Reset clears only this
	/// node's own total, not the children's.
	/// </summary>
	public class HierarkialSummary {
		decimal levelSummary;
		public List<HierarkialSummary> Children { get; } = new List<HierarkialSummary>();
		public decimal GetSummary() {
			return Children.Sum(c => c.GetSummary()) + levelSummary;
		}
		public void Reset() {
			levelSummary = 0;
		}
		public void Add(decimal value) {
			levelSummary += value;
		}
	}

	public class SpesItemReport : XtraReport {
		ISpesDataSource m_DataSource;
		ISpesDataSourceItem m_HeaderValues;
		List<HierarkialSummary> m_Summaries = new List<HierarkialSummary>();
		/// <summary>
		/// Nodes of the enclosing report; null for a top-level report, which then gets no summary
		/// nodes.
		/// </summary>
		List<HierarkialSummary> m_ParentSummaries;

		XRTable m_ItemSections;
		XRTableRow m_VarelinjeSection;
		XRSubreport m_RichTextSection;
		XRTable m_CompositeHeaderSection;
		XRSubreport m_CompositeChildrenSection;
		XRPageBreak m_PageBreakSection;

		DetailBand m_DetailBand = new DetailBand();
		GroupHeaderBand m_HeaderBand = new GroupHeaderBand();
		GroupFooterBand m_FooterBand = new GroupFooterBand();

		/// <summary>
		/// Band setup and data binding run inside BeginUpdate/EndUpdate. Init runs afterwards
		/// because the controls it builds need DataSource and the header values already set.
		/// </summary>
		public SpesItemReport(ISpesDataSource dataSource, ISpesDataSourceItem headerValues, List<HierarkialSummary> parentSummaries) {
			BeginUpdate();
			ReportUnit = ReportUnit.TenthsOfAMillimeter;
			Bands.AddRange(new Band[] { m_DetailBand, m_HeaderBand, m_FooterBand });
			m_DetailBand.HeightF = 1;
			m_DetailBand.CanShrink = true;
			m_HeaderBand.HeightF = 1;
			m_FooterBand.HeightF = 1;
			m_DataSource = dataSource;
			DataSource = m_DataSource.ToDataTable();
			m_HeaderValues = headerValues;
			m_ParentSummaries = parentSummaries;
			EndUpdate();
			Init();
		}
		/// <summary>
		/// The order is required: summary nodes must exist before column cells index into them, the
		/// item table must be sized before rich-text rows copy its width, and the rich-text
		/// subreport must exist before the children subreport is placed below it.
		/// </summary>
		public void Init() {
			this.m_ItemSections = new XRTable();
			this.m_DetailBand.Controls.Add(this.m_ItemSections);
			this.m_ItemSections.CanShrink = true;
			this.m_ItemSections.BeginInit();

			// VAREAjour
			this.m_VarelinjeSection = new XRTableRow();
			this.m_ItemSections.Rows.Add(this.m_VarelinjeSection);
			InitSummaries();
			InitVareLinjeSection();
			m_ItemSections.AdjustSize();

			// RECEPTUR 
			InitRichTextSection();

			// Tilsatser 
			InitCompositeItemSections();

			// PAGEBREAKER
			InitPageBreakSection();

			m_ItemSections.AdjustSize();
			this.m_ItemSections.EndInit();
		}

		private void InitPageBreakSection() {
			this.m_PageBreakSection = new XRPageBreak();
			this.m_DetailBand.Controls.Add(m_PageBreakSection);
			m_PageBreakSection.BeforePrint += (s, e) => {
				ISpesDataSourceItem myValues = this.GetCurrentDataSourceItem();
				if (myValues == null || myValues.ItemType != SpesItemType.PageBreak)
					e.Cancel = true;
			};
		}

		/// <summary>
		/// Creates one node per parent node and attaches it as that parent's child, so this
		/// report's m_Summaries lines up index by index with the parent's list.
		/// </summary>
		void InitSummaries() {
            if (m_ParentSummaries != null)
            {
                foreach(var br in m_ParentSummaries)
                {
                    var hs = new HierarkialSummary();
                    m_Summaries.Add(hs);
                    br.Children.Add(hs);
                }
            }
        }

		private void InitCompositeItemSections() {
			this.InitCompositeHeaderSection();
			this.InitCompositeChildrenSection();
		}

		XRTableCell AddSpesDataSourceTextTextRow(XRTable parent) {
			var newRow = new XRTableRow();
			parent.Rows.Add(newRow);
			var cell = new XRTableCell();
			newRow.Cells.Add(cell);
			return cell;
		}
		/// <summary>
		/// Adds a one-cell row holding a rich-text control as wide as the item table, so
		/// m_ItemSections must already be sized.
		/// </summary>
		XRRichText AddSpesDataSourceTextRtfRow(XRTable parent) {
			var newRow = new XRTableRow();
			parent.Rows.Add(newRow);
			var cell = new XRTableCell();
			newRow.Cells.Add(cell);
			var rtf = new XRRichText();
			cell.Controls.Add(rtf);
			rtf.WidthF = this.m_ItemSections.WidthF;
			rtf.Padding = this.GetDefaultPadding();
			cell.WidthF = rtf.WidthF;
			return rtf;
		}

		/// <summary>
		/// Plain text and RTF each get their own row when non-empty. The row takes the header
		/// item's appearance, and a plain-text cell then applies its own text appearance on top.
		/// For RTF, Parent.Parent is the row.
		/// </summary>
		void AddSpesDataSourceItemTextRow(IDataSourceTextItem text) {
			if (!string.IsNullOrEmpty(text.Text)) {
				var textLabel = AddSpesDataSourceTextTextRow(m_CompositeHeaderSection);
				textLabel.Text = text.Text;
				textLabel.Parent.SetAppearance(this.m_HeaderValues.Appearance);
				textLabel.SetAppearance(text.TextAppearance);
			}
			if (!string.IsNullOrEmpty(text.Rtf)) {
				var rtf = AddSpesDataSourceTextRtfRow(m_CompositeHeaderSection);
				rtf.Rtf = text.Rtf;
				rtf.Parent.Parent.SetAppearance(this.m_HeaderValues.Appearance);
			}
		}

		void InitCompositeRichSection() {
			if (m_HeaderValues != null)
				foreach (var text in m_HeaderValues.Texts)
					AddSpesDataSourceItemTextRow(text);
		}
		protected virtual void InitCompositeChildrenSection() {
			this.m_CompositeChildrenSection = new XRSubreport();
			this.m_DetailBand.Controls.Add(this.m_CompositeChildrenSection);
			this.m_CompositeChildrenSection.TopF = m_RichTextSection.BottomF + 1;
			this.m_CompositeChildrenSection.CanShrink = true;
			// Only items with a sub-level print here. Each gets a nested SpesItemReport over its
			// sub-level data, with the item as header and this report's nodes as parents, so its
			// totals roll up into this level.
			this.m_CompositeChildrenSection.BeforePrint += (s, e) => {
				var values = this.GetCurrentDataSourceItem();
				this.m_CompositeChildrenSection.LocationF = new PointF(0, m_RichTextSection.BottomF);
				if (values != null && values.HasSubLevel) {
					var subLevel = values.CreateSubLevelDataSource(m_DataSource);
					var subReport = new SpesItemReport(subLevel, values, m_Summaries);
					this.m_CompositeChildrenSection.ReportSource = subReport;
				} else
					e.Cancel = true;
			};
		}
		protected virtual void InitCompositeHeaderSection() {
			this.m_CompositeHeaderSection = new XRTable();
			this.m_HeaderBand.Controls.Add(m_CompositeHeaderSection);
			this.m_CompositeHeaderSection.BeginInit();
			this.m_CompositeHeaderSection.BackColor = Color.Beige;
			var headerRow = new DevExpress.XtraReports.UI.XRTableRow();
			this.m_CompositeHeaderSection.Rows.Add(headerRow);
			InitColumnsFromDataSource(headerRow, m_HeaderValues);
			InitCompositeRichSection();

			this.m_CompositeHeaderSection.AdjustSize();
			this.m_CompositeHeaderSection.EndInit();
			// Shown only when this report has header values that are a non-Normal item with a
			// sub-level.
			this.m_CompositeHeaderSection.BeforePrint += (s, e) => {
				var values = this.GetCurrentDataSourceItem();
				if (this.m_HeaderValues == null || this.m_HeaderValues.ItemType == SpesItemType.Normal || !this.m_HeaderValues.HasSubLevel)
					e.Cancel = true;
			};
		}
		protected virtual void InitRichTextSection() {
			this.m_RichTextSection = new XRSubreport();
			this.m_DetailBand.Controls.Add(this.m_RichTextSection);
			this.m_RichTextSection.CanShrink = true;
			this.m_RichTextSection.BeforePrint += (s, e) => {
				var vals = this.GetCurrentDataSourceItem();
				// Cancelled when the item has no texts, or when it is a composite (has a sub-level
				// and is not Normal), whose texts the nested report's header shows instead.
				if ((vals?.Texts?.Count ?? 0) == 0 || (vals != null && vals.HasSubLevel && vals?.ItemType != SpesItemType.Normal))
					e.Cancel = true;
				else {
					if (vals != null) {
						this.m_RichTextSection.TopF = this.m_VarelinjeSection.BottomF + 1;
						this.m_RichTextSection.SetAppearance(vals.Appearance);
						this.m_RichTextSection.ReportSource = new TextItemReport(vals.Texts, vals.Appearance, this.m_ItemSections.WidthF);
					}
				}
			};
		}

		/// <summary>
		/// Reads the item object from the current data row's _DataSourceItem column; returns null
		/// when there is no row view or the value is not an ISpesDataSourceItem.
		/// </summary>
		protected ISpesDataSourceItem GetCurrentDataSourceItem() {
			return (this.GetCurrentRow() as DataRowView)?.Row["_DataSourceItem"] as ISpesDataSourceItem;
		}
		protected virtual void InitVareLinjeSection() {
			var vareCell = new XRTableCell();
			this.m_VarelinjeSection.Cells.Add(vareCell);
			var vareLinjeSubTable = new XRTable();
			vareCell.Controls.Add(vareLinjeSubTable);
			vareLinjeSubTable.BeginInit();
			var vareLinjeRow = new DevExpress.XtraReports.UI.XRTableRow();
			vareLinjeSubTable.Rows.Add(vareLinjeRow);
			InitColumnsFromDataSource(vareLinjeRow, null);
			vareLinjeSubTable.AdjustSize();
			vareLinjeSubTable.EndInit();
			vareCell.WidthF = vareLinjeSubTable.WidthF;
			this.m_VarelinjeSection.BeforePrint += (s, e) => {
				var values = this.GetCurrentDataSourceItem();
				// The item row is hidden for page breaks, comments and composite items. It stays
				// for normal lines and for Normal items, even when they have a sub-level.
				if ((values != null && values.ItemType == SpesItemType.PageBreak) ||
					(values != null && (values.ItemType == SpesItemType.Comment || (values.HasSubLevel && values.ItemType != SpesItemType.Normal))))
					e.Cancel = true;
			};
		}

		/// <summary>
		/// Builds one cell per visible column. Item rows pass null and get cells bound to the data;
		/// the header row passes its item and gets static values plus custom totals.
		/// </summary>
		protected virtual void InitColumnsFromDataSource(XRTableRow vareLinjeRow, ISpesDataSourceItem headerValues) {
			int summaryIdx = 0;
			foreach (BrowseDataSourceColumn col in m_DataSource.Columns) {
				if (!col.Hidden) {
					var dt = this.DataSource as DataTable;
					// colIndex is the column's DataTable position and also indexes the item's
					// Visible and ColumnValues, so those must follow the DataTable column order.
					int colIndex = dt.Columns.IndexOf(col.ColumnId.ToString());
					XRTableCell cell = new XRTableCell();
					vareLinjeRow.Controls.Add(cell);
					cell.Padding = this.GetDefaultPadding();
					// Width covers the column width plus horizontal padding, e.g. 200 with 2 on
					// each side gives 204.
					cell.WidthF = col.Width + cell.Padding.Left + cell.Padding.Right;
					cell.TextAlignment = col.Alignment;
					if (col.FieldType == FieldType.Boolean) {
						var ch = new XRCheckBox();
						cell.Controls.Add(ch);
						ch.LeftF = 0;
						ch.BeforePrint += (s, e) => { 
							// Comparing to false keeps the check box when there is no current
							// item, since the null result is not false.
							if(GetCurrentDataSourceItem()?.Visible[colIndex] == false) e.Cancel = true; 
						};
						ch.DataBindings.Add("CheckState", DataSource, col.ColumnId.ToString());
					} else {
						cell.Multiline = true;
						cell.WordWrap = col.WordWrap;
					}
					if (headerValues == null || col.ShowTotal) {
						string formatString = col.FieldType.GetDefaultFormatString(col.DecimalCount);
						cell.DataBindings.Add("Text", DataSource, col.ColumnId.ToString(), formatString);
						// Each qualifying header column takes the next summary node in column
						// order, so m_Summaries needs at least as many nodes as there are such
						// columns.
						if (headerValues != null && col.ShowTotal && headerValues.ItemType != SpesItemType.Normal && headerValues.Visible[colIndex]) {
							var currentSummary = m_Summaries[summaryIdx++];
							cell.Summary.Func = DevExpress.XtraReports.UI.SummaryFunc.Custom;
							cell.Summary.Running = SummaryRunning.Group;
							cell.Summary.FormatString = formatString;
							cell.SummaryReset += (s, e) => {
							};
							cell.SummaryRowChanged += (s, e) => {
								var currentValue = this.GetCurrentColumnValue(col.ColumnId.ToString());
								var currentSpesItem = this.GetCurrentDataSourceItem();
								if (currentSpesItem != null && currentValue is decimal) {
									// Composite rows are skipped, because their total arrives
									// through the child nodes filled by their nested report; items
									// marked ExcludeFromSummaries are skipped too.
									if (!currentSpesItem.HasSubLevel || currentSpesItem.ItemType == SpesItemType.Normal) {
										if(!currentSpesItem.ExcludeFromSummaries) 
											currentSummary.Add((decimal)currentValue);
									}
								}
							};
							cell.SummaryGetResult += (s, e) => {
								e.Result = currentSummary.GetSummary();
								e.Handled = true;
							};
						}
					}
					else if (headerValues != null && !col.ShowTotal) {
						string fs = col.FieldType.GetDefaultFormatString(col.DecimalCount);
						cell.Text = string.Format(fs, headerValues.ColumnValues[colIndex]);
					}
					cell.BeforePrint += (s, e) => {
						// Header cells read the header item, and row cells read the current item.
						// Non-boolean cells drop the labels left by the previous row's split so
						// they are rebuilt fresh.
						var vh = headerValues ?? GetCurrentDataSourceItem();
						if (col.FieldType != FieldType.Boolean)
							cell.Controls.Clear();
						if (vh != null) {
							if(!vh.Visible[colIndex])
								cell.Text = string.Empty;
							var vals = vh.ColumnValues[colIndex] as string;
							if (!string.IsNullOrEmpty(vals)) {
								// A value of the form main<|>unit is shown as two labels. The unit
								// label is as wide as its measured text plus padding and sits at
								// the right, while the main label fills the rest, e.g. a 300 cell
								// and a 44 unit give main 256 with the unit at 256.
								string[] fs = vals.Split(new string[] { "<|>" }, StringSplitOptions.None);
								if (fs.Count() == 2) {
									if (cell.Controls.Count > 0)
										cell.Controls.Clear();
									XRLabel lblMain = new XRLabel();
									XRLabel lblUnitCash = new XRLabel();
									cell.Controls.AddRange(new XRLabel[] { lblMain, lblUnitCash });
									lblMain.Padding = this.GetDefaultPadding();
									lblUnitCash.Padding = this.GetDefaultPadding();
									lblMain.Text = fs[0];
									lblUnitCash.Text = fs[1];
									lblUnitCash.WidthF = this.MeasureString(fs[1], vh.Appearance.Font).Width + lblUnitCash.Padding.Left + lblUnitCash.Padding.Right;
									lblMain.WidthF = cell.WidthF - lblUnitCash.WidthF;
									lblUnitCash.LeftF = lblMain.WidthF;
								}
							}
						}
					};
				}
			}
			vareLinjeRow.BeforePrint += (s, e) => {
				var vh = headerValues ?? GetCurrentDataSourceItem();
				if (vh != null && vh.Appearance != null)
					vareLinjeRow.SetAppearance(vh.Appearance);
			};
		}
	}
}
