/*
 * Shows semicolon-separated lines in a vertical grid, where each line becomes a
 * ColumnSelectorColumn record holding its first three fields. A small Line type pairs a line
 * number with its text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melrefen.CustomForms.UserControls
{
    public class Line
    {
        public int LineNumber { get; set; }
        public string Value { get; set; }
    }

    public partial class ColumnSelectro2 : UserControl
    {
        private BindingList<ColumnSelectorColumn> m_Values = new BindingList<ColumnSelectorColumn>();

        public ColumnSelectro2()
        {
            InitializeComponent();

            // The grid is bound to the list once, so later Clear and Add calls in the Content
            // setter show up without rebinding.
            vGridControl1.DataSource = m_Values;
            vGridControl1.OptionsView.ShowRows = false;
            vGridControl1.OptionsView.ShowRootCategories = true;
        }

        public List<string> Content
        {
            set
            {
                m_Values.Clear();

                foreach (var item in value)
                {
                    // Only the first three fields are kept: "a;b;c;d" drops "d", and "x" leaves
                    // Value2 and Value3 unset.
                    var cols = item.Split(';');
                    ColumnSelectorColumn newCol = new ColumnSelectorColumn();
                    if (cols.Length > 0) { newCol.Value1 = cols[0]; }
                    if (cols.Length > 1) { newCol.Value2 = cols[1]; }
                    if (cols.Length > 2) { newCol.Value3 = cols[2]; }

                    m_Values.Add(newCol);
                }
            }
        }
    }

    internal class ColumnSelectorColumn
    {
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string Value3 { get; set; }

    }
}
