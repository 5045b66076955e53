/*
 * Builds the content of the color popup's tabs and hands every page except index 3 to the base
 * builder. Page 3 is treated as the extra tab that CustomColorEditPopupForm appends. It is filled
 * with a borderless list box of ColorSource's colors, which reports picks through the base
 * builder's handlers and copies the owner's look and feel.
 */
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using System;

namespace Melrefen.Common.CustomColorControl
{
    public class CustomPopupColorBuilder : PopupColorBuilder
    {
        public CustomPopupColorBuilder(IPopupColorEdit edit)
            : base(edit)
        { }

        protected override void SetTabPageProperties(int pageIndex, PopupBaseForm shadowForm)
        {
            // ColorSource is read here without a null check. The form appends this page only when
            // ColorSource has colors.
            if (pageIndex == 3)
            {

                XtraTabPage page3 = TabControl.TabPages[pageIndex];
                ColorListBox colorListBox1 = CreateColorListBox();
                colorListBox1.HighlightedItemStyle = Properties.HighlightedItemStyle;
                object[] items = new object[(Properties as RepositoryItemCustomColorEdit).ColorSource.Count];

                for (int i = 0; i < items.Length; i++)
                {
					items[i] = (Properties as RepositoryItemCustomColorEdit).ColorSource[i];
                }
				colorListBox1.Items.AddRange(items);
                // These are wired to the base builder's own handlers, so picking a color here
                // behaves as it does on the standard tabs.
                colorListBox1.EnterColor +=
                    new EnterColorEventHandler(OnEnterColor);
                colorListBox1.SelectedIndexChanged +=
                    new EventHandler(OnSelectedIndexChanged);
                colorListBox1.Size = GetBestListBoxSize(colorListBox1);
                // The page and its list are still built when ShowMyCustomColors is false; the page
                // is only hidden.
                page3.PageVisible = (Properties as RepositoryItemCustomColorEdit).ShowMyCustomColors;
                colorListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
                colorListBox1.BorderStyle = BorderStyles.NoBorder;
                if (Owner.LookAndFeel != null)
                    colorListBox1.LookAndFeel.Assign(Owner.LookAndFeel);
                page3.Controls.Add(colorListBox1);
            }
            else
            {
                base.SetTabPageProperties(pageIndex, shadowForm);
            }
        }
    }
}
