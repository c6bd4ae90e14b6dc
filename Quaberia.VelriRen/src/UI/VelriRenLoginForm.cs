using System;
using System.Windows.Forms;
using Quaberia.VelriRen.Objects;

namespace Quaberia.SAAS.VelriRen.UI
{
    /// <summary>
    /// Asks for the accounting interface's site, directory, company and login when a task's
    /// workflow holds no valid company; OK is accepted only once the details test good.
    /// </summary>
    public class VelriRenLoginForm : Form
    {
        private readonly TextBox _site = new TextBox();
        private readonly TextBox _directory = new TextBox();
        private readonly TextBox _company = new TextBox();
        private readonly TextBox _username = new TextBox();
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox _useSsl = new CheckBox { Text = "Use SSL" };

        public VelriRenCompany SelectedCompany { get; private set; }

        public VelriRenLoginForm()
        {
            Text = "VelriRen Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(layout, "PSA Site", _site);
            AddRow(layout, "PSA Directory", _directory);
            AddRow(layout, "Company", _company);
            AddRow(layout, "Username", _username);
            AddRow(layout, "Password", _password);
            layout.Controls.Add(_useSsl);
            layout.SetColumnSpan(_useSsl, 2);

            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OkClick;
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);

            _directory.Text = new VelriRenCompany().Directory;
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
            var company = new VelriRenCompany
            {
                Site = _site.Text,
                Directory = _directory.Text,
                Company = _company.Text,
                Username = _username.Text,
                Password = _password.Text,
                UseSsl = _useSsl.Checked
            };

            string errorMsg;

            if (company.TestConnection(out errorMsg))
            {
                SelectedCompany = company;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, errorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
