namespace Melrefen.CustomForms.UserControls.MelrefenEmail
{
    partial class MelrefenEmail
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.sendButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.attachButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.headerPanel = new DevExpress.XtraEditors.PanelControl();
            this.toButton = new DevExpress.XtraEditors.SimpleButton();
            this.toEdit = new DevExpress.XtraEditors.TextEdit();
            this.subjectLabel = new DevExpress.XtraEditors.LabelControl();
            this.subjectEdit = new DevExpress.XtraEditors.TextEdit();
            this.fromLabel = new DevExpress.XtraEditors.LabelControl();
            this.fromText = new DevExpress.XtraEditors.LabelControl();
            this.sentLabel = new DevExpress.XtraEditors.LabelControl();
            this.sentText = new DevExpress.XtraEditors.LabelControl();
            this.fileListBox1 = new Melrefen.CustomForms.UserControls.FileListBox.FileListBox();
            this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.BarName = "E-post";
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.AddItem(this.sendButtonItem);
            this.bar1.AddItem(this.attachButtonItem);
            // 
            // sendButtonItem
            // 
            this.sendButtonItem.Caption = "Send";
            this.sendButtonItem.Glyph = global::Melrefen.CustomForms.Properties.Resources.Send_mail;
            this.sendButtonItem.Id = 0;
            this.sendButtonItem.Manager = this.barManager1;
            this.sendButtonItem.Name = "sendButtonItem";
            this.sendButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.sendButtonItem_ItemClick);
            // 
            // attachButtonItem
            // 
            this.attachButtonItem.Caption = "Legg ved";
            this.attachButtonItem.Glyph = global::Melrefen.CustomForms.Properties.Resources.Attach;
            this.attachButtonItem.Id = 1;
            this.attachButtonItem.Manager = this.barManager1;
            this.attachButtonItem.Name = "attachButtonItem";
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.toButton);
            this.headerPanel.Controls.Add(this.toEdit);
            this.headerPanel.Controls.Add(this.subjectLabel);
            this.headerPanel.Controls.Add(this.subjectEdit);
            this.headerPanel.Controls.Add(this.fromLabel);
            this.headerPanel.Controls.Add(this.fromText);
            this.headerPanel.Controls.Add(this.sentLabel);
            this.headerPanel.Controls.Add(this.sentText);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 25);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(868, 84);
            this.headerPanel.TabIndex = 0;
            // 
            // toButton
            // 
            this.toButton.Location = new System.Drawing.Point(6, 5);
            this.toButton.Name = "toButton";
            this.toButton.Size = new System.Drawing.Size(60, 22);
            this.toButton.TabIndex = 0;
            this.toButton.Text = "Til...";
            this.toButton.Click += new System.EventHandler(this.toButton_Click);
            // 
            // toEdit
            // 
            this.toEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toEdit.Location = new System.Drawing.Point(72, 6);
            this.toEdit.Name = "toEdit";
            this.toEdit.Size = new System.Drawing.Size(788, 20);
            this.toEdit.TabIndex = 1;
            // 
            // subjectLabel
            // 
            this.subjectLabel.Location = new System.Drawing.Point(8, 35);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.TabIndex = 2;
            this.subjectLabel.Text = "Emne:";
            // 
            // subjectEdit
            // 
            this.subjectEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectEdit.Location = new System.Drawing.Point(72, 32);
            this.subjectEdit.Name = "subjectEdit";
            this.subjectEdit.Size = new System.Drawing.Size(788, 20);
            this.subjectEdit.TabIndex = 3;
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(8, 61);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.TabIndex = 4;
            this.fromLabel.Text = "Fra:";
            this.fromLabel.Visible = false;
            // 
            // fromText
            // 
            this.fromText.Location = new System.Drawing.Point(72, 61);
            this.fromText.Name = "fromText";
            this.fromText.TabIndex = 5;
            this.fromText.Visible = false;
            // 
            // sentLabel
            // 
            this.sentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sentLabel.Location = new System.Drawing.Point(640, 61);
            this.sentLabel.Name = "sentLabel";
            this.sentLabel.TabIndex = 6;
            this.sentLabel.Text = "Sendt:";
            this.sentLabel.Visible = false;
            // 
            // sentText
            // 
            this.sentText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sentText.Location = new System.Drawing.Point(690, 61);
            this.sentText.Name = "sentText";
            this.sentText.TabIndex = 7;
            this.sentText.Visible = false;
            // 
            // fileListBox1
            // 
            this.fileListBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fileListBox1.Location = new System.Drawing.Point(0, 468);
            this.fileListBox1.Name = "fileListBox1";
            this.fileListBox1.Size = new System.Drawing.Size(868, 70);
            this.fileListBox1.TabIndex = 2;
            // 
            // richEditControl1
            // 
            this.richEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl1.Location = new System.Drawing.Point(0, 109);
            this.richEditControl1.Name = "richEditControl1";
            this.richEditControl1.Size = new System.Drawing.Size(868, 359);
            this.richEditControl1.TabIndex = 1;
            // 
            // MelrefenEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richEditControl1);
            this.Controls.Add(this.fileListBox1);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.bar1);
            this.Name = "MelrefenEmail";
            this.Size = new System.Drawing.Size(868, 538);
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem sendButtonItem;
        private DevExpress.XtraBars.BarButtonItem attachButtonItem;
        private DevExpress.XtraEditors.PanelControl headerPanel;
        private DevExpress.XtraEditors.SimpleButton toButton;
        private DevExpress.XtraEditors.TextEdit toEdit;
        private DevExpress.XtraEditors.LabelControl subjectLabel;
        public DevExpress.XtraEditors.TextEdit subjectEdit;
        private DevExpress.XtraEditors.LabelControl fromLabel;
        private DevExpress.XtraEditors.LabelControl fromText;
        private DevExpress.XtraEditors.LabelControl sentLabel;
        private DevExpress.XtraEditors.LabelControl sentText;
        public Melrefen.CustomForms.UserControls.FileListBox.FileListBox fileListBox1;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
    }
}
