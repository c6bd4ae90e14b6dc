using System.Drawing;
using System.Windows.Forms;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Edits the settings of one task in a property grid. The grid works on a copy, so the
    /// original task is left as it was unless the dialog closes with OK.
    /// </summary>
    public class TaskEditorForm : Form
    {
        private readonly PropertyGrid _propertyGrid;

        public TaskEditorForm()
        {
            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(_propertyGrid);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(450, 500);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Set to the task to edit; reads back the edited copy, which keeps the original's Id.
        /// </summary>
        public Task Task
        {
            get { return (Task)_propertyGrid.SelectedObject; }
            set
            {
                Task copy = value.Clone();
                copy.Id = value.Id;
                _propertyGrid.SelectedObject = copy;
            }
        }
    }
}
