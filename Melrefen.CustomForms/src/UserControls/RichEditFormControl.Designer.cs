namespace Melrefen.CustomForms.UserControls
{
    partial class RichEditFormControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Whether Lagre, Avbryt, Hjelp and Save show; set it before the control loads.
        /// </summary>
        public bool showSaveButtons = true;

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
            this.lagreButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.avbrytButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.hjelpButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.fileSaveItem1 = new DevExpress.XtraRichEdit.UI.FileSaveItem();
            this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.BarName = "Verktøy";
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.AddItem(this.lagreButtonItem);
            this.bar1.AddItem(this.avbrytButtonItem);
            this.bar1.AddItem(this.hjelpButtonItem);
            this.bar1.AddItem(this.fileSaveItem1);
            // 
            // lagreButtonItem
            // 
            this.lagreButtonItem.Caption = "Lagre";
            this.lagreButtonItem.Id = 0;
            this.lagreButtonItem.Manager = this.barManager1;
            this.lagreButtonItem.Name = "lagreButtonItem";
            this.lagreButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.richEditFormSaveClick);
            // 
            // avbrytButtonItem
            // 
            this.avbrytButtonItem.Caption = "Avbryt";
            this.avbrytButtonItem.Id = 1;
            this.avbrytButtonItem.Manager = this.barManager1;
            this.avbrytButtonItem.Name = "avbrytButtonItem";
            this.avbrytButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.richEditFormAbortClick);
            // 
            // hjelpButtonItem
            // 
            this.hjelpButtonItem.Caption = "Hjelp";
            this.hjelpButtonItem.Id = 2;
            this.hjelpButtonItem.Manager = this.barManager1;
            this.hjelpButtonItem.Name = "hjelpButtonItem";
            this.hjelpButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.richEditFormHelpClick);
            // 
            // fileSaveItem1
            // 
            this.fileSaveItem1.Id = 3;
            this.fileSaveItem1.Manager = this.barManager1;
            this.fileSaveItem1.Name = "fileSaveItem1";
            this.fileSaveItem1.RichEditControl = this.richEditControl1;
            // 
            // richEditControl1
            // 
            this.richEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl1.Location = new System.Drawing.Point(0, 25);
            this.richEditControl1.Name = "richEditControl1";
            this.richEditControl1.Size = new System.Drawing.Size(600, 375);
            this.richEditControl1.TabIndex = 0;
            // 
            // RichEditFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richEditControl1);
            this.Controls.Add(this.bar1);
            this.Name = "RichEditFormControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.Load += new System.EventHandler(this.FormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem lagreButtonItem;
        private DevExpress.XtraBars.BarButtonItem avbrytButtonItem;
        private DevExpress.XtraBars.BarButtonItem hjelpButtonItem;
        private DevExpress.XtraRichEdit.UI.FileSaveItem fileSaveItem1;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
    }
}
