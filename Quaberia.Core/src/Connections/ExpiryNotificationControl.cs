namespace Quaberia.Core.Connections
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaberia.Core.Interfaces;

    /// <summary>
    /// One row of a connection editor: when the connection expires, and how many days before that
    /// to which addresses the expiry notification is sent.
    /// </summary>
    public class ExpiryNotificationControl : UserControl
    {
        private readonly Label _expires = new Label { AutoSize = true, Location = new Point(0, 4) };
        private readonly NumericUpDown _days = new NumericUpDown { Location = new Point(170, 1), Width = 50, Maximum = 365 };
        private readonly TextBox _addresses = new TextBox { Location = new Point(300, 1), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };

        public ExpiryNotificationControl()
        {
            Size = new Size(521, 24);
            _addresses.Width = Width - _addresses.Left;
            Controls.Add(_expires);
            Controls.Add(_days);
            Controls.Add(new Label { AutoSize = true, Location = new Point(225, 4), Text = "days before to" });
            Controls.Add(_addresses);
        }

        /// <summary>Shows the connection's expiry and its notification settings.</summary>
        public void LoadExpiryInfo(IExpiryNotificationConnection connection)
        {
            _expires.Text = connection.ExpiryDate == DateTime.MinValue ? "Expires: -" : "Expires: " + connection.ExpiryDate.ToString("dd/MM/yyyy");
            _days.Value = Math.Max(0, Math.Min(connection.ExpiryNotificationDays, _days.Maximum));
            _addresses.Text = connection.ExpiryNotificationAddresses;
        }

        /// <summary>Writes the notification settings as edited back to the connection.</summary>
        public void SetExpiryInfo(IExpiryNotificationConnection connection)
        {
            connection.ExpiryNotificationDays = (int)_days.Value;
            connection.ExpiryNotificationAddresses = _addresses.Text;
        }
    }
}
