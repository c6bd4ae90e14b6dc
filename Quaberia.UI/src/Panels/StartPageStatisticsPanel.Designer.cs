namespace Quaberia.UI.Panels
{
    partial class StartPageStatisticsPanel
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
            this.lblToday = new System.Windows.Forms.Label();
            this.lblTodayNo = new System.Windows.Forms.Label();
            this.lblThisMonth = new System.Windows.Forms.Label();
            this.lblThisMonthNo = new System.Windows.Forms.Label();
            this.lblThisYear = new System.Windows.Forms.Label();
            this.lblThisYearNo = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblTotalNo = new System.Windows.Forms.Label();
            this.tools = new System.Windows.Forms.ToolStrip();
            this.cmbType = new System.Windows.Forms.ToolStripComboBox();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnExportCSV = new System.Windows.Forms.ToolStripButton();
            this.btnExportHTML = new System.Windows.Forms.ToolStripButton();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // lblToday
            // 
            this.lblToday.AutoSize = true;
            this.lblToday.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblToday.Location = new System.Drawing.Point(25, 64);
            this.lblToday.Name = "lblToday";
            this.lblToday.Size = new System.Drawing.Size(49, 18);
            this.lblToday.TabIndex = 5;
            this.lblToday.Text = "Today";
            // 
            // lblTodayNo
            // 
            this.lblTodayNo.AutoSize = true;
            this.lblTodayNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F);
            this.lblTodayNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblTodayNo.Location = new System.Drawing.Point(23, 84);
            this.lblTodayNo.Name = "lblTodayNo";
            this.lblTodayNo.Size = new System.Drawing.Size(70, 51);
            this.lblTodayNo.TabIndex = 6;
            this.lblTodayNo.Text = "10";
            // 
            // lblThisMonth
            // 
            this.lblThisMonth.AutoSize = true;
            this.lblThisMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblThisMonth.Location = new System.Drawing.Point(25, 144);
            this.lblThisMonth.Name = "lblThisMonth";
            this.lblThisMonth.Size = new System.Drawing.Size(82, 18);
            this.lblThisMonth.TabIndex = 7;
            this.lblThisMonth.Text = "This Month";
            // 
            // lblThisMonthNo
            // 
            this.lblThisMonthNo.AutoSize = true;
            this.lblThisMonthNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F);
            this.lblThisMonthNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblThisMonthNo.Location = new System.Drawing.Point(23, 164);
            this.lblThisMonthNo.Name = "lblThisMonthNo";
            this.lblThisMonthNo.Size = new System.Drawing.Size(94, 51);
            this.lblThisMonthNo.TabIndex = 8;
            this.lblThisMonthNo.Text = "100";
            // 
            // lblThisYear
            // 
            this.lblThisYear.AutoSize = true;
            this.lblThisYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblThisYear.Location = new System.Drawing.Point(25, 224);
            this.lblThisYear.Name = "lblThisYear";
            this.lblThisYear.Size = new System.Drawing.Size(70, 18);
            this.lblThisYear.TabIndex = 9;
            this.lblThisYear.Text = "This Year";
            // 
            // lblThisYearNo
            // 
            this.lblThisYearNo.AutoSize = true;
            this.lblThisYearNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F);
            this.lblThisYearNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblThisYearNo.Location = new System.Drawing.Point(23, 244);
            this.lblThisYearNo.Name = "lblThisYearNo";
            this.lblThisYearNo.Size = new System.Drawing.Size(118, 51);
            this.lblThisYearNo.TabIndex = 10;
            this.lblThisYearNo.Text = "1000";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblHeader.Location = new System.Drawing.Point(21, 11);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(305, 45);
            this.lblHeader.TabIndex = 4;
            this.lblHeader.Text = "WELCOME TO QUABERIA";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblTotal.Location = new System.Drawing.Point(25, 304);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(34, 18);
            this.lblTotal.TabIndex = 11;
            this.lblTotal.Text = "All x";
            // 
            // lblTotalNo
            // 
            this.lblTotalNo.AutoSize = true;
            this.lblTotalNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F);
            this.lblTotalNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblTotalNo.Location = new System.Drawing.Point(23, 324);
            this.lblTotalNo.Name = "lblTotalNo";
            this.lblTotalNo.Size = new System.Drawing.Size(166, 51);
            this.lblTotalNo.TabIndex = 12;
            this.lblTotalNo.Text = "100000";
            // 
            // tools
            // 
            this.tools.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmbType,
            this.btnRefresh,
            this.btnExportCSV,
            this.btnExportHTML});
            this.tools.Location = new System.Drawing.Point(0, 404);
            this.tools.Name = "tools";
            this.tools.Size = new System.Drawing.Size(668, 25);
            this.tools.TabIndex = 13;
            this.tools.Text = "tools";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] {
            "All",
            "Customers",
            "Suppliers",
            "Sales Orders",
            "Purchase Orders",
            "Invoices",
            "Transactions"});
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(100, 25);
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::Quaberia.UI.Properties.Resources.reload_rotate;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(69, 22);
            this.btnRefresh.Text = " Refresh";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnRefresh.ToolTipText = "Refresh statistics";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Image = global::Quaberia.UI.Properties.Resources.mail;
            this.btnExportCSV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.Size = new System.Drawing.Size(77, 22);
            this.btnExportCSV.Text = "Send CSV";
            this.btnExportCSV.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnExportCSV.ToolTipText = "Send email with CSV attachment";
            this.btnExportCSV.Click += new System.EventHandler(this.btnExportCSV_Click);
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.Image = global::Quaberia.UI.Properties.Resources.mail_new;
            this.btnExportHTML.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportHTML.Name = "btnExportHTML";
            this.btnExportHTML.Size = new System.Drawing.Size(89, 22);
            this.btnExportHTML.Text = "Send HTML";
            this.btnExportHTML.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnExportHTML.ToolTipText = "Send email with HTML attachment";
            this.btnExportHTML.Click += new System.EventHandler(this.btnExportHTML_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox5.Image = global::Quaberia.UI.Properties.Resources.start_page;
            this.pictureBox5.InitialImage = null;
            this.pictureBox5.Location = new System.Drawing.Point(293, 0);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(375, 429);
            this.pictureBox5.TabIndex = 2;
            this.pictureBox5.TabStop = false;
            // 
            // StartPageStatisticsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tools);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.lblTotalNo);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblThisYearNo);
            this.Controls.Add(this.lblThisYear);
            this.Controls.Add(this.lblThisMonthNo);
            this.Controls.Add(this.lblThisMonth);
            this.Controls.Add(this.lblTodayNo);
            this.Controls.Add(this.lblToday);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StartPageStatisticsPanel";
            this.Size = new System.Drawing.Size(668, 429);
            this.Load += new System.EventHandler(this.StartPageStatisticsPanel_Load);
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label lblToday;
        private System.Windows.Forms.Label lblTodayNo;
        private System.Windows.Forms.Label lblThisMonth;
        private System.Windows.Forms.Label lblThisMonthNo;
        private System.Windows.Forms.Label lblThisYear;
        private System.Windows.Forms.Label lblThisYearNo;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblTotalNo;
        private System.Windows.Forms.ToolStrip tools;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripButton btnExportCSV;
        private System.Windows.Forms.ToolStripButton btnExportHTML;
        private System.Windows.Forms.ToolStripComboBox cmbType;
    }
}
