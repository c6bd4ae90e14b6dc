using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// Asks for one value of a primitive type. After OK, Success tells whether the text was read as
    /// that type and Value holds it (int, double, float, char, string or DateTime).
    /// </summary>
    public class PrimitiveObjectForm : Form
    {
        private readonly TextBox _txtValue;
        private readonly DateTimePicker _dtpValue;

        public PrimitiveObjectForm()
        {
            _txtValue = new TextBox { Dock = DockStyle.Top };
            _dtpValue = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern, Visible = false };
            var btnOk = new Button { Text = "&OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "&Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            Controls.Add(_dtpValue);
            Controls.Add(_txtValue);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Enter a value";
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) ReadValue(); };
        }

        /// <summary>
        /// The type of value asked for; DateTime shows a date picker, the others a text box.
        /// </summary>
        public PrimitveObjectType InputType
        {
            get { return _inputType; }
            set
            {
                _inputType = value;
                _dtpValue.Visible = value == PrimitveObjectType.DateTime;
                _txtValue.Visible = !_dtpValue.Visible;
            }
        }
        private PrimitveObjectType _inputType = PrimitveObjectType.String;

        public object Value { get; private set; }

        public bool Success { get; private set; }

        private void ReadValue()
        {
            var text = _txtValue.Text;
            switch (InputType)
            {
                case PrimitveObjectType.Integer:
                    Success = int.TryParse(text, out var integer); Value = integer; break;
                case PrimitveObjectType.Double:
                    Success = double.TryParse(text, out var number); Value = number; break;
                case PrimitveObjectType.FloatingPoint:
                    Success = float.TryParse(text, out var single); Value = single; break;
                case PrimitveObjectType.Character:
                    Success = text.Length == 1; Value = Success ? (object)text[0] : null; break;
                case PrimitveObjectType.DateTime:
                    Success = true; Value = _dtpValue.Value; break;
                default:
                    Success = true; Value = text; break;
            }
        }
    }
}
