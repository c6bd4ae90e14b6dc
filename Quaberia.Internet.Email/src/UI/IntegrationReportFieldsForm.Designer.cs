namespace Quaberia.Internet.Email.UI {
    public partial class IntegrationReportFieldsForm : global::System.Windows.Forms.Form { 
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnCancel = new global::System.Windows.Forms.Button();
            this.btnOk = new global::System.Windows.Forms.Button();
            this.dgvFields = new global::System.Windows.Forms.DataGridView();
            this.FieldName = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.XPath = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FieldType = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
            this.FieldFormat = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            ((global::System.ComponentModel.ISupportInitialize)(this.dgvFields)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new global::System.Drawing.Point(397, 276);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new global::System.Drawing.Point(316, 276);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new global::System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // dgvFields
            // 
            this.dgvFields.AllowDrop = true;
            this.dgvFields.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.dgvFields.AutoSizeColumnsMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFields.BackgroundColor = global::System.Drawing.SystemColors.Window;
            this.dgvFields.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvFields.ColumnHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvFields.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFields.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName,
            this.XPath,
            this.FieldType,
            this.FieldFormat});
            this.dgvFields.EditMode = global::System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFields.GridColor = global::System.Drawing.SystemColors.ControlLight;
            this.dgvFields.Location = new global::System.Drawing.Point(12, 12);
            this.dgvFields.Name = "dgvFields";
            this.dgvFields.RowHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvFields.Size = new global::System.Drawing.Size(460, 258);
            this.dgvFields.TabIndex = 4;
            this.dgvFields.CellClick += new global::System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFields_CellClick);
            this.dgvFields.CellValueChanged += new global::System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFields_CellValueChanged);
            this.dgvFields.DefaultValuesNeeded += new global::System.Windows.Forms.DataGridViewRowEventHandler(this.dgvFields_DefaultValuesNeeded);
            this.dgvFields.RowStateChanged += new global::System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvFields_RowStateChanged);
            this.dgvFields.DragDrop += new global::System.Windows.Forms.DragEventHandler(this.dgvFields_DragDrop);
            this.dgvFields.DragOver += new global::System.Windows.Forms.DragEventHandler(this.dgvFields_DragOver);
            this.dgvFields.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.dgvFields_MouseDown);
            this.dgvFields.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.dgvFields_MouseMove);
            // 
            // FieldName
            // 
            this.FieldName.HeaderText = "Field Name";
            this.FieldName.Name = "FieldName";
            // 
            // XPath
            // 
            this.XPath.HeaderText = "XPath";
            this.XPath.Name = "XPath";
            // 
            // FieldType
            // 
            this.FieldType.HeaderText = "Field Type";
            this.FieldType.Name = "FieldType";
            // 
            // FieldFormat
            // 
            this.FieldFormat.HeaderText = "Field Format";
            this.FieldFormat.Name = "FieldFormat";
            this.FieldFormat.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            this.FieldFormat.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IntegrationReportFieldsForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(484, 311);
            this.Controls.Add(this.dgvFields);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "IntegrationReportFieldsForm";
            this.ShowIcon = false;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fields";
            ((global::System.ComponentModel.ISupportInitialize)(this.dgvFields)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private global::System.Windows.Forms.Button btnCancel;
        private global::System.Windows.Forms.Button btnOk;
        private global::System.Windows.Forms.DataGridView dgvFields;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn XPath;
        private global::System.Windows.Forms.DataGridViewComboBoxColumn FieldType;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn FieldFormat;
    }
}
