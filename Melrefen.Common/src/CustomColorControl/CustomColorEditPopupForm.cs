/*
 * Popup for the custom color editor. It adds one extra tab when the editor's properties supply
 * colors, and it uses CustomPopupColorBuilder to fill the tabs.
 */
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace Melrefen.Common.CustomColorControl
{
    public class CustomColorEditPopupForm : PopupColorEditForm
    {
        public CustomColorEditPopupForm(CustomColorEdit ownerEdit)
            :base(ownerEdit)
        { }

        protected override ColorEditTabControl CreateTabControl()
        {
            var tcontrol = base.CreateTabControl();
            // The tab is added only when ColorSource is non-null and holds at least one color. It
            // is created empty here, and the builder fills it later when page index 3 is set up.
            if ((Properties as RepositoryItemCustomColorEdit).ColorSource != null && (Properties as RepositoryItemCustomColorEdit).ColorSource.Count > 0)
            {
                XtraTabPage tabBestColors = new XtraTabPage();
                tabBestColors.Text = (Properties as RepositoryItemCustomColorEdit).TabName;
                tcontrol.TabPages.Add(tabBestColors);
            }
            return tcontrol;
        }

        protected override PopupColorBuilder CreatePopupColorEditBuilder()
        {
            return new CustomPopupColorBuilder(this);
        }
    }
}
