using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quaberia.Core.Objects;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.UI
{
    /// <summary>
    /// Edits one filter condition: the field, the comparison and the value. Between and In take
    /// their values separated by commas; the null tests take none.
    /// </summary>
    public class QuaberiaSageIntacctConditionEditorForm : Form
    {
        #region Properties

        public QuaberiaSageIntacctCondition QuaberiaSageIntacctCondition { get; private set; }

        #endregion

        #region Fields

        private readonly TextBox txtField = new TextBox { Left = 100, Top = 12, Width = 260 };
        private readonly ComboBox cboComparison = new ComboBox { Left = 100, Top = 42, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtValue = new TextBox { Left = 100, Top = 72, Width = 260 };

        #endregion

        public QuaberiaSageIntacctConditionEditorForm(string field, ComparisonType comparison, QuaberiaObject value)
        {
            Text = "Condition";
            Width = 390;
            Height = 180;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            cboComparison.Items.AddRange(Enum.GetValues(typeof(ComparisonType)).Cast<object>().ToArray());
            txtField.Text = field;
            cboComparison.SelectedItem = comparison;
            txtValue.Text = value?.Value is List<string> list ? string.Join(",", list) : (string)value;

            var btnOk = new Button { Text = "OK", Left = 204, Top = 106, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", Left = 285, Top = 106, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Field", Left = 12, Top = 15 }, txtField,
                new Label { Text = "Comparison", Left = 12, Top = 45 }, cboComparison,
                new Label { Text = "Value", Left = 12, Top = 75 }, txtValue,
                btnOk, btnCancel
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var comparison = (ComparisonType)cboComparison.SelectedItem;
            var value = comparison == ComparisonType.Between || comparison == ComparisonType.In
                ? new QuaberiaObject(QuaberiaObjectType.ListValue, txtValue.Text.Split(',').Select(v => v.Trim()).ToList())
                : new QuaberiaObject(QuaberiaObjectType.StaticValue, txtValue.Text);
            QuaberiaSageIntacctCondition = new QuaberiaSageIntacctCondition(txtField.Text, comparison, value);
        }
    }
}
