using System;
using System.Windows.Forms;
using Quaberia.VelriRen.Objects;

namespace Quaberia.SAAS.VelriRen.UI
{
    /// <summary>
    /// Asks for the SDK interface's site, company and integrator login when a task's workflow
    /// holds no valid connection; OK is accepted only once the details test good.
    /// </summary>
    public class VelriRenIntegratorLoginForm : Form
    {
        private readonly TextBox _site = new TextBox();
        private readonly TextBox _company = new TextBox();
        private readonly TextBox _username = new TextBox();
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };

        public VelriRenIntegratorSDKConnection SelectedCompany { get; private set; }

        public VelriRenIntegratorLoginForm()
        {
            Text = "VelriRen Integrator Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(layout, "PSA Site", _site);
            AddRow(layout, "Company", _company);
            AddRow(layout, "Username", _username);
            AddRow(layout, "Password", _password);

            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OkClick;
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);

            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(layout);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            control.Width = 220;
            layout.Controls.Add(new Label { Text = label, AutoSize = true });
            layout.Controls.Add(control);
        }

        private void OkClick(object sender, EventArgs e)
        {
            var connection = new VelriRenIntegratorSDKConnection
            {
                Site = _site.Text,
                Company = _company.Text,
                Username = _username.Text,
                Password = _password.Text
            };

            string errorMsg;

            if (connection.TestConnection(out errorMsg))
            {
                SelectedCompany = connection;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, errorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
