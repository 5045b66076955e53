namespace Melrefen.CustomForms.UserControls
{
    partial class FileViewer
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
            this.Navigator = new DevExpress.XtraEditors.DataNavigator();
            this.ZoomBar = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.ViewerContainer = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewerContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Navigator
            // 
            this.Navigator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Navigator.Buttons.Append.Enabled = false;
            this.Navigator.Buttons.Append.Visible = false;
            this.Navigator.Buttons.CancelEdit.Enabled = false;
            this.Navigator.Buttons.CancelEdit.Visible = false;
            this.Navigator.Buttons.EndEdit.Enabled = false;
            this.Navigator.Buttons.EndEdit.Visible = false;
            this.Navigator.Buttons.NextPage.Enabled = false;
            this.Navigator.Buttons.NextPage.Visible = false;
            this.Navigator.Buttons.PrevPage.Enabled = false;
            this.Navigator.Buttons.PrevPage.Visible = false;
            this.Navigator.Buttons.Remove.Enabled = false;
            this.Navigator.Buttons.Remove.Visible = false;
            this.Navigator.Location = new System.Drawing.Point(3, 3);
            this.Navigator.Name = "Navigator";
            this.Navigator.Size = new System.Drawing.Size(241, 24);
            this.Navigator.TabIndex = 0;
            this.Navigator.Text = "dataNavigator1";
            this.Navigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.End;
            this.Navigator.TextStringFormat = "{0} av {1}";
            // 
            // ZoomBar
            // 
            this.ZoomBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ZoomBar.EditValue = null;
            this.ZoomBar.Location = new System.Drawing.Point(582, 8);
            this.ZoomBar.Name = "ZoomBar";
            this.ZoomBar.Properties.Middle = 5;
            this.ZoomBar.Size = new System.Drawing.Size(155, 23);
            this.ZoomBar.TabIndex = 2;
            this.ZoomBar.EditValueChanged += new System.EventHandler(this.ZoomBar_EditValueChanged);
            // 
            // ViewerContainer
            // 
            this.ViewerContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewerContainer.Location = new System.Drawing.Point(0, 0);
            this.ViewerContainer.Name = "ViewerContainer";
            this.ViewerContainer.Size = new System.Drawing.Size(745, 542);
            this.ViewerContainer.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.Navigator);
            this.panelControl1.Controls.Add(this.ZoomBar);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 542);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(745, 30);
            this.panelControl1.TabIndex = 3;
            // 
            // FileViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ViewerContainer);
            this.Controls.Add(this.panelControl1);
            this.Name = "FileViewer";
            this.Size = new System.Drawing.Size(745, 572);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileViewer_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewerContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.DataNavigator Navigator;
        private DevExpress.XtraEditors.ZoomTrackBarControl ZoomBar;
        private DevExpress.XtraEditors.PanelControl ViewerContainer;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}
