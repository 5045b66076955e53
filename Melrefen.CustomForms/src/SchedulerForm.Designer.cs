namespace Melrefen.CustomForms
{
    partial class SchedulerForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.resourcesTree = new DevExpress.XtraScheduler.UI.ResourcesTree();
            this.colCaption = new DevExpress.XtraScheduler.Native.ResourceTreeColumn();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.schedulerControl = new DevExpress.XtraScheduler.SchedulerControl();
            this.schedulerStorage = new DevExpress.XtraScheduler.SchedulerStorage();
            this.autoRefreshTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.resourcesTree)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.Add(this.ribbonPage1);
            this.ribbonControl.TabIndex = 0;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.Add(this.ribbonPageGroup1);
            this.ribbonPage1.Text = "Plan";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Text = "Plan";
            // 
            // resourcesTree
            // 
            this.resourcesTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCaption});
            this.resourcesTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.resourcesTree.Name = "resourcesTree";
            this.resourcesTree.SchedulerControl = this.schedulerControl;
            this.resourcesTree.Size = new System.Drawing.Size(300, 500);
            this.resourcesTree.TabIndex = 1;
            this.resourcesTree.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.resourcesTree_CellValueChanging);
            this.resourcesTree.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.resourcesTree_CellValueChanged);
            this.resourcesTree.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.resourcesTree_NodeChanged);
            this.resourcesTree.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.resourcesTree_AfterExpandCollapse);
            this.resourcesTree.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.resourcesTree_AfterExpandCollapse);
            // 
            // colCaption
            // 
            this.colCaption.FieldName = "Caption";
            this.colCaption.Name = "colCaption";
            this.colCaption.OptionsColumn.AllowEdit = false;
            this.colCaption.Visible = true;
            this.colCaption.Width = 160;
            // 
            // splitter1
            // 
            this.splitter1.Name = "splitter1";
            this.splitter1.TabIndex = 2;
            // 
            // schedulerControl
            // 
            this.schedulerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schedulerControl.Name = "schedulerControl";
            this.schedulerControl.Storage = this.schedulerStorage;
            this.schedulerControl.TabIndex = 3;
            this.schedulerControl.VisibleIntervalChanged += new System.EventHandler(this.schedulerControl_VisibleIntervalChanged);
            this.schedulerControl.SelectionChanged += new System.EventHandler(this.schedulerControl_SelectionChanged);
            this.schedulerControl.EditAppointmentFormShowing += new DevExpress.XtraScheduler.AppointmentFormEventHandler(this.schedulerControl_EditAppointmentFormShowing);
            this.schedulerControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.schedulerControl_KeyDown);
            // 
            // schedulerStorage
            // 
            this.schedulerStorage.AppointmentChanging += new DevExpress.XtraScheduler.PersistentObjectCancelEventHandler(this.schedulerStorage_AppointmentChanging);
            this.schedulerStorage.AppointmentDeleting += new DevExpress.XtraScheduler.PersistentObjectCancelEventHandler(this.schedulerStorage_AppointmentDeleting);
            // 
            // autoRefreshTimer
            // 
            this.autoRefreshTimer.Tick += new System.EventHandler(this.autoRefreshTimer_Tick);
            // 
            // SchedulerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.Controls.Add(this.schedulerControl);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.resourcesTree);
            this.Controls.Add(this.ribbonControl);
            this.Name = "SchedulerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Plan";
            ((System.ComponentModel.ISupportInitialize)(this.resourcesTree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraScheduler.UI.ResourcesTree resourcesTree;
        private DevExpress.XtraScheduler.Native.ResourceTreeColumn colCaption;
        private System.Windows.Forms.Splitter splitter1;
        public DevExpress.XtraScheduler.SchedulerControl schedulerControl;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage;
        private System.Windows.Forms.Timer autoRefreshTimer;
    }
}
