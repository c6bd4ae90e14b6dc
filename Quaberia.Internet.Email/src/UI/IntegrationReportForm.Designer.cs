using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaberia.Internet.Email.UI
{
    partial class IntegrationReportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private DataGridView dgvSuccessFiles;
        private Label label1;
        private TextBox txtTitle;
        private Button btnCancel;
        private Button btnOk;
        private DataGridView dgvFailFiles;
        private Label label2;
        private Label label3;
        private SplitContainer splitContainer1;
        private DataGridViewTextBoxColumn successFile;
        private DataGridViewComboBoxColumn successFormat;
        private DataGridViewComboBoxColumn successDataType;
        private DataGridViewButtonColumn successCustomise;
        private DataGridViewButtonColumn successConditions;
        private DataGridViewTextBoxColumn failFile;
        private DataGridViewComboBoxColumn failFormat;
        private DataGridViewComboBoxColumn failDataType;
        private DataGridViewButtonColumn failFields;
        private DataGridViewButtonColumn failConditions;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvSuccessFiles = new System.Windows.Forms.DataGridView();
            this.successFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.successFormat = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.successDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.successCustomise = new System.Windows.Forms.DataGridViewButtonColumn();
            this.successConditions = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.dgvFailFiles = new System.Windows.Forms.DataGridView();
            this.failFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.failFormat = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.failDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.failFields = new System.Windows.Forms.DataGridViewButtonColumn();
            this.failConditions = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSuccessFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFailFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSuccessFiles
            // 
            this.dgvSuccessFiles.AllowDrop = true;
            this.dgvSuccessFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSuccessFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSuccessFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSuccessFiles.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSuccessFiles.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSuccessFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSuccessFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.successFile,
            this.successFormat,
            this.successDataType,
            this.successCustomise,
            this.successConditions});
            this.dgvSuccessFiles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSuccessFiles.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvSuccessFiles.Location = new System.Drawing.Point(0, 19);
            this.dgvSuccessFiles.Name = "dgvSuccessFiles";
            this.dgvSuccessFiles.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSuccessFiles.Size = new System.Drawing.Size(592, 159);
            this.dgvSuccessFiles.TabIndex = 3;
            this.dgvSuccessFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellClick);
            this.dgvSuccessFiles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellContentClick);
            this.dgvSuccessFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellDoubleClick);
            this.dgvSuccessFiles.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellEnter);
            this.dgvSuccessFiles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellValueChanged);
            this.dgvSuccessFiles.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvInputFiles_CurrentCellDirtyStateChanged);
            this.dgvSuccessFiles.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvInputFiles_DefaultValuesNeeded);
            this.dgvSuccessFiles.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvInputFiles_Scroll);
            this.dgvSuccessFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvInputFiles_DragDrop);
            this.dgvSuccessFiles.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvInputFiles_DragOver);
            this.dgvSuccessFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvInputFiles_MouseDown);
            this.dgvSuccessFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgvInputFiles_MouseMove);
            // 
            // successFile
            // 
            this.successFile.FillWeight = 148.9002F;
            this.successFile.HeaderText = "File";
            this.successFile.Name = "successFile";
            // 
            // successFormat
            // 
            this.successFormat.FillWeight = 99.26678F;
            this.successFormat.HeaderText = "Format";
            this.successFormat.Name = "successFormat";
            // 
            // successDataType
            // 
            this.successDataType.FillWeight = 99.26678F;
            this.successDataType.HeaderText = "Data Type";
            this.successDataType.Name = "successDataType";
            // 
            // successCustomise
            // 
            this.successCustomise.FillWeight = 99.26678F;
            this.successCustomise.HeaderText = "Fields";
            this.successCustomise.Name = "successCustomise";
            this.successCustomise.Text = "";
            // 
            // successConditions
            // 
            this.successConditions.FillWeight = 103.2995F;
            this.successConditions.HeaderText = "Conditions";
            this.successConditions.Name = "successConditions";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Report Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTitle.Location = new System.Drawing.Point(80, 10);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(524, 20);
            this.txtTitle.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(529, 404);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(448, 404);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // dgvFailFiles
            // 
            this.dgvFailFiles.AllowDrop = true;
            this.dgvFailFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvFailFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFailFiles.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvFailFiles.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvFailFiles.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvFailFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFailFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.failFile,
            this.failFormat,
            this.failDataType,
            this.failFields,
            this.failConditions});
            this.dgvFailFiles.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFailFiles.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvFailFiles.Location = new System.Drawing.Point(0, 19);
            this.dgvFailFiles.Name = "dgvFailFiles";
            this.dgvFailFiles.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvFailFiles.Size = new System.Drawing.Size(592, 155);
            this.dgvFailFiles.TabIndex = 8;
            this.dgvFailFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellClick);
            this.dgvFailFiles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellContentClick);
            this.dgvFailFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellDoubleClick);
            this.dgvFailFiles.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellEnter);
            this.dgvFailFiles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInputFiles_CellValueChanged);
            this.dgvFailFiles.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvInputFiles_CurrentCellDirtyStateChanged);
            this.dgvFailFiles.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvInputFiles_DefaultValuesNeeded);
            this.dgvFailFiles.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvInputFiles_Scroll);
            this.dgvFailFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvInputFiles_DragDrop);
            this.dgvFailFiles.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvInputFiles_DragOver);
            this.dgvFailFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvInputFiles_MouseDown);
            this.dgvFailFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgvInputFiles_MouseMove);
            // 
            // failFile
            // 
            this.failFile.FillWeight = 168.4146F;
            this.failFile.HeaderText = "File";
            this.failFile.Name = "failFile";
            // 
            // failFormat
            // 
            this.failFormat.FillWeight = 112.2764F;
            this.failFormat.HeaderText = "Format";
            this.failFormat.Name = "failFormat";
            // 
            // failDataType
            // 
            this.failDataType.FillWeight = 112.2764F;
            this.failDataType.HeaderText = "Data Type";
            this.failDataType.Name = "failDataType";
            // 
            // failFields
            // 
            this.failFields.FillWeight = 112.2764F;
            this.failFields.HeaderText = "Fields";
            this.failFields.Name = "failFields";
            // 
            // failConditions
            // 
            this.failConditions.FillWeight = 116.8376F;
            this.failConditions.HeaderText = "Conditions";
            this.failConditions.Name = "failConditions";
            this.failConditions.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.failConditions.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Fail Files";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Success Files";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 42);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvSuccessFiles);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvFailFiles);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Size = new System.Drawing.Size(592, 356);
            this.splitContainer1.SplitterDistance = 178;
            this.splitContainer1.TabIndex = 11;
            // 
            // IntegrationReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 439);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "IntegrationReportForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Integration Report Settings";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSuccessFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFailFiles)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
