/*
 * The constructor builds the controls, shows the server address and version from its caller in the
 * title, loads the large image list into the left-docked Hovedmeny and adds one entry, Meldinger.
 * Clicking that entry opens a modal MessageForm filled from Program's shared Logg and Feil lists.
 */
using System;
using System.Windows.Forms;
using Melrefen.CustomForms;
using Melrefen.CustomForms.UserControls;

namespace Melrefen
{
    /// <summary>
    /// Hovedvinduet, med hovedmenyen. Tittelen viser serveren programmet er koblet til og serverens versjon.
    /// </summary>
    public class Hovedvindu : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Elementene i hovedmenyen.
        /// </summary>
        private const int MENY_MELDINGER = 1;

        private System.ComponentModel.IContainer components = null;
        private Hovedmeny hovedmeny;

        public Hovedvindu(string server, Version serverVersjon)
        {
            InitializeComponent();
            Text = string.Format("Melrefen - {0} (Melrefen-server {1})", server, serverVersjon);
            hovedmeny.Bilder = Images.GetLargeImageList();
            // Must follow InitializeComponent, which creates hovedmeny; id 1 is the value
            // hovedmeny_ItemClicked compares against.
            hovedmeny.LeggTil(MENY_MELDINGER, "Meldinger", 0);
        }

        private void hovedmeny_ItemClicked(object sender, HovedmenyItemClickedEventArgs e)
        {
            if (e.Id == MENY_MELDINGER)
            {
                // The using disposes the dialog once ShowDialog returns.
                using (MessageForm meldinger = new MessageForm())
                {
                    meldinger.AddMessages(Program.Logg, Program.Feil);
                    meldinger.ShowDialog(this);
                }
            }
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
            this.hovedmeny = new Melrefen.CustomForms.UserControls.Hovedmeny();
            this.SuspendLayout();
            // 
            // hovedmeny
            // 
            this.hovedmeny.Dock = System.Windows.Forms.DockStyle.Left;
            this.hovedmeny.Location = new System.Drawing.Point(0, 0);
            this.hovedmeny.Name = "hovedmeny";
            this.hovedmeny.Size = new System.Drawing.Size(110, 700);
            this.hovedmeny.TabIndex = 0;
            this.hovedmeny.ItemClicked += new Melrefen.CustomForms.UserControls.HovedmenyItemClickedEventHandler(this.hovedmeny_ItemClicked);
            // 
            // Hovedvindu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.hovedmeny);
            this.Name = "Hovedvindu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
