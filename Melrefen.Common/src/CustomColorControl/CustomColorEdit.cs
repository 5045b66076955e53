using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace Melrefen.Common.CustomColorControl
{
    /// <summary>
    /// ColorEdit whose popup has an extra tab with the colours of Properties.ColorSource.
    /// </summary>
    public class CustomColorEdit : ColorEdit
    {
        public CustomColorEdit()
        {
        }

        /// <summary>
        /// Hides the base Properties with the derived type; the as-cast yields null for any other
        /// repository item type.
        /// </summary>
        public new RepositoryItemCustomColorEdit Properties
        {
            get { return base.Properties as RepositoryItemCustomColorEdit; }
        }

        /// <summary>
        /// Supplies the item type that Properties casts to.
        /// </summary>
        protected override RepositoryItemColorEdit CreateRepositoryItem()
        {
            return new RepositoryItemCustomColorEdit();
        }

        protected override PopupColorEditForm CreatePopupForm()
        {
            return new CustomColorEditPopupForm(this);
        }
    }
}
