using Melrefen.Common.Email;

namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    /// <summary>
    /// Empty user control with only the designer container and font scaling.
    /// </summary>
    public class CustomRecipientDropDown : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public CustomRecipientDropDown()
        {
            this.InitializeComponent();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
