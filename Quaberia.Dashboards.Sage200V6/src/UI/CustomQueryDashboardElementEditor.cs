/*
 * Provides the designer panel for a custom query element, with a query box and a numeric target
 * box. Setting Element copies the element's target and query into the controls, and reading it
 * writes the target back. The query can be typed only when it is a static value; otherwise it is
 * replaced through the "..." dialog, which receives AdditionalParameters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Core.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage200V6.DashboardElements;

namespace Quaberia.Dashboards.Sage200V6.UI
{
    public class CustomQueryDashboardElementEditor : UserControl, IDashboardElementEditor
    {
        private CustomQueryDashboardElement _element;

        private QuaberiaObjectTypeConverter _quaberiaObjectConverter;

        /// <summary>
        /// Last accepted target text, used to restore the box after invalid input and passed as the
        /// fallback when Element is read.
        /// </summary>
        private string _previousTarget;

        private IContainer components = null;
        private Button btnSelectEdit;
        private TextBox txtSelect;
        private Label label2;
        private TextBox txtTarget;
        private Label label4;

        public BaseDashboardElement Element
        {
            get
            {
                // The target is parsed on each read, so text that was typed but never left still
                // reaches the element.
                _element.Target = ValueHelper.StringToDouble(txtTarget.Text, _previousTarget);
                return _element;
            }
            set
            {
                _element = (CustomQueryDashboardElement)value;
                txtTarget.Text = _element.Target.ToString();
                // Seeds the fallback with the loaded target, so an invalid first edit restores the
                // element's own value.
                _previousTarget = txtTarget.Text;
                this.UpdateValue(txtSelect, _element.QueryObj);
            }
        }

        public object[] AdditionalParameters { get; set; }

        public CustomQueryDashboardElementEditor()
        {
            InitializeComponent();
            _quaberiaObjectConverter = new QuaberiaObjectTypeConverter();
        }

        private void UpdateValue(TextBox textBox, QuaberiaObject value)
        {
            // Only text values are editable as text. Other types are read-only and
            // change only through the "..." dialog.
            textBox.Text = (string)_quaberiaObjectConverter.ConvertTo(value, typeof(string));
            switch (value.Type)
            {
                case QuaberiaObjectType.StaticValue:
                    textBox.ReadOnly = false;
                    break;
                default:
                    textBox.ReadOnly = true;
                    break;
            }
        }

        private void btnSelectEdit_Click(object sender, EventArgs e)
        {
            // The dialog edits the element's query object and gets the dashboard's extra
            // parameters; its result is kept only when the user clicks OK.
            using (QuaberiaObjectForm<QueryEditor> form = new QuaberiaObjectForm<QueryEditor>(_element.QueryObj, null, this.AdditionalParameters))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _element.QueryObj = form.QuaberiaObject;
                    this.UpdateValue(txtSelect, _element.QueryObj);
                }
            }
        }

        private void txtSelect_Leave(object sender, EventArgs e)
        {
            // A read-only box means the query is not a static value, so the displayed text must
            // not overwrite it.
            if (!txtSelect.ReadOnly)
            {
                _element.QueryObj.Value = txtSelect.Text;
            }
        }

        private void txtTarget_Enter(object sender, EventArgs e)
        {
            _previousTarget = txtTarget.Text;
        }

        private void txtTarget_Leave(object sender, EventArgs e)
        {
            double value;
            // Empty text is accepted. Text such as "abc" shows an error and restores the previous
            // value, while "12.5" is kept.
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
            this.btnSelectEdit = new Button();
            this.txtSelect = new TextBox();
            this.label2 = new Label();
            this.txtTarget = new TextBox();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // btnSelectEdit
            // 
            this.btnSelectEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectEdit.Location = new Point(259, 2);
            this.btnSelectEdit.Name = "btnSelectEdit";
            this.btnSelectEdit.Size = new Size(23, 22);
            this.btnSelectEdit.TabIndex = 17;
            this.btnSelectEdit.Text = "...";
            this.btnSelectEdit.UseVisualStyleBackColor = true;
            this.btnSelectEdit.Click += new EventHandler(this.btnSelectEdit_Click);
            // 
            // txtSelect
            // 
            this.txtSelect.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSelect.Location = new Point(48, 3);
            this.txtSelect.Name = "txtSelect";
            this.txtSelect.Size = new Size(205, 20);
            this.txtSelect.TabIndex = 16;
            this.txtSelect.Leave += new EventHandler(this.txtSelect_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Query";
            // 
            // txtTarget
            // 
            this.txtTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTarget.Location = new Point(48, 29);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new Size(234, 20);
            this.txtTarget.TabIndex = 24;
            this.txtTarget.Enter += new EventHandler(this.txtTarget_Enter);
            this.txtTarget.Leave += new EventHandler(this.txtTarget_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(1, 32);
            this.label4.Name = "label4";
            this.label4.Size = new Size(38, 13);
            this.label4.TabIndex = 25;
            this.label4.Text = "Target";
            // 
            // CustomQueryDashboardElementEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.btnSelectEdit);
            this.Controls.Add(this.txtSelect);
            this.Controls.Add(this.label2);
            this.Name = "CustomQueryDashboardElementEditor";
            this.Size = new Size(285, 68);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
