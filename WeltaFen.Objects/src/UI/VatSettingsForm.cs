/*
 * Dialog that edits VatSettings for four customer groups, Base, Eu, EuVatReg and Row, each with an
 * Enabled flag and sales and carriage tax code numbers. The constructor builds the controls, keeps
 * the settings and calls ConfigureForm, which fills every combo with codes 0 to 99 and selects the
 * stored numbers. OK copies the checkboxes and selections back into VatSettings and returns
 * DialogResult.OK; Cancel or Escape closes without writing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WeltaFen.Objects.UI
{
    public class VatSettingsForm : Form
    {
        private IContainer components = null;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox groupBox1;
        private ComboBox cbUkCarriage;
        private ComboBox cbEuNonVatCarriage;
        private ComboBox cbUkSales;
        private ComboBox cbRowCarriage;
        private ComboBox cbEuNonVatSales;
        private ComboBox cbRowSales;
        private Label lblCarriage;
        private Label lblSales;
        private Label lblRow;
        private Label lblEu;
        private Label lblBase;
        private Label label2;
        private ComboBox cbEuVatCarriage;
        private ComboBox cbEuVatSales;
        private Label label1;
        private CheckBox chkEnableRow;
        private CheckBox chkEnableEuVat;
        private CheckBox chkEnableEuNotVat;
        private CheckBox chkEnableUk;
        private LinkLabel linkHelpVat;

        /// <summary>
        /// Index i holds the code numbered i, which lets LoadTaxCodes select a stored number by
        /// index and btnOk_Click read it back through Number.
        /// </summary>
        private TaxCode[] _taxCodes = new TaxCode[100];
        public VatSettings VatSettings { get; set; }

        public VatSettingsForm(VatSettings vatSettings)
        {
            // Must run before ConfigureForm, which uses the controls created here.
            InitializeComponent();

            VatSettings = vatSettings;
            ConfigureForm();
        }

        private void ConfigureForm()
        {
            for (int i = 0; i < 100; i++)
            {
                _taxCodes[i] = new TaxCode() { Number = i, Code = String.Format("T{0}", i) };
            }

            chkEnableUk.Checked = VatSettings.Base.Enabled;
            // Setting Checked raises CheckedChanged only when the value changes; the box starts
            // unchecked, so a stored false would leave the combos enabled without this direct
            // call.
            chkEnableUk_CheckedChanged(null, null);
            LoadTaxCodes(cbUkSales, VatSettings.Base.Sales);
            LoadTaxCodes(cbUkCarriage, VatSettings.Base.Carriage);
            
            chkEnableEuNotVat.Checked = VatSettings.Eu.Enabled;
            chkEnableEuNotVat_CheckedChanged(null, null);
            LoadTaxCodes(cbEuNonVatSales, VatSettings.Eu.Sales);
            LoadTaxCodes(cbEuNonVatCarriage, VatSettings.Eu.Carriage);

            chkEnableEuVat.Checked = VatSettings.EuVatReg.Enabled;
            chkEnableEuVat_CheckedChanged(null, null);
            LoadTaxCodes(cbEuVatSales, VatSettings.EuVatReg.Sales);
            LoadTaxCodes(cbEuVatCarriage, VatSettings.EuVatReg.Carriage);

            chkEnableRow.Checked = VatSettings.Row.Enabled;
            chkEnableRow_CheckedChanged(null, null);
            LoadTaxCodes(cbRowSales, VatSettings.Row.Sales);
            LoadTaxCodes(cbRowCarriage, VatSettings.Row.Carriage);
        }

        private void LoadTaxCodes(ComboBox cb, int configuredCode)
        {
            // Each combo gets its own shallow copy of the array, because combos bound to one data
            // source share a current position and would change selection together; the TaxCode
            // items themselves are still shared.
            cb.DataSource = _taxCodes.Clone();
            // Works only because entry i has Number i; a stored code outside 0 to 99 makes the
            // SelectedIndex setter throw.
            cb.SelectedIndex = configuredCode;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            VatSettings.Base.Enabled = chkEnableUk.Checked;
            // Codes are saved even when the group's checkbox is off, so a disabled group keeps its
            // previous choice.
            VatSettings.Base.Sales = ((TaxCode)cbUkSales.SelectedItem).Number;
            VatSettings.Base.Carriage = ((TaxCode)cbUkCarriage.SelectedItem).Number;

            VatSettings.Eu.Enabled = chkEnableEuNotVat.Checked;
            VatSettings.Eu.Sales = ((TaxCode)cbEuNonVatSales.SelectedItem).Number;
            VatSettings.Eu.Carriage = ((TaxCode)cbEuNonVatCarriage.SelectedItem).Number;

            VatSettings.EuVatReg.Enabled = chkEnableEuVat.Checked;
            VatSettings.EuVatReg.Sales = ((TaxCode)cbEuVatSales.SelectedItem).Number;
            VatSettings.EuVatReg.Carriage = ((TaxCode)cbEuVatCarriage.SelectedItem).Number;

            VatSettings.Row.Enabled = chkEnableRow.Checked;
            VatSettings.Row.Sales = ((TaxCode)cbRowSales.SelectedItem).Number;
            VatSettings.Row.Carriage = ((TaxCode)cbRowCarriage.SelectedItem).Number;

            // AcceptButton is btnOk, so Enter also reaches here; a caller of ShowDialog sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void chkEnableUk_CheckedChanged(object sender, EventArgs e)
        {
            // Both combos of a group follow its checkbox; the three handlers below apply the same
            // rule to the other groups.
            cbUkSales.Enabled = cbUkCarriage.Enabled = chkEnableUk.Checked;
        }

        private void chkEnableEuNotVat_CheckedChanged(object sender, EventArgs e)
        {
            cbEuNonVatSales.Enabled = cbEuNonVatCarriage.Enabled = chkEnableEuNotVat.Checked;
        }

        private void chkEnableEuVat_CheckedChanged(object sender, EventArgs e)
        {
            cbEuVatSales.Enabled = cbEuVatCarriage.Enabled = chkEnableEuVat.Checked;
        }

        private void chkEnableRow_CheckedChanged(object sender, EventArgs e)
        {
            cbRowSales.Enabled = cbRowCarriage.Enabled = chkEnableRow.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VatSettingsForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbUkCarriage = new System.Windows.Forms.ComboBox();
            this.cbEuNonVatCarriage = new System.Windows.Forms.ComboBox();
            this.cbUkSales = new System.Windows.Forms.ComboBox();
            this.cbEuVatCarriage = new System.Windows.Forms.ComboBox();
            this.cbRowCarriage = new System.Windows.Forms.ComboBox();
            this.cbEuNonVatSales = new System.Windows.Forms.ComboBox();
            this.cbEuVatSales = new System.Windows.Forms.ComboBox();
            this.cbRowSales = new System.Windows.Forms.ComboBox();
            this.lblCarriage = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSales = new System.Windows.Forms.Label();
            this.lblRow = new System.Windows.Forms.Label();
            this.lblEu = new System.Windows.Forms.Label();
            this.lblBase = new System.Windows.Forms.Label();
            this.chkEnableRow = new System.Windows.Forms.CheckBox();
            this.chkEnableEuVat = new System.Windows.Forms.CheckBox();
            this.chkEnableEuNotVat = new System.Windows.Forms.CheckBox();
            this.chkEnableUk = new System.Windows.Forms.CheckBox();
            this.linkHelpVat = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(329, 227);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(410, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbUkCarriage);
            this.groupBox1.Controls.Add(this.cbEuNonVatCarriage);
            this.groupBox1.Controls.Add(this.cbUkSales);
            this.groupBox1.Controls.Add(this.cbEuVatCarriage);
            this.groupBox1.Controls.Add(this.cbRowCarriage);
            this.groupBox1.Controls.Add(this.cbEuNonVatSales);
            this.groupBox1.Controls.Add(this.cbEuVatSales);
            this.groupBox1.Controls.Add(this.cbRowSales);
            this.groupBox1.Controls.Add(this.lblCarriage);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lblSales);
            this.groupBox1.Controls.Add(this.lblRow);
            this.groupBox1.Controls.Add(this.lblEu);
            this.groupBox1.Controls.Add(this.lblBase);
            this.groupBox1.Controls.Add(this.chkEnableRow);
            this.groupBox1.Controls.Add(this.chkEnableEuVat);
            this.groupBox1.Controls.Add(this.chkEnableEuNotVat);
            this.groupBox1.Controls.Add(this.chkEnableUk);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(473, 209);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Override VAT Codes";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(436, 30);
            this.label2.TabIndex = 7;
            this.label2.Text = "Use this option to override the default VAT Rules for Sales and Carriage. Please click the link below for detailed information";
            // 
            // cbUkCarriage
            // 
            this.cbUkCarriage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUkCarriage.FormattingEnabled = true;
            this.cbUkCarriage.Location = new System.Drawing.Point(279, 89);
            this.cbUkCarriage.Name = "cbUkCarriage";
            this.cbUkCarriage.Size = new System.Drawing.Size(80, 21);
            this.cbUkCarriage.TabIndex = 2;
            // 
            // cbEuNonVatCarriage
            // 
            this.cbEuNonVatCarriage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEuNonVatCarriage.FormattingEnabled = true;
            this.cbEuNonVatCarriage.Location = new System.Drawing.Point(279, 116);
            this.cbEuNonVatCarriage.Name = "cbEuNonVatCarriage";
            this.cbEuNonVatCarriage.Size = new System.Drawing.Size(80, 21);
            this.cbEuNonVatCarriage.TabIndex = 5;
            // 
            // cbUkSales
            // 
            this.cbUkSales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUkSales.FormattingEnabled = true;
            this.cbUkSales.Location = new System.Drawing.Point(186, 89);
            this.cbUkSales.Name = "cbUkSales";
            this.cbUkSales.Size = new System.Drawing.Size(80, 21);
            this.cbUkSales.TabIndex = 1;
            // 
            // cbEuVatCarriage
            // 
            this.cbEuVatCarriage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEuVatCarriage.FormattingEnabled = true;
            this.cbEuVatCarriage.Location = new System.Drawing.Point(279, 143);
            this.cbEuVatCarriage.Name = "cbEuVatCarriage";
            this.cbEuVatCarriage.Size = new System.Drawing.Size(80, 21);
            this.cbEuVatCarriage.TabIndex = 8;
            // 
            // cbRowCarriage
            // 
            this.cbRowCarriage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRowCarriage.FormattingEnabled = true;
            this.cbRowCarriage.Location = new System.Drawing.Point(279, 170);
            this.cbRowCarriage.Name = "cbRowCarriage";
            this.cbRowCarriage.Size = new System.Drawing.Size(80, 21);
            this.cbRowCarriage.TabIndex = 11;
            // 
            // cbEuNonVatSales
            // 
            this.cbEuNonVatSales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEuNonVatSales.FormattingEnabled = true;
            this.cbEuNonVatSales.Location = new System.Drawing.Point(186, 116);
            this.cbEuNonVatSales.Name = "cbEuNonVatSales";
            this.cbEuNonVatSales.Size = new System.Drawing.Size(80, 21);
            this.cbEuNonVatSales.TabIndex = 4;
            // 
            // cbEuVatSales
            // 
            this.cbEuVatSales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEuVatSales.FormattingEnabled = true;
            this.cbEuVatSales.Location = new System.Drawing.Point(186, 143);
            this.cbEuVatSales.Name = "cbEuVatSales";
            this.cbEuVatSales.Size = new System.Drawing.Size(80, 21);
            this.cbEuVatSales.TabIndex = 7;
            // 
            // cbRowSales
            // 
            this.cbRowSales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRowSales.FormattingEnabled = true;
            this.cbRowSales.Location = new System.Drawing.Point(186, 170);
            this.cbRowSales.Name = "cbRowSales";
            this.cbRowSales.Size = new System.Drawing.Size(80, 21);
            this.cbRowSales.TabIndex = 10;
            // 
            // lblCarriage
            // 
            this.lblCarriage.AutoSize = true;
            this.lblCarriage.Location = new System.Drawing.Point(276, 68);
            this.lblCarriage.Name = "lblCarriage";
            this.lblCarriage.Size = new System.Drawing.Size(49, 13);
            this.lblCarriage.TabIndex = 5;
            this.lblCarriage.Text = "Carriage:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 3;
            // 
            // lblSales
            // 
            this.lblSales.AutoSize = true;
            this.lblSales.Location = new System.Drawing.Point(183, 68);
            this.lblSales.Name = "lblSales";
            this.lblSales.Size = new System.Drawing.Size(36, 13);
            this.lblSales.TabIndex = 4;
            this.lblSales.Text = "Sales:";
            // 
            // lblRow
            // 
            this.lblRow.AutoSize = true;
            this.lblRow.Location = new System.Drawing.Point(6, 133);
            this.lblRow.Name = "lblRow";
            this.lblRow.Size = new System.Drawing.Size(0, 13);
            this.lblRow.TabIndex = 3;
            // 
            // lblEu
            // 
            this.lblEu.AutoSize = true;
            this.lblEu.Location = new System.Drawing.Point(6, 106);
            this.lblEu.Name = "lblEu";
            this.lblEu.Size = new System.Drawing.Size(0, 13);
            this.lblEu.TabIndex = 2;
            // 
            // lblBase
            // 
            this.lblBase.AutoSize = true;
            this.lblBase.Location = new System.Drawing.Point(6, 79);
            this.lblBase.Name = "lblBase";
            this.lblBase.Size = new System.Drawing.Size(0, 13);
            this.lblBase.TabIndex = 1;
            // 
            // chkEnableRow
            // 
            this.chkEnableRow.AutoSize = true;
            this.chkEnableRow.Location = new System.Drawing.Point(19, 172);
            this.chkEnableRow.Name = "chkEnableRow";
            this.chkEnableRow.Size = new System.Drawing.Size(105, 17);
            this.chkEnableRow.TabIndex = 9;
            this.chkEnableRow.Text = "ROW Customers";
            this.chkEnableRow.UseVisualStyleBackColor = true;
            this.chkEnableRow.CheckedChanged += new System.EventHandler(this.chkEnableRow_CheckedChanged);
            // 
            // chkEnableEuVat
            // 
            this.chkEnableEuVat.AutoSize = true;
            this.chkEnableEuVat.Location = new System.Drawing.Point(19, 145);
            this.chkEnableEuVat.Name = "chkEnableEuVat";
            this.chkEnableEuVat.Size = new System.Drawing.Size(125, 17);
            this.chkEnableEuVat.TabIndex = 6;
            this.chkEnableEuVat.Text = "EU - VAT Registered";
            this.chkEnableEuVat.UseVisualStyleBackColor = true;
            this.chkEnableEuVat.CheckedChanged += new System.EventHandler(this.chkEnableEuVat_CheckedChanged);
            // 
            // chkEnableEuNotVat
            // 
            this.chkEnableEuNotVat.AutoSize = true;
            this.chkEnableEuNotVat.Location = new System.Drawing.Point(19, 118);
            this.chkEnableEuNotVat.Name = "chkEnableEuNotVat";
            this.chkEnableEuNotVat.Size = new System.Drawing.Size(148, 17);
            this.chkEnableEuNotVat.TabIndex = 3;
            this.chkEnableEuNotVat.Text = "EU - Non VAT Registered";
            this.chkEnableEuNotVat.UseVisualStyleBackColor = true;
            this.chkEnableEuNotVat.CheckedChanged += new System.EventHandler(this.chkEnableEuNotVat_CheckedChanged);
            // 
            // chkEnableUk
            // 
            this.chkEnableUk.AutoSize = true;
            this.chkEnableUk.Location = new System.Drawing.Point(19, 91);
            this.chkEnableUk.Name = "chkEnableUk";
            this.chkEnableUk.Size = new System.Drawing.Size(93, 17);
            this.chkEnableUk.TabIndex = 0;
            this.chkEnableUk.Text = "UK Customers";
            this.chkEnableUk.UseVisualStyleBackColor = true;
            this.chkEnableUk.CheckedChanged += new System.EventHandler(this.chkEnableUk_CheckedChanged);
            // 
            // linkHelpVat
            // 
            this.linkHelpVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkHelpVat.AutoSize = true;
            this.linkHelpVat.Location = new System.Drawing.Point(12, 232);
            this.linkHelpVat.Name = "linkHelpVat";
            this.linkHelpVat.Size = new System.Drawing.Size(80, 13);
            this.linkHelpVat.TabIndex = 0;
            this.linkHelpVat.TabStop = true;
            this.linkHelpVat.Text = "Find out more...";
            // 
            // VatSettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(497, 258);
            this.Controls.Add(this.linkHelpVat);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VatSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VAT Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
