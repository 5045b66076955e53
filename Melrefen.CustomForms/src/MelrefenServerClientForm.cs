/*
 * Shows a fixed-size, always-on-top dialog with a caption, a large status line and a smaller
 * current-item line, which other code updates through the three string properties. The constructor
 * and the FormClosed handler both reset these texts to their defaults, so one instance can be
 * shown again without old messages. OK, or Enter through AcceptButton, closes it with
 * DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Melrefen.CustomForms
{
	public class MelrefenServerClientForm : XtraForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl lblStatusMessage;
		private DevExpress.XtraEditors.LabelControl lblCurrentItem;
		private SimpleButton btnOK;

		#region Interface-funksjonalitet
		public string Caption {
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public string StatusMessage
		{
			get
			{
				return lblStatusMessage.Text;
			}
			set
			{
				lblStatusMessage.Text = value;
			}
		}

		public string CurrentItemMessage
		{
			get
			{
				return lblCurrentItem.Text;
			}
			set
			{
				lblCurrentItem.Text = value;
			}
		}
		#endregion

		public MelrefenServerClientForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the default texts replace the designer's
			// placeholder texts.
			SetDefaultMessages();
		}

		private void SetDefaultMessages()
		{
			Caption = "Kommuniserer med MelrefenServer";
			StatusMessage = "Venter på statusmelding";
			CurrentItemMessage = "";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void MelrefenServerClientForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			SetDefaultMessages();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStatusMessage = new DevExpress.XtraEditors.LabelControl();
			this.lblCurrentItem = new DevExpress.XtraEditors.LabelControl();
			this.btnOK = new SimpleButton();
			this.SuspendLayout();
			// 
			// lblStatusMessage
			// 
			this.lblStatusMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStatusMessage.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStatusMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblStatusMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblStatusMessage.Location = new System.Drawing.Point(12, 5);
			this.lblStatusMessage.Name = "lblStatusMessage";
			this.lblStatusMessage.Size = new System.Drawing.Size(665, 51);
			this.lblStatusMessage.TabIndex = 1;
			this.lblStatusMessage.Text = "Initaliserer...";
			// 
			// lblCurrentItem
			// 
			this.lblCurrentItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCurrentItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblCurrentItem.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCurrentItem.Location = new System.Drawing.Point(12, 62);
			this.lblCurrentItem.Name = "lblCurrentItem";
			this.lblCurrentItem.Size = new System.Drawing.Size(665, 25);
			this.lblCurrentItem.TabIndex = 3;
			this.lblCurrentItem.Text = "Initaliserer...";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.AutoSize = true;
			this.btnOK.Location = new System.Drawing.Point(311, 94);
			this.btnOK.Name = "btnOK";
			this.btnOK.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this.btnOK.Size = new System.Drawing.Size(61, 42);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// MelrefenServerClientForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(689, 150);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblCurrentItem);
			this.Controls.Add(this.lblStatusMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MelrefenServerClientForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Kommuniserer med MelrefenServer...";
			this.TopMost = true;
			this.AcceptButton = btnOK;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MelrefenServerClientForm_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
