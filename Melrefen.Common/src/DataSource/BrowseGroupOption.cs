/*
 * Describes how a report groups rows: the field ids grouped on, where summaries and page breaks
 * go, and header visibility. It also holds header and footer appearance, format strings and custom
 * summaries by key. BrowseGroupOptionCollection is a bindable list of these options whose Add
 * builds an option for one field id and wires it so that field-id edits notify the collection's
 * listeners.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Melrefen.Common.DataSource
{
    public class BrowseGroupOption
    {
        /// <summary>
        /// This list is bindable, so edits raise ListChanged. Only options created by the
        /// collection's Add forward those events to the collection.
        /// </summary>
        public BindingList<int> FeltId { get; set; } = new BindingList<int>();
        public GroupSummaryLocation SummaryLocation { get; set; }
        public GroupPageBreakLocation PageBreak { get; set; }
        public bool ShowHeader { get; set; } = true;
        public ReportAppearance FooterAppearance { get; set; }
        public ReportAppearance HeaderAppearance { get; set; }
        public string HeaderFormatString { get; set; } = "{0}: {1}";
        /// <summary>
        /// This default uses only the second format argument.
        /// </summary>
        public string FooterFormatString { get; set; } = "Sum {1}";
        public IDictionary<string, ICustomSummary> CustomSummaries { get; } = new Dictionary<string, ICustomSummary>();
    }

    public class BrowseGroupOptionCollection : BindingList<BrowseGroupOption>
    {
        public BrowseGroupOption Add(int feltId)
        {
            // Creates a group on a single field with its summaries in the footer.
            return Add(feltId, GroupSummaryLocation.Footer);
        }

        public BrowseGroupOption Add(int feltId, GroupSummaryLocation summaryLocation)
        {
            var groupOption = new BrowseGroupOption()
            {
                SummaryLocation = summaryLocation
            };

            groupOption.FeltId.Add(feltId);

            base.Add(groupOption);

            // Later edits to FeltId are raised as ListChanged of the collection. They are raised
            // as ItemChanged at the option's index in the collection. Options added any other way do not
            // forward.
            groupOption.FeltId.ListChanged += (s, e) =>
            {
                // The index is looked up on each change because the option may have moved. Once
                // the option is removed, IndexOf gives -1 and nothing is raised, though the
                // handler stays attached.
                int index = IndexOf(groupOption);
                if (index >= 0)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            };

            return groupOption;
            
        }
    }
}
