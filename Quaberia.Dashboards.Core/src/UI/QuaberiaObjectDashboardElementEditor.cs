using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.UI
{
    /// <summary>
    /// Edits the value of a custom value element in the QuaberiaObject editor.
    /// </summary>
    public class QuaberiaObjectDashboardElementEditor : UserControl, IDashboardElementEditor
    {
        private QuaberiaObjectDashboardElement _element;
        private readonly TextBox txtValue;

        public BaseDashboardElement Element
        {
            get { return _element; }
            set
            {
                _element = (QuaberiaObjectDashboardElement)value;
                txtValue.Text = _element.Value?.ToString();
            }
        }

        public object[] AdditionalParameters { get; set; }

        public QuaberiaObjectDashboardElementEditor()
        {
            txtValue = new TextBox { Location = new Point(48, 6), Width = 200, ReadOnly = true };
            var btnEdit = new Button { Text = "...", Location = new Point(252, 5), Width = 30 };
            btnEdit.Click += (s, e) =>
            {
                using (var form = new QuaberiaObjectForm<TextEditor>(_element.Value ?? new QuaberiaObject()))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        _element.Value = form.QuaberiaObject;
                        txtValue.Text = _element.Value?.ToString();
                    }
                }
            };
            Controls.Add(new Label { Text = "Value", Location = new Point(4, 9), AutoSize = true });
            Controls.Add(txtValue);
            Controls.Add(btnEdit);
        }
    }
}
