/*
 * Wraps a DevExpress rich text editor in a user control, exposes it through a property, and wires
 * toolbar items that act by simulating keystrokes rather than calling code directly. On load, the
 * save, cancel, help and file-save items are hidden unless a flag allows them.
 */
using System;
using System.Windows.Forms;


namespace Melrefen.CustomForms.UserControls
{
    public partial class RichEditFormControl :UserControl

    {
        public RichEditFormControl()
        {
			InitializeComponent();
			// The Tag is copied once, here, so a Tag set on this control later does not reach the
			// editor.
			this.richEditControl1.Tag = this.Tag;
        }

		public DevExpress.XtraRichEdit.RichEditControl RichEditCtrl
		{
			get
			{
				return this.richEditControl1;
			}
		}

        private void FormLoad(object sender, EventArgs e)
        {
			// Once hidden, the items stay hidden, since nothing here shows them again.
			if (!showSaveButtons)
            {
                this.lagreButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.avbrytButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.hjelpButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                this.fileSaveItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        private void richEditFormSaveClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shift+Enter goes to whatever window has focus, so the hosting form must handle that
            // key combination to save.
            SendKeys.Send("+{ENTER}");
        }

        private void richEditFormAbortClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Escape likewise relies on the active form treating it as cancel.
            SendKeys.Send("{ESC}");
        }

        private void richEditFormHelpClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // F1 reaches whichever help handler the focused control or form has.
            SendKeys.Send("{F1}");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, not from a finalizer
            // pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
