/*
 * Tests two register report data sources using small in-memory column and navigator fakes. The
 * first test checks that reading only part of RegisterRapportDataSource's rows still frees the
 * navigator's read lock. The second checks that RegisterRapportStandaloneDataSource turns added
 * rows into a DataTable whose columns are named by column id, while a ProcentSummary set on a
 * column works over the rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melrefen.Common.DataSource;
using Melrefen.Common.DataSource.CustomSummaries;
using Xunit;

namespace Melrefen.Tests.CommonTests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Three columns with ids 3, 7 and 8; the table's columns and ProcentSummary refer to them
        /// by these ids.
        /// </summary>
        class Kolonner : IRegisterColumnDescriptor
        {
            public IEnumerable<BrowseDataSourceColumn> Columns { get; } = new[]
            {
                new BrowseDataSourceColumn { ColumnId = 3, DataType = typeof(string), Caption = "Kunde" },
                new BrowseDataSourceColumn { ColumnId = 7, DataType = typeof(decimal), Caption = "Timer", FieldType = FieldType.Amount },
                new BrowseDataSourceColumn { ColumnId = 8, DataType = typeof(decimal), Caption = "Fakturerbare", FieldType = FieldType.Amount },
            };
            public IEnumerable<BrowseDataSourceColumn> SortColumns { get { return Columns.Take(1); } }
            public IEnumerable<BrowseDataSourceColumn> GroupColumns { get { return Enumerable.Empty<BrowseDataSourceColumn>(); } }
            public BrowseGroupOptionCollection GroupOptions { get; } = new BrowseGroupOptionCollection();
            /// <summary>
            /// Sorts by column 3, the customer column.
            /// </summary>
            public BindingList<int> SortFields { get; } = new BindingList<int> { 3 };
        }

        /// <summary>
        /// A navigator that never runs out of rows: First and Next always succeed, so only the
        /// consumer stopping can end the enumeration, and Laast records whether the read lock is
        /// held.
        /// </summary>
        class Navigator : Kolonner, IRegisterNavigator
        {
            public bool Laast;
            public bool ReadLock() { return Laast = true; }
            public bool First() { return true; }
            public bool Next() { return true; }
            /// <summary>
            /// The same item comes back for every row, which lets the test compare by reference.
            /// </summary>
            public IBrowseDataSourceItem Current { get; } = new BrowseDataSourceItem();
            public void FreeLocks() { Laast = false; }
        }

        [Fact]
        public void Rader_lest_bare_delvis_frigir_leselaasen()
        {
            var navigator = new Navigator();

            // First stops after one row and disposes the enumerator; that disposal has to call
            // FreeLocks, or Laast stays true.
            Assert.Same(navigator.Current, new RegisterRapportDataSource(navigator).Rows.First());
            Assert.False(navigator.Laast);
        }

        [Fact]
        public void Registerrapport_gir_tabell_og_egen_summering()
        {
            var kolonner = new Kolonner();
            var kilde = new RegisterRapportStandaloneDataSource(kolonner);
            kilde.AddRow(new BrowseDataSourceItem { ColumnValues = new ArrayList { "Ola", 8m, 6m } });
            kilde.AddRow(new BrowseDataSourceItem { ColumnValues = new ArrayList { "Kari", 4m, 3m } });
            // Built on the amount columns 8 and 7; each row and the totals give 75: 6/8, 3/4 and
            // 9/12, taking column 8 over column 7.
            ICustomSummary summering = new ProcentSummary(8, 7, kolonner);
            // Attached to the last column, id 8, so the final read goes through the column rather
            // than the local variable.
            kolonner.Columns.Last().CustomSummary = summering;

            var tabell = kilde.ToDataTable();
            // Reset, then one Add per row, fills the summary by hand from kilde.Rows.
            summering.Reset();
            foreach (var rad in kilde.Rows)
                summering.Add(rad);

            // Columns are named by column id as text, and a final column holds each row's source
            // item.
            Assert.Equal(new[] { "3", "7", "8", "_DataSourceItem" }, tabell.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, tabell.Rows.Count);
            Assert.Equal("Kari", tabell.Rows[1]["3"]);
            Assert.Equal(4m, tabell.Rows[1]["7"]);
            // Same, not Equal: the last column keeps the row object itself.
            Assert.Same(kilde.Rows.Last(), tabell.Rows[1]["_DataSourceItem"]);
            Assert.Equal(75m, kolonner.Columns.Last().CustomSummary.Result());
            // Amount columns format with two decimals.
            Assert.Equal("{0:N2}", kolonner.Columns.Last().FieldType.GetDefaultFormatString());
        }
    }
}
