/*
 * Builds a layout made of columns: the root group places root column groups side by side, and each
 * root column stacks its items vertically. A group can be split into sub-columns, which are nested
 * groups placed next to each other, and each column group carries a GroupTag giving its kind, its
 * 1-based position among its siblings and its parent. GetColumn is the main entry point: it finds
 * a column by number and creates any missing root or sub-columns as needed. m_GlobalColumnCount
 * numbers the group names across all levels, and Nullstill empties the control and resets this
 * state.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Linq.Enumerable;

namespace Melrefen.CustomForms.UserControls
{
    public partial class CustomLayoutControl : LayoutControl
    {
        /// <summary>
        /// Read by AddRootColumn, so root columns added after DisableColumnPadding get the same
        /// indent setting as the ones it updated.
        /// </summary>
        private bool m_DisableColumnPadding;
        /// <summary>
        /// Counts every root and sub-column created and gives the "KolonneN" names, so two root
        /// columns followed by one sub-column produce Kolonne3; only Nullstill resets it.
        /// </summary>
        private int m_GlobalColumnCount;
        /// <summary>
        /// Root columns in left-to-right order; the entry at index n-1 is column n.
        /// </summary>
        private List<LayoutControlGroup> m_RootColumns;

        public enum GroupType
        {
            RootColumn = 0,
            SubColumn = 1,
            SubGroup = 2
        }

        public class GroupTag
        {
            public Int64 Id;
            public GroupType Type;
            public LayoutControlGroup ParentGroup;
        }

        public int GlobalColumnCount
        {
            get
            {
                return m_GlobalColumnCount;
            }
        }

        public List<LayoutControlGroup> RootColumns
        {
            get
            {
                return m_RootColumns;
            }
        }

        /// <summary>
        /// A first root column is created here, so GetColumn(Root, 1) finds an existing column.
        /// </summary>
        public CustomLayoutControl() : base()
        {

            Root.DefaultLayoutType = LayoutType.Horizontal;
            Root.Spacing = Root.Padding = new Padding(0);

            AllowCustomization = false;
            m_GlobalColumnCount = 0;
            m_DisableColumnPadding = false;
            m_RootColumns = new List<LayoutControlGroup>();
            AddRootColumn();

            InitializeComponent();
        }

        /// <summary>
        /// Changes the root columns that already exist and sets the flag for any added later.
        /// </summary>
        public void DisableColumnPadding()
        {
            m_DisableColumnPadding = true;

            foreach (var item in RootColumns)
            {
                item.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            }
            Root.Padding = new Padding(1);
        }

        public LayoutControlGroup AddRootColumn()
        {
            BeginUpdate();

            LayoutControlGroup col;

            if (m_RootColumns.Count == 0)
            {
                col = AddGroup();
            }
            else
            {
                // New root columns go to the right of the last one, so screen order matches the
                // list order.
                col = AddGroup(m_RootColumns[m_RootColumns.Count - 1], DevExpress.XtraLayout.Utils.InsertType.Right);
            }

            m_RootColumns.Add(col);
            m_GlobalColumnCount++;

            // Id is the list count after adding, making root column Ids 1-based.
            col.Tag = new GroupTag() { Type = GroupType.RootColumn, Id = m_RootColumns.Count, ParentGroup = Root };
            col.DefaultLayoutType = LayoutType.Vertical;
            col.Name = "Kolonne" + m_GlobalColumnCount;
            col.GroupBordersVisible = false;
            col.EnableIndentsWithoutBorders = m_DisableColumnPadding ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;

            EndUpdate();

            return col;
        }

        public LayoutControlGroup AddSubColumn(LayoutControlGroup parentGroup)
        {

            // Counts the SubColumn-tagged child groups; firstGroup ends up holding the last one
            // found in item order.
            int i = 0;
            LayoutControlGroup firstGroup = null;
            foreach (BaseLayoutItem item in parentGroup.Items)
            {
                if (item.IsGroup)
                {
                    GroupTag t = item.Tag != null && item.Tag is GroupTag ? item.Tag as GroupTag : null;
                    if (t != null && t.Type == GroupType.SubColumn)
                    {
                        i++;
                        firstGroup = item as LayoutControlGroup;
                    }
                }
            }

            BeginUpdate();

            LayoutControlGroup newGroup = null;
            // The first sub-column either becomes the group's only item or goes above its first
            // item; later ones are placed to the right of firstGroup.
            if (i == 0)
            {
                if (parentGroup.Items.Count == 0)
                {
                    newGroup = parentGroup.AddGroup();
                }
                else
                {
                    newGroup = parentGroup.AddGroup(parentGroup.Items[0], DevExpress.XtraLayout.Utils.InsertType.Top);
                }
            }
            else
            {
                newGroup = parentGroup.AddGroup(firstGroup, DevExpress.XtraLayout.Utils.InsertType.Right);
            }
            // With two sub-columns already present, the new one gets Id 3.
            newGroup.Tag = new GroupTag() { Type = GroupType.SubColumn, Id = i + 1, ParentGroup = parentGroup };
            newGroup.DefaultLayoutType = LayoutType.Vertical;

            m_GlobalColumnCount++;
            newGroup.Name = "Kolonne" + m_GlobalColumnCount;
            newGroup.LayoutMode = parentGroup.LayoutMode;
            newGroup.GroupBordersVisible = false;


            EndUpdate();

            return newGroup;
        }

        /// <summary>
        /// columnNumber is 1-based, and 0 returns null.
        /// </summary>
        public LayoutControlGroup GetColumn(LayoutControlGroup parentGroup, short columnNumber)
        {

            if (columnNumber == 0)
            {
                return null; //columnnumber could not be 0;
            }

            LayoutControlGroup column = null;


            if (parentGroup == Root)
            {

                // Asking for column 3 when only one root column exists adds two more first.
                while (m_RootColumns.Count < columnNumber)
                {
                    AddRootColumn();
                }
                column = m_RootColumns[columnNumber - 1];

            }
            else
            {
                // One scan finds the sub-column with the requested Id and the highest Id present.
                Int64 maxGroup = 0;//count allSubgroups
                foreach (BaseLayoutItem item in parentGroup.Items)
                {
                    if (item.IsGroup)
                    {
                        GroupTag t = item.Tag != null && item.Tag is GroupTag ? item.Tag as GroupTag : null;
                        if (t != null && t.Type == GroupType.SubColumn)
                        {
                            if (t.Id > maxGroup)
                            {
                                maxGroup = t.Id;
                            }

                            if (t.Id == columnNumber)
                            {
                                column = item as LayoutControlGroup;
                            }
                        }

                    }
                }

                if (column == null)
                {
                    // Column 1 of a group that has no sub-columns is the group itself.
                    if (columnNumber == 1)
                    {
                        column = parentGroup;
                    }
                    else
                    {
                        // The group has no sub-columns yet: the first one is created and all the
                        // group's other items are moved into it, so they become column 1 and new
                        // columns are added beside them.
                        if (maxGroup == 0)
                        {
                            column = AddSubColumn(parentGroup);
                            maxGroup = 1;

                            int i = 0;
                            // Moving an item out of parentGroup shrinks Items, so i only advances
                            // past the new column; the loop stops when the new column is the only
                            // item left.
                            while (parentGroup.Items.Count > 1)
                            {
                                if (parentGroup.Items[i] == column)
                                {
                                    i++;
                                }
                                else
                                {
                                    column.Add(parentGroup.Items[i]);
                                }
                            }

                        }

                        // Adds the missing sub-columns and returns the last one: with maxGroup 1
                        // and columnNumber 3, two are added with Ids 2 and 3.
                        for (Int64 i = columnNumber - maxGroup; i > 0; i--)
                        {
                            column = AddSubColumn(parentGroup);
                        }
                    }
                }
            }
            return column;
        }

        /// <summary>
        /// Returns the first SubGroup-tagged group in the whole control whose Id matches, or null
        /// if there is none.
        /// </summary>
        public LayoutControlGroup GetGroupFromTag(Int64 grouptag)
        {
            LayoutControlGroup grp = null;
            foreach (BaseLayoutItem item in Items)
            {
                if (item.IsGroup)
                {
                    GroupTag t = item != null && item.Tag != null && item.Tag is GroupTag ? item.Tag as GroupTag : null;
                    if (t != null && t.Type == GroupType.SubGroup && t.Id == grouptag)
                    {
                        grp = item as LayoutControlGroup;
                        break;
                    }
                }
            }
            return grp;
        }

        /// <summary>
        /// After this RootColumns is empty, because no first column is recreated; AddRootColumn or
        /// GetColumn(Root, n) must add columns again.
        /// </summary>
        public void Nullstill()
        {
            Clear(true, true);
            Controls.Clear();
            m_GlobalColumnCount = 0;
            m_RootColumns.Clear();

        }
    }
}
