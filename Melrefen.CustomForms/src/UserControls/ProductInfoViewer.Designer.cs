namespace Melrefen.CustomForms.UserControls
{
    partial class ProductInfoViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.FileViewer = new Melrefen.CustomForms.UserControls.FileViewer();
            this.LinkContainer = new DevExpress.XtraEditors.XtraScrollableControl();
            this.SuspendLayout();
            // 
            // FileViewer
            // 
            this.FileViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileViewer.Location = new System.Drawing.Point(0, 0);
            this.FileViewer.Margin = new System.Windows.Forms.Padding(0);
            this.FileViewer.Name = "FileViewer";
            this.FileViewer.Size = new System.Drawing.Size(840, 357);
            this.FileViewer.TabIndex = 0;
            // 
            // LinkContainer
            // 
            this.LinkContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LinkContainer.Location = new System.Drawing.Point(0, 357);
            this.LinkContainer.Name = "LinkContainer";
            this.LinkContainer.Size = new System.Drawing.Size(840, 228);
            this.LinkContainer.TabIndex = 0;
            // 
            // ProductInfoViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FileViewer);
            this.Controls.Add(this.LinkContainer);
            this.Name = "ProductInfoViewer";
            this.Size = new System.Drawing.Size(840, 585);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.XtraScrollableControl LinkContainer;
        private FileViewer FileViewer;


    }
}
