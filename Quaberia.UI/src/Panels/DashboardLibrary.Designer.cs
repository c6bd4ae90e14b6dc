namespace Quaberia.UI.Panels
{
    partial class DashboardLibrary
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardLibrary));
            this.tvDashboardLibrary = new Quaberia.Core.UI.NativeTreeView();
            this.dashboardIconList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.txtSearch = new Quaberia.Core.UI.ToolStripSpringTextBox();
            this.btnTaskLibraryClearSearch = new System.Windows.Forms.ToolStripButton();
            this.contextPageLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextElementLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshElementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextPageLibrary.SuspendLayout();
            this.contextElementLibrary.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvDashboardLibrary
            // 
            this.tvDashboardLibrary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvDashboardLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDashboardLibrary.FullRowSelect = true;
            this.tvDashboardLibrary.HotTracking = true;
            this.tvDashboardLibrary.ImageIndex = 0;
            this.tvDashboardLibrary.ImageList = this.dashboardIconList;
            this.tvDashboardLibrary.ItemHeight = 21;
            this.tvDashboardLibrary.Location = new System.Drawing.Point(0, 25);
            this.tvDashboardLibrary.Name = "tvDashboardLibrary";
            this.tvDashboardLibrary.SelectedImageIndex = 0;
            this.tvDashboardLibrary.ShowLines = false;
            this.tvDashboardLibrary.Size = new System.Drawing.Size(265, 363);
            this.tvDashboardLibrary.TabIndex = 6;
            this.tvDashboardLibrary.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvDashboardLibrary_AfterCollapse);
            this.tvDashboardLibrary.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvDashboardLibrary_AfterExpand);
            this.tvDashboardLibrary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvDashboardLibrary_ItemDrag);
            this.tvDashboardLibrary.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDashboardLibrary_NodeMouseClick);
            this.tvDashboardLibrary.DoubleClick += new System.EventHandler(this.tvDashboardLibrary_DoubleClick);
            this.tvDashboardLibrary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvDashboardLibrary_MouseDown);
            // 
            // dashboardIconList
            // 
            this.dashboardIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dashboardIconList.ImageStream")));
            this.dashboardIconList.TransparentColor = System.Drawing.Color.Transparent;
            this.dashboardIconList.Images.SetKeyName(0, "folder.png");
            this.dashboardIconList.Images.SetKeyName(1, "folder_open.png");
            this.dashboardIconList.Images.SetKeyName(2, "dashboard_page.png");
            this.dashboardIconList.Images.SetKeyName(3, "dashboard-element.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtSearch,
            this.btnTaskLibraryClearSearch});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(265, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStripTaskLibrary";
            // 
            // txtSearch
            // 
            this.txtSearch.Cue = "Search";
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(207, 25);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtTaskLibrarySearch_TextChanged);
            // 
            // btnTaskLibraryClearSearch
            // 
            this.btnTaskLibraryClearSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskLibraryClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTaskLibraryClearSearch.Enabled = false;
            this.btnTaskLibraryClearSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnTaskLibraryClearSearch.Image")));
            this.btnTaskLibraryClearSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTaskLibraryClearSearch.Name = "btnTaskLibraryClearSearch";
            this.btnTaskLibraryClearSearch.Size = new System.Drawing.Size(23, 22);
            this.btnTaskLibraryClearSearch.Text = "Clear";
            this.btnTaskLibraryClearSearch.ToolTipText = "Clear Search";
            this.btnTaskLibraryClearSearch.Click += new System.EventHandler(this.btnTaskLibraryClearSearch_Click);
            // 
            // contextPageLibrary
            // 
            this.contextPageLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addPageToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.contextPageLibrary.Name = "contextTasksRefresh";
            this.contextPageLibrary.Size = new System.Drawing.Size(171, 48);
            this.contextPageLibrary.Opening += new System.ComponentModel.CancelEventHandler(this.contextPageLibrary_Opening);
            // 
            // addPageToolStripMenuItem
            // 
            this.addPageToolStripMenuItem.Name = "addPageToolStripMenuItem";
            this.addPageToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.addPageToolStripMenuItem.Text = "Add to Dashboard";
            this.addPageToolStripMenuItem.Click += new System.EventHandler(this.addPageToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // contextElementLibrary
            // 
            this.contextElementLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addElementToolStripMenuItem,
            this.refreshElementsToolStripMenuItem});
            this.contextElementLibrary.Name = "contextTemplatesRefresh";
            this.contextElementLibrary.Size = new System.Drawing.Size(140, 48);
            this.contextElementLibrary.Opening += new System.ComponentModel.CancelEventHandler(this.contextElementLibrary_Opening);
            // 
            // addElementToolStripMenuItem
            // 
            this.addElementToolStripMenuItem.Name = "addElementToolStripMenuItem";
            this.addElementToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.addElementToolStripMenuItem.Text = "Add to Page";
            this.addElementToolStripMenuItem.Click += new System.EventHandler(this.addElementToolStripMenuItem_Click);
            // 
            // refreshElementsToolStripMenuItem
            // 
            this.refreshElementsToolStripMenuItem.Name = "refreshElementsToolStripMenuItem";
            this.refreshElementsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.refreshElementsToolStripMenuItem.Text = "Refresh";
            this.refreshElementsToolStripMenuItem.Click += new System.EventHandler(this.refreshElementsToolStripMenuItem_Click);
            // 
            // DashboardLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvDashboardLibrary);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DashboardLibrary";
            this.Size = new System.Drawing.Size(265, 388);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextPageLibrary.ResumeLayout(false);
            this.contextElementLibrary.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quaberia.Core.UI.NativeTreeView tvDashboardLibrary;
        private System.Windows.Forms.ImageList dashboardIconList;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private Quaberia.Core.UI.ToolStripSpringTextBox txtSearch;
        private System.Windows.Forms.ToolStripButton btnTaskLibraryClearSearch;
        private System.Windows.Forms.ContextMenuStrip contextPageLibrary;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPageToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextElementLibrary;
        private System.Windows.Forms.ToolStripMenuItem refreshElementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addElementToolStripMenuItem;
    }
}
