using System;
using System.Windows.Forms;

namespace Melrefen
{
    /// <summary>
    /// Hovedvinduet. Tittelen viser serveren programmet er koblet til og serverens versjon.
    /// </summary>
    public class Hovedvindu : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;

        public Hovedvindu(string server, Version serverVersjon)
        {
            InitializeComponent();
            Text = string.Format("Melrefen - {0} (Melrefen-server {1})", server, serverVersjon);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Hovedvindu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Name = "Hovedvindu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
