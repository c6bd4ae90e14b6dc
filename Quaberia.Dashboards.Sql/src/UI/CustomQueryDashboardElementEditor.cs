/*
 * A WinForms panel that edits a custom-query dashboard element's query and numeric target.
 * Assigning Element shows the target text and refreshes the query box, while reading Element
 * converts the target text back onto the element. The query box is editable only for static-value
 * queries, and its text is written to the query when focus leaves it. Other query kinds change
 * through the modal editor opened by the "..." button. A target edit is checked when focus leaves
 * and reverted to the text captured on entry if it is not numeric.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Forms;
using Quaberia.Core.TypeConverters;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sql.DashboardElements;

namespace Quaberia.Dashboards.Sql.UI
{
    public class CustomQueryDashboardElementEditor : UserControl, IDashboardElementEditor
    {
        private CustomQueryDashboardElement _element;
        private readonly QuaberiaObjectTypeConverter _quaberiaObjectConverter;

        /// <summary>
        /// Last accepted target text, set when an element loads and whenever focus enters the
        /// target box; used to restore a rejected entry.
        /// </summary>
        private string _previousTarget;

        private IContainer components;
        private Button btnEdit;
        private TextBox txtQuery;
        private Label label2;
        private TextBox txtTarget;
        private Label label3;

        public BaseDashboardElement Element
        {
            get
            {
                // Target is copied from the text box only here, so callers must read Element to
                // pick up target edits.
                _element.Target = ValueHelper.StringToDouble(txtTarget.Text, _previousTarget);

                return _element;
            }
            set
            {
                _element = (CustomQueryDashboardElement)value;

                txtTarget.Text = _element.Target.ToString();

                // Seeding this lets a rejected entry made before any Enter event fall back to the
                // loaded value.
                _previousTarget = txtTarget.Text;

                UpdateValue();
            }
        }
        /// <summary>
        /// Passed unchanged to the query editor form.
        /// </summary>
        public object[] AdditionalParameters { get; set; }

        public CustomQueryDashboardElementEditor()
        {
            InitializeComponent();

            _quaberiaObjectConverter = new QuaberiaObjectTypeConverter();
        }

        private void UpdateValue()
        {
            txtQuery.Text = (string)_quaberiaObjectConverter.ConvertTo(_element.Query, typeof(string));

            // Only a query written as text takes direct text edits; all others change only through
            // the full editor.
            switch (_element.Query.Type)
            {
                case Quaberia.Core.Objects.QuaberiaObjectType.StaticValue:
                    txtQuery.ReadOnly = false;

                    break;

                default:
                    txtQuery.ReadOnly = true;

                    break;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            using (var form = new QuaberiaObjectForm<QueryEditor>(_element.Query, null, AdditionalParameters))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The new query may be of another type, so UpdateValue resets both the text
                    // and the read-only state.
                    _element.Query = form.QuaberiaObject;

                    UpdateValue();
                }
            }
        }

        private void txtQuery_Leave(object sender, EventArgs e)
        {
            // A read-only box shows a converted form of a non-static query, which must not
            // overwrite its value.
            if (!txtQuery.ReadOnly)
            {
                _element.Query.Value = txtQuery.Text;
            }
        }

        private void txtTarget_Enter(object sender, EventArgs e)
        {
            _previousTarget = txtTarget.Text;
        }

        private void txtTarget_Leave(object sender, EventArgs e)
        {
            double target;

            // Empty text is accepted without a message; for example "12.5" stays, while "abc"
            // shows the error and is replaced by the saved text. Parsing uses the current culture.
            if (!string.IsNullOrEmpty(txtTarget.Text) && !double.TryParse(txtTarget.Text, out target))
            {
                MessageBox.Show($"The value '{txtTarget.Text}' is not valid for the Target. You must enter a numeric value.",
                    "Dashboard Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);

                txtTarget.Text = _previousTarget;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnEdit = new Button();
            txtQuery = new TextBox();
            label2 = new Label();
            txtTarget = new TextBox();
            label3 = new Label();
            SuspendLayout();

            btnEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEdit.Location = new Point(227, 2);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(23, 22);
            btnEdit.TabIndex = 24;
            btnEdit.Text = "...";
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Click += btnEdit_Click;

            txtQuery.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtQuery.Location = new Point(46, 3);
            txtQuery.Name = "txtQuery";
            txtQuery.Size = new Size(175, 20);
            txtQuery.TabIndex = 23;
            txtQuery.Leave += txtQuery_Leave;

            label2.AutoSize = true;
            label2.Location = new Point(2, 7);
            label2.Name = "label2";
            label2.Size = new Size(35, 13);
            label2.TabIndex = 22;
            label2.Text = "Query";

            txtTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtTarget.Location = new Point(46, 30);
            txtTarget.Name = "txtTarget";
            txtTarget.Size = new Size(204, 20);
            txtTarget.TabIndex = 21;
            txtTarget.Enter += txtTarget_Enter;
            txtTarget.Leave += txtTarget_Leave;

            label3.AutoSize = true;
            label3.Location = new Point(2, 33);
            label3.Name = "label3";
            label3.Size = new Size(38, 13);
            label3.TabIndex = 20;
            label3.Text = "Target";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnEdit);
            Controls.Add(txtQuery);
            Controls.Add(label2);
            Controls.Add(txtTarget);
            Controls.Add(label3);
            Name = "CustomQueryDashboardElementEditor";
            Size = new Size(253, 75);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
