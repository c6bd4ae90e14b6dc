using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage50.DashboardElements;

namespace Quaberia.Dashboards.Sage50.UI
{
    /// <summary>
    /// Editor shared by all transaction elements. It sets the target and the transaction type.
    /// </summary>
    public class TransactionDashboardElementEditor : UserControl, IDashboardElementEditor
    {
        private TransactionDashboardElement _element;

        private string _previousTarget;

        private IContainer components = null;
        private TextBox txtTarget;
        private Label label3;
        private Label label1;
        private ComboBox cmbTransactionType;

        public BaseDashboardElement Element
        {
            get
            {
                _element.Target = ValueHelper.StringToDouble(txtTarget.Text, _previousTarget);
                _element.TransactionType = (TransactionTypeEnum)cmbTransactionType.SelectedValue;
                return _element;
            }
            set
            {
                _element = (TransactionDashboardElement)value;
                txtTarget.Text = _element.Target.ToString();
                _previousTarget = txtTarget.Text;
                cmbTransactionType.SelectedValue = (int)_element.TransactionType;
            }
        }

        public object[] AdditionalParameters { get; set; }

        public TransactionDashboardElementEditor()
        {
            InitializeComponent();
            // Bound before Element is set, so that the setter's SelectedValue has a list to match.
            this.cmbTransactionType.SetEnumDataSource(typeof(TransactionTypeEnum));
        }

        private void txtTarget_Enter(object sender, EventArgs e)
        {
            _previousTarget = txtTarget.Text;
        }

        /// <summary>
        /// Empty text is allowed; other text that is not a number is rejected and reverted.
        /// </summary>
        private void txtTarget_Leave(object sender, EventArgs e)
        {
            double value;
            if (!string.IsNullOrEmpty(txtTarget.Text) && !double.TryParse(txtTarget.Text, out value))
            {
                MessageBox.Show(string.Format("The value '{0}' is not valid for the Target. You must enter a numeric value.", txtTarget.Text), "Dashboard Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTarget.Text = _previousTarget;
            }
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
            this.txtTarget = new TextBox();
            this.label3 = new Label();
            this.label1 = new Label();
            this.cmbTransactionType = new ComboBox();
            this.SuspendLayout();
            // 
            // txtTarget
            // 
            this.txtTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTarget.Location = new Point(47, 30);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new Size(214, 20);
            this.txtTarget.TabIndex = 9;
            this.txtTarget.Enter += new EventHandler(this.txtTarget_Enter);
            this.txtTarget.Leave += new EventHandler(this.txtTarget_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 33);
            this.label3.Name = "label3";
            this.label3.Text = "Target";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Text = "Type";
            // 
            // cmbTransactionType
            // 
            this.cmbTransactionType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbTransactionType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTransactionType.Location = new Point(47, 3);
            this.cmbTransactionType.Name = "cmbTransactionType";
            this.cmbTransactionType.Size = new Size(214, 21);
            this.cmbTransactionType.TabIndex = 11;
            // 
            // TransactionDashboardElementEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cmbTransactionType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.label3);
            this.Name = "TransactionDashboardElementEditor";
            this.Size = new Size(264, 84);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
