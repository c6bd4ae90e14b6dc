using System.Drawing;
using System.Windows.Forms;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.UI
{
    /// <summary>
    /// Edits the target of a numeric element; text that is not a number keeps the previous target.
    /// </summary>
    public class NumericDashboardElementEditor : UserControl, IDashboardElementEditor
    {
        private NumericDashboardElement _element;
        private string _previousTarget;
        private readonly TextBox txtTarget;

        public BaseDashboardElement Element
        {
            get
            {
                _element.Target = ValueHelper.StringToDouble(txtTarget.Text, _previousTarget);
                return _element;
            }
            set
            {
                _element = (NumericDashboardElement)value;
                txtTarget.Text = _element.Target.ToString();
                _previousTarget = txtTarget.Text;
            }
        }

        public object[] AdditionalParameters { get; set; }

        public NumericDashboardElementEditor()
        {
            txtTarget = new TextBox { Location = new Point(48, 6), Width = 150 };
            Controls.Add(new Label { Text = "Target", Location = new Point(4, 9), AutoSize = true });
            Controls.Add(txtTarget);
        }
    }
}
