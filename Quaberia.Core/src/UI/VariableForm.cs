using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;

namespace Quaberia.Core.UI
{
    /// <summary>
    /// Edits a list of variables: the list on the left, the chosen variable's key, value and
    /// encryption in a property grid on the right.
    /// </summary>
    public class VariableForm : Form
    {
        private readonly BindingList<Variable> _variables;
        private readonly ListBox _lbVariables;
        private readonly PropertyGrid _propertyGrid;

        public VariableForm(List<Variable> variables)
        {
            _variables = new BindingList<Variable>(variables);
            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            _lbVariables = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DataSource = _variables };
            _lbVariables.SelectedIndexChanged += (s, e) => _propertyGrid.SelectedObject = _lbVariables.SelectedItem;
            // The list shows "Key: Value", so the edited row is redrawn after each change.
            _propertyGrid.PropertyValueChanged += (s, e) => _variables.ResetItem(_lbVariables.SelectedIndex);

            var btnAdd = new Button { Text = "&Add" };
            btnAdd.Click += (s, e) =>
            {
                _variables.Add(new Variable());
                _lbVariables.SelectedIndex = _variables.Count - 1;
            };
            var btnRemove = new Button { Text = "&Remove" };
            btnRemove.Click += (s, e) =>
            {
                if (_lbVariables.SelectedItem != null)
                {
                    _variables.Remove((Variable)_lbVariables.SelectedItem);
                }
            };
            var listButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            listButtons.Controls.AddRange(new Control[] { btnAdd, btnRemove });
            var listPanel = new Panel { Dock = DockStyle.Left, Width = 220 };
            listPanel.Controls.Add(_lbVariables);
            listPanel.Controls.Add(listButtons);

            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(_propertyGrid);
            Controls.Add(listPanel);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(600, 400);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Variables";
        }

        public List<Variable> Variables => _variables.ToList();
    }
}
