namespace Quaberia.UI.Panels
{
    partial class DashboardEditor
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.dashboardTab = new System.Windows.Forms.TabPage();
            this.lblDashboardPanelInstruction = new System.Windows.Forms.Label();
            this.dashboardPagesPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pageContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnContextConfigurePage = new System.Windows.Forms.ToolStripMenuItem();
            this.btnContextPreviewPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnContextMovePageUp = new System.Windows.Forms.ToolStripMenuItem();
            this.btnContextMovePageDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnContextCopyPage = new System.Windows.Forms.ToolStripMenuItem();
            this.btnContextDeletePage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnContextPageHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.dashboardToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnMovePageUp = new System.Windows.Forms.ToolStripButton();
            this.btnMovePageDown = new System.Windows.Forms.ToolStripButton();
            this.btnCopyPage = new System.Windows.Forms.ToolStripButton();
            this.btnDeletePage = new System.Windows.Forms.ToolStripButton();
            this.btnSelectedPageHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmbStyle = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.cmbYearStartMonth = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.lblDisplayMode = new System.Windows.Forms.ToolStripLabel();
            this.cmbDisplayMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSchedule = new System.Windows.Forms.ToolStripButton();
            this.pageTab = new System.Windows.Forms.TabPage();
            this.lblPagePanelInstruction = new System.Windows.Forms.Label();
            this.dashboardElementPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dashboardElementScrollPanel = new System.Windows.Forms.Panel();
            this.pageToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.btnNextPage = new System.Windows.Forms.ToolStripButton();
            this.cmbPage = new System.Windows.Forms.ToolStripComboBox();
            this.btnCurrentPageHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblConnection = new System.Windows.Forms.ToolStripLabel();
            this.cmbConnection = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.lblElementCount = new System.Windows.Forms.ToolStripLabel();
            this.previewTab = new System.Windows.Forms.TabPage();
            this.previewBrowser = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnPreviewPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnPreviewNextPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenInBrowser = new System.Windows.Forms.ToolStripButton();
            this.btnCopyLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLinkToDevice = new System.Windows.Forms.ToolStripButton();
            this.historyTab = new System.Windows.Forms.TabPage();
            this.historyPanel = new JobPanel(this.components);
            this.tabControl.SuspendLayout();
            this.dashboardTab.SuspendLayout();
            this.pageContextMenu.SuspendLayout();
            this.dashboardToolStrip.SuspendLayout();
            this.pageTab.SuspendLayout();
            this.pageToolStrip.SuspendLayout();
            this.previewTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewBrowser)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.historyTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.dashboardTab);
            this.tabControl.Controls.Add(this.pageTab);
            this.tabControl.Controls.Add(this.previewTab);
            this.tabControl.Controls.Add(this.historyTab);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(676, 455);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // dashboardTab
            // 
            this.dashboardTab.AllowDrop = true;
            this.dashboardTab.Controls.Add(this.lblDashboardPanelInstruction);
            this.dashboardTab.Controls.Add(this.dashboardPagesPanel);
            this.dashboardTab.Controls.Add(this.dashboardToolStrip);
            this.dashboardTab.Location = new System.Drawing.Point(4, 22);
            this.dashboardTab.Name = "dashboardTab";
            this.dashboardTab.Size = new System.Drawing.Size(668, 429);
            this.dashboardTab.TabIndex = 0;
            this.dashboardTab.Text = "Dashboard";
            this.dashboardTab.UseVisualStyleBackColor = true;
            // 
            // lblDashboardPanelInstruction
            // 
            this.lblDashboardPanelInstruction.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDashboardPanelInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDashboardPanelInstruction.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDashboardPanelInstruction.Location = new System.Drawing.Point(122, 216);
            this.lblDashboardPanelInstruction.Name = "lblDashboardPanelInstruction";
            this.lblDashboardPanelInstruction.Size = new System.Drawing.Size(417, 19);
            this.lblDashboardPanelInstruction.TabIndex = 1;
            this.lblDashboardPanelInstruction.Text = "Drag pages from the Page Library to add them to the dashboard";
            this.lblDashboardPanelInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dashboardPagesPanel
            // 
            this.dashboardPagesPanel.AllowDrop = true;
            this.dashboardPagesPanel.AutoScroll = true;
            this.dashboardPagesPanel.ContextMenuStrip = this.pageContextMenu;
            this.dashboardPagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboardPagesPanel.Location = new System.Drawing.Point(0, 25);
            this.dashboardPagesPanel.Name = "dashboardPagesPanel";
            this.dashboardPagesPanel.Size = new System.Drawing.Size(668, 404);
            this.dashboardPagesPanel.TabIndex = 0;
            this.dashboardPagesPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.dashboardPagesPanel_DragDrop);
            this.dashboardPagesPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.dashboardPagesPanel_DragEnter);
            this.dashboardPagesPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.dashboardPagesPanel_DragOver);
            // 
            // pageContextMenu
            // 
            this.pageContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnContextConfigurePage,
            this.btnContextPreviewPage,
            this.toolStripSeparator3,
            this.btnContextMovePageUp,
            this.btnContextMovePageDown,
            this.toolStripSeparator8,
            this.btnContextCopyPage,
            this.btnContextDeletePage,
            this.toolStripSeparator6,
            this.btnContextPageHelp});
            this.pageContextMenu.Name = "contextTask";
            this.pageContextMenu.Size = new System.Drawing.Size(139, 176);
            this.pageContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.pageContextMenu_Opening);
            // 
            // btnContextConfigurePage
            // 
            this.btnContextConfigurePage.Name = "btnContextConfigurePage";
            this.btnContextConfigurePage.Size = new System.Drawing.Size(138, 22);
            this.btnContextConfigurePage.Text = "Configure";
            this.btnContextConfigurePage.Click += new System.EventHandler(this.btnContextConfigurePage_Click);
            // 
            // btnContextPreviewPage
            // 
            this.btnContextPreviewPage.Name = "btnContextPreviewPage";
            this.btnContextPreviewPage.Size = new System.Drawing.Size(138, 22);
            this.btnContextPreviewPage.Text = "Preview";
            this.btnContextPreviewPage.Click += new System.EventHandler(this.btnContextPreviewPage_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(135, 6);
            // 
            // btnContextMovePageUp
            // 
            this.btnContextMovePageUp.Name = "btnContextMovePageUp";
            this.btnContextMovePageUp.Size = new System.Drawing.Size(138, 22);
            this.btnContextMovePageUp.Text = "Move Up";
            this.btnContextMovePageUp.Click += new System.EventHandler(this.btnContextMovePageUp_Click);
            // 
            // btnContextMovePageDown
            // 
            this.btnContextMovePageDown.Name = "btnContextMovePageDown";
            this.btnContextMovePageDown.Size = new System.Drawing.Size(138, 22);
            this.btnContextMovePageDown.Text = "Move Down";
            this.btnContextMovePageDown.Click += new System.EventHandler(this.btnContextMovePageDown_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(135, 6);
            // 
            // btnContextCopyPage
            // 
            this.btnContextCopyPage.Name = "btnContextCopyPage";
            this.btnContextCopyPage.Size = new System.Drawing.Size(138, 22);
            this.btnContextCopyPage.Text = "Copy";
            this.btnContextCopyPage.Click += new System.EventHandler(this.btnContextCopyPage_Click);
            // 
            // btnContextDeletePage
            // 
            this.btnContextDeletePage.Name = "btnContextDeletePage";
            this.btnContextDeletePage.Size = new System.Drawing.Size(138, 22);
            this.btnContextDeletePage.Text = "Delete";
            this.btnContextDeletePage.Click += new System.EventHandler(this.btnContextDeletePage_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(135, 6);
            // 
            // btnContextPageHelp
            // 
            this.btnContextPageHelp.Name = "btnContextPageHelp";
            this.btnContextPageHelp.Size = new System.Drawing.Size(138, 22);
            this.btnContextPageHelp.Text = "Help";
            this.btnContextPageHelp.Click += new System.EventHandler(this.btnContextPageHelp_Click);
            // 
            // dashboardToolStrip
            // 
            this.dashboardToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.dashboardToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnMovePageUp,
            this.btnMovePageDown,
            this.btnCopyPage,
            this.btnDeletePage,
            this.btnSelectedPageHelp,
            this.toolStripSeparator4,
            this.toolStripLabel2,
            this.cmbStyle,
            this.toolStripSeparator11,
            this.toolStripLabel4,
            this.cmbYearStartMonth,
            this.lblDisplayMode,
            this.cmbDisplayMode,
            this.toolStripSeparator9,
            this.toolStripSeparator10,
            this.btnSchedule});
            this.dashboardToolStrip.Location = new System.Drawing.Point(0, 0);
            this.dashboardToolStrip.Name = "dashboardToolStrip";
            this.dashboardToolStrip.Size = new System.Drawing.Size(668, 25);
            this.dashboardToolStrip.TabIndex = 1;
            this.dashboardToolStrip.Text = "toolStrip1";
            // 
            // btnMovePageUp
            // 
            this.btnMovePageUp.Image = Quaberia.UI.Properties.Resources.dashboard_page_arrow_up;
            this.btnMovePageUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMovePageUp.Name = "btnMovePageUp";
            this.btnMovePageUp.Size = new System.Drawing.Size(75, 22);
            this.btnMovePageUp.Text = "Move Up";
            this.btnMovePageUp.ToolTipText = "Move the selected page up";
            this.btnMovePageUp.Click += new System.EventHandler(this.btnMovePageUp_Click);
            // 
            // btnMovePageDown
            // 
            this.btnMovePageDown.Image = Quaberia.UI.Properties.Resources.dashboard_page_arrow_down;
            this.btnMovePageDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMovePageDown.Name = "btnMovePageDown";
            this.btnMovePageDown.Size = new System.Drawing.Size(91, 22);
            this.btnMovePageDown.Text = "Move Down";
            this.btnMovePageDown.ToolTipText = "Move the selected page down";
            this.btnMovePageDown.Click += new System.EventHandler(this.btnMovePageDown_Click);
            // 
            // btnCopyPage
            // 
            this.btnCopyPage.Image = Quaberia.UI.Properties.Resources.dashboard_page_add2;
            this.btnCopyPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopyPage.Name = "btnCopyPage";
            this.btnCopyPage.Size = new System.Drawing.Size(84, 22);
            this.btnCopyPage.Text = "Copy";
            this.btnCopyPage.ToolTipText = "Copy the selected page";
            this.btnCopyPage.Click += new System.EventHandler(this.btnCopyPage_Click);
            // 
            // btnDeletePage
            // 
            this.btnDeletePage.Image = Quaberia.UI.Properties.Resources.dashboard_page_delete2;
            this.btnDeletePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeletePage.Name = "btnDeletePage";
            this.btnDeletePage.Size = new System.Drawing.Size(89, 22);
            this.btnDeletePage.Text = "Delete";
            this.btnDeletePage.ToolTipText = "Delete the selected page";
            this.btnDeletePage.Click += new System.EventHandler(this.btnDeletePage_Click);
            // 
            // btnSelectedPageHelp
            // 
            this.btnSelectedPageHelp.Image = Quaberia.UI.Properties.Resources.dashboard_page_help;
            this.btnSelectedPageHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectedPageHelp.Name = "btnSelectedPageHelp";
            this.btnSelectedPageHelp.Size = new System.Drawing.Size(52, 22);
            this.btnSelectedPageHelp.Text = "Help";
            this.btnSelectedPageHelp.ToolTipText = "Show documentation for the selected page";
            this.btnSelectedPageHelp.Click += new System.EventHandler(this.btnSelectedPageHelp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel2.Text = "Style";
            // 
            // cmbStyle
            // 
            this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStyle.Items.AddRange(new object[] {
            "Standard",
            "Dark"});
            this.cmbStyle.Name = "cmbStyle";
            this.cmbStyle.Size = new System.Drawing.Size(60, 25);
            this.cmbStyle.ToolTipText = "Select the style for the pages on this dashboard";
            this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel4.Text = "Year Start";
            // 
            // cmbYearStartMonth
            // 
            this.cmbYearStartMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYearStartMonth.Items.AddRange(new object[] {
            "January",
            "February",
            "March",
            "April",
            "May",
            "June",
            "July",
            "August",
            "September",
            "October",
            "November",
            "December"});
            this.cmbYearStartMonth.Name = "cmbYearStart";
            this.cmbYearStartMonth.Size = new System.Drawing.Size(75, 25);
            this.cmbYearStartMonth.ToolTipText = "Select the month you want yearly figures to be calculated from";
            this.cmbYearStartMonth.SelectedIndexChanged += new System.EventHandler(this.cmbYearStartMonth_SelectedIndexChanged);
            // 
            // btnSchedule
            // 
            this.btnSchedule.Image = Quaberia.UI.Properties.Resources.alarm;
            this.btnSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSchedule.Name = "btnSchedule";
            this.btnSchedule.Size = new System.Drawing.Size(75, 22);
            this.btnSchedule.Text = "Schedule";
            this.btnSchedule.ToolTipText = "Set up a schedule to refresh the dashboard automatically";
            this.btnSchedule.Click += new System.EventHandler(this.btnSchedule_Click);
            // 
            // pageTab
            // 
            this.pageTab.AllowDrop = true;
            this.pageTab.Controls.Add(this.lblPagePanelInstruction);
            this.pageTab.Controls.Add(this.dashboardElementPanel);
            this.pageTab.Controls.Add(this.dashboardElementScrollPanel);
            this.pageTab.Controls.Add(this.pageToolStrip);
            this.pageTab.Location = new System.Drawing.Point(4, 22);
            this.pageTab.Name = "pageTab";
            this.pageTab.Size = new System.Drawing.Size(668, 429);
            this.pageTab.TabIndex = 1;
            this.pageTab.Text = "Page";
            this.pageTab.UseVisualStyleBackColor = true;
            // 
            // lblPagePanelInstruction
            // 
            this.lblPagePanelInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPagePanelInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPagePanelInstruction.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPagePanelInstruction.Location = new System.Drawing.Point(14, 216);
            this.lblPagePanelInstruction.Name = "lblPagePanelInstruction";
            this.lblPagePanelInstruction.Size = new System.Drawing.Size(637, 19);
            this.lblPagePanelInstruction.TabIndex = 0;
            this.lblPagePanelInstruction.Text = "Drag elements from the Element Library to add them to the page";
            this.lblPagePanelInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPagePanelInstruction.DragDrop += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragDrop);
            this.lblPagePanelInstruction.DragEnter += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragEnter);
            this.lblPagePanelInstruction.DragOver += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragOver);
            // 
            // dashboardElementPanel
            // 
            this.dashboardElementPanel.AllowDrop = true;
            this.dashboardElementPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dashboardElementPanel.BackColor = System.Drawing.SystemColors.Window;
            this.dashboardElementPanel.ColumnCount = 2;
            this.dashboardElementPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 334F));
            this.dashboardElementPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 334F));
            this.dashboardElementPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboardElementPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.dashboardElementPanel.Location = new System.Drawing.Point(0, 25);
            this.dashboardElementPanel.Margin = new System.Windows.Forms.Padding(5);
            this.dashboardElementPanel.Name = "dashboardElementPanel";
            this.dashboardElementPanel.Padding = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.dashboardElementPanel.RowCount = 2;
            this.dashboardElementPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 202F));
            this.dashboardElementPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 202F));
            this.dashboardElementPanel.Size = new System.Drawing.Size(668, 404);
            this.dashboardElementPanel.TabIndex = 0;
            this.dashboardElementPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragDrop);
            this.dashboardElementPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragEnter);
            this.dashboardElementPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.dashboardElementPanel_DragOver);
            // 
            // dashboardElementScrollPanel
            // 
            this.dashboardElementScrollPanel.AutoScroll = true;
            this.dashboardElementScrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboardElementScrollPanel.Location = new System.Drawing.Point(0, 25);
            this.dashboardElementScrollPanel.Name = "dashboardElementScrollPanel";
            this.dashboardElementScrollPanel.Size = new System.Drawing.Size(668, 404);
            this.dashboardElementScrollPanel.TabIndex = 12;
            this.dashboardElementScrollPanel.ClientSizeChanged += new System.EventHandler(this.dashboardElementScrollPanel_ClientSizeChanged);
            // 
            // pageToolStrip
            // 
            this.pageToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.pageToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPreviousPage,
            this.toolStripLabel3,
            this.btnNextPage,
            this.cmbPage,
            this.btnCurrentPageHelp,
            this.toolStripSeparator1,
            this.lblConnection,
            this.cmbConnection,
            this.toolStripSeparator5,
            this.lblElementCount});
            this.pageToolStrip.Location = new System.Drawing.Point(0, 0);
            this.pageToolStrip.Name = "pageToolStrip";
            this.pageToolStrip.Size = new System.Drawing.Size(668, 25);
            this.pageToolStrip.TabIndex = 0;
            this.pageToolStrip.Text = "toolStrip1";
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPreviousPage.Image = Quaberia.UI.Properties.Resources.resultset_previous;
            this.btnPreviousPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(23, 22);
            this.btnPreviousPage.Text = "Previous Page";
            this.btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPage_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel3.Text = "Page";
            // 
            // btnNextPage
            // 
            this.btnNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNextPage.Image = Quaberia.UI.Properties.Resources.resultset_next;
            this.btnNextPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(23, 22);
            this.btnNextPage.Text = "Next Page";
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // cmbPage
            // 
            this.cmbPage.AutoSize = false;
            this.cmbPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPage.Name = "cmbPage";
            this.cmbPage.Size = new System.Drawing.Size(170, 23);
            this.cmbPage.ToolTipText = "Page Selection";
            this.cmbPage.SelectedIndexChanged += new System.EventHandler(this.cmbPage_SelectedIndexChanged);
            // 
            // btnCurrentPageHelp
            // 
            this.btnCurrentPageHelp.Image = Quaberia.UI.Properties.Resources.dashboard_page_help;
            this.btnCurrentPageHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCurrentPageHelp.Name = "btnCurrentPageHelp";
            this.btnCurrentPageHelp.Size = new System.Drawing.Size(52, 22);
            this.btnCurrentPageHelp.Text = "Help";
            this.btnCurrentPageHelp.ToolTipText = "Show documentation for this page";
            this.btnCurrentPageHelp.Click += new System.EventHandler(this.btnCurrentPageHelp_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // lblDisplayMode
            // 
            this.lblDisplayMode.Name = "lblDisplayMode";
            this.lblDisplayMode.Size = new System.Drawing.Size(85, 22);
            this.lblDisplayMode.Text = "Display Mode";
            this.lblDisplayMode.ToolTipText = "Select the way the cards are displayed";
            // 
            // cmbDisplayMode
            // 
            this.cmbDisplayMode.AutoSize = true;
            this.cmbDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDisplayMode.Name = "cmbDisplayMode";
            this.cmbDisplayMode.ToolTipText = "Select the way the cards are displayed";
            this.cmbDisplayMode.Items.AddRange(new object[] {
            "Grid",
            "Standard"});
            this.cmbDisplayMode.SelectedIndex = 0;
            this.cmbDisplayMode.SelectedIndexChanged += new System.EventHandler(this.cmbDisplayMode_SelectedIndexChanged);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lblConnection
            // 
            this.lblConnection.Image = Quaberia.UI.Properties.Resources.tree;
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(85, 22);
            this.lblConnection.Text = "Connection";
            // 
            // cmbConnection
            // 
            this.cmbConnection.AutoSize = false;
            this.cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnection.Name = "cmbConnection";
            this.cmbConnection.Size = new System.Drawing.Size(170, 23);
            this.cmbConnection.ToolTipText = "Select the connection to the data source for this page";
            this.cmbConnection.DropDown += new System.EventHandler(this.cmbConnection_DropDown);
            this.cmbConnection.SelectedIndexChanged += new System.EventHandler(this.cmbConnection_SelectedIndexChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // lblElementCount
            // 
            this.lblElementCount.Name = "lblElementCount";
            this.lblElementCount.Size = new System.Drawing.Size(81, 22);
            this.lblElementCount.Text = "0 / 8 Elements";
            // 
            // previewTab
            // 
            this.previewTab.Controls.Add(this.previewBrowser);
            this.previewTab.Controls.Add(this.toolStrip1);
            this.previewTab.Location = new System.Drawing.Point(4, 22);
            this.previewTab.Name = "previewTab";
            this.previewTab.Size = new System.Drawing.Size(668, 429);
            this.previewTab.TabIndex = 2;
            this.previewTab.Text = "Preview";
            this.previewTab.UseVisualStyleBackColor = true;
            // 
            // previewBrowser
            // 
            this.previewBrowser.CreationProperties = null;
            this.previewBrowser.DefaultBackgroundColor = System.Drawing.Color.White;
            this.previewBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewBrowser.Location = new System.Drawing.Point(0, 25);
            this.previewBrowser.Name = "previewBrowser2";
            this.previewBrowser.Size = new System.Drawing.Size(668, 404);
            this.previewBrowser.TabIndex = 2;
            this.previewBrowser.ZoomFactor = 1D;
            this.previewBrowser.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.previewBrowser_NavigationCompleted);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPreviewPreviousPage,
            this.toolStripLabel1,
            this.btnPreviewNextPage,
            this.toolStripSeparator2,
            this.btnOpenInBrowser,
            this.btnCopyLink,
            this.toolStripSeparator7,
            this.btnLinkToDevice});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(668, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnPreviewPreviousPage
            // 
            this.btnPreviewPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPreviewPreviousPage.Image = Quaberia.UI.Properties.Resources.resultset_previous;
            this.btnPreviewPreviousPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreviewPreviousPage.Name = "btnPreviewPreviousPage";
            this.btnPreviewPreviousPage.Size = new System.Drawing.Size(23, 22);
            this.btnPreviewPreviousPage.Text = "Previous Page";
            this.btnPreviewPreviousPage.Click += new System.EventHandler(this.btnPreviewPreviousPage_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel1.Text = "Page";
            // 
            // btnPreviewNextPage
            // 
            this.btnPreviewNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPreviewNextPage.Image = Quaberia.UI.Properties.Resources.resultset_next;
            this.btnPreviewNextPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreviewNextPage.Name = "btnPreviewNextPage";
            this.btnPreviewNextPage.Size = new System.Drawing.Size(23, 22);
            this.btnPreviewNextPage.Text = "Next Page";
            this.btnPreviewNextPage.Click += new System.EventHandler(this.btnPreviewNextPage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnOpenInBrowser
            // 
            this.btnOpenInBrowser.Image = Quaberia.UI.Properties.Resources.dashboard_internet;
            this.btnOpenInBrowser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenInBrowser.Name = "btnOpenInBrowser";
            this.btnOpenInBrowser.Size = new System.Drawing.Size(114, 22);
            this.btnOpenInBrowser.Text = "Open in Browser";
            this.btnOpenInBrowser.ToolTipText = "Open the dashboard in your web browser";
            this.btnOpenInBrowser.Click += new System.EventHandler(this.btnOpenInBrowser_Click);
            // 
            // btnCopyLink
            // 
            this.btnCopyLink.Image = Quaberia.UI.Properties.Resources.clipboard_internet;
            this.btnCopyLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopyLink.Name = "btnCopyLink";
            this.btnCopyLink.Size = new System.Drawing.Size(80, 22);
            this.btnCopyLink.Text = "Copy Link";
            this.btnCopyLink.ToolTipText = "Copies a link to the dashboard to the clipboard";
            this.btnCopyLink.Click += new System.EventHandler(this.btnCopyLink_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // btnLinkToDevice
            // 
            this.btnLinkToDevice.Image = Quaberia.UI.Properties.Resources.tv_link;
            this.btnLinkToDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLinkToDevice.Name = "btnLinkToDevice";
            this.btnLinkToDevice.Size = new System.Drawing.Size(102, 22);
            this.btnLinkToDevice.Text = "Link To Device";
            this.btnLinkToDevice.ToolTipText = "Link the dashboard to another device, such as a TV";
            this.btnLinkToDevice.Click += new System.EventHandler(this.btnLinkToDevice_Click);
            // 
            // historyTab
            // 
            this.historyTab.Controls.Add(this.historyPanel);
            this.historyTab.Location = new System.Drawing.Point(4, 22);
            this.historyTab.Name = "historyTab";
            this.historyTab.Padding = new System.Windows.Forms.Padding(3);
            this.historyTab.Size = new System.Drawing.Size(668, 429);
            this.historyTab.TabIndex = 3;
            this.historyTab.Text = "History";
            this.historyTab.UseVisualStyleBackColor = true;
            // 
            // historyPanel
            // 
            this.historyPanel.BackColor = System.Drawing.SystemColors.Window;
            this.historyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyPanel.Location = new System.Drawing.Point(3, 3);
            this.historyPanel.Log = null;
            this.historyPanel.Name = "historyPanel";
            this.historyPanel.Reporting = null;
            this.historyPanel.Size = new System.Drawing.Size(662, 423);
            this.historyPanel.TabIndex = 0;
            this.historyPanel.WorkflowTypeName = "Dashboard";
            // 
            // DashboardEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "DashboardEditor";
            this.Size = new System.Drawing.Size(676, 455);
            this.Load += new System.EventHandler(this.DashboardEditor_Load);
            this.tabControl.ResumeLayout(false);
            this.dashboardTab.ResumeLayout(false);
            this.dashboardTab.PerformLayout();
            this.pageContextMenu.ResumeLayout(false);
            this.dashboardToolStrip.ResumeLayout(false);
            this.dashboardToolStrip.PerformLayout();
            this.pageTab.ResumeLayout(false);
            this.pageTab.PerformLayout();
            this.pageToolStrip.ResumeLayout(false);
            this.pageToolStrip.PerformLayout();
            this.previewTab.ResumeLayout(false);
            this.previewTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewBrowser)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.historyTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage dashboardTab;
        private System.Windows.Forms.TabPage pageTab;
        private System.Windows.Forms.TabPage previewTab;
        private System.Windows.Forms.TabPage historyTab;
        private System.Windows.Forms.ToolStrip dashboardToolStrip;
        private System.Windows.Forms.ToolStripButton btnMovePageUp;
        private System.Windows.Forms.ToolStripButton btnMovePageDown;
        private System.Windows.Forms.ToolStripButton btnCopyPage;
        private System.Windows.Forms.ToolStripButton btnDeletePage;
        private System.Windows.Forms.ContextMenuStrip pageContextMenu;
        private System.Windows.Forms.ToolStripMenuItem btnContextCopyPage;
        private System.Windows.Forms.ToolStripMenuItem btnContextDeletePage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem btnContextMovePageUp;
        private System.Windows.Forms.ToolStripMenuItem btnContextMovePageDown;
        private System.Windows.Forms.ToolStrip pageToolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox cmbPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel lblConnection;
        private System.Windows.Forms.ToolStripComboBox cmbConnection;
        private System.Windows.Forms.Panel dashboardElementScrollPanel;
        private System.Windows.Forms.TableLayoutPanel dashboardElementPanel;
        private System.Windows.Forms.Label lblPagePanelInstruction;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label lblDashboardPanelInstruction;
        private System.Windows.Forms.ToolStripButton btnOpenInBrowser;
        private System.Windows.Forms.ToolStripButton btnPreviewPreviousPage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton btnPreviewNextPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private JobPanel historyPanel;
        private System.Windows.Forms.FlowLayoutPanel dashboardPagesPanel;
        private System.Windows.Forms.ToolStripMenuItem btnContextConfigurePage;
        private System.Windows.Forms.ToolStripMenuItem btnContextPreviewPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripComboBox cmbYearStartMonth;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripLabel lblDisplayMode;
        private System.Windows.Forms.ToolStripComboBox cmbDisplayMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnSchedule;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox cmbStyle;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel lblElementCount;
        private System.Windows.Forms.ToolStripButton btnPreviousPage;
        private System.Windows.Forms.ToolStripButton btnNextPage;
        private System.Windows.Forms.ToolStripButton btnCopyLink;
        private System.Windows.Forms.ToolStripButton btnSelectedPageHelp;
        private System.Windows.Forms.ToolStripButton btnCurrentPageHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem btnContextPageHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnLinkToDevice;
        private Microsoft.Web.WebView2.WinForms.WebView2 previewBrowser;
    }
}
