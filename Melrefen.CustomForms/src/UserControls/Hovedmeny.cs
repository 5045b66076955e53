namespace Melrefen.CustomForms.UserControls {
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	/// <summary>
	/// The main menu: a button with an icon for each item, one under the other; a click raises ItemClicked.
	/// </summary>
	public class Hovedmeny : XtraUserControl {
		private System.ComponentModel.IContainer components = null;
		private FlowLayoutPanel elementer;

		public event HovedmenyItemClickedEventHandler ItemClicked;

		public Hovedmeny() {
			InitializeComponent();
		}

		/// <summary>
		/// The icons the items show, e.g. Images.GetLargeImageList().
		/// </summary>
		public ImageList Bilder { get; set; }

		/// <summary>
		/// Adds an item; bilde is its icon's index in Bilder.
		/// </summary>
		public SimpleButton LeggTil(int id, string tekst, int bilde) {
			SimpleButton knapp = new SimpleButton();
			knapp.Name = "element" + id;
			knapp.Text = tekst;
			knapp.Image = Bilder != null && bilde >= 0 && bilde < Bilder.Images.Count ? Bilder.Images[bilde] : null;
			knapp.TextImageRelation = TextImageRelation.ImageAboveText;
			knapp.Size = new Size(elementer.ClientSize.Width - 8, 64);
			knapp.Click += delegate {
				if (ItemClicked != null)
					ItemClicked(this, new HovedmenyItemClickedEventArgs(id, tekst));
			};
			elementer.Controls.Add(knapp);
			return knapp;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.elementer = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// elementer
			// 
			this.elementer.AutoScroll = true;
			this.elementer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.elementer.Location = new System.Drawing.Point(0, 0);
			this.elementer.Name = "elementer";
			this.elementer.Size = new System.Drawing.Size(110, 400);
			this.elementer.TabIndex = 0;
			this.elementer.WrapContents = false;
			// 
			// Hovedmeny
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.elementer);
			this.Name = "Hovedmeny";
			this.Size = new System.Drawing.Size(110, 400);
			this.ResumeLayout(false);
		}
	}
}
