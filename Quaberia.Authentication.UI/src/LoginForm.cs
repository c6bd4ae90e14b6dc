using System.Drawing;
using System.Windows.Forms;
using Quaberia.Authentication.Core;

namespace Quaberia.Authentication.UI
{
    /// <summary>
    /// Asks for a user name and password and logs in through the user manager. The form closes
    /// with OK once UserManager.Login accepts them; a refusal shows the user manager's message and
    /// leaves the form open. Cancel closes it without a login.
    /// </summary>
    public class LoginForm : Form
    {
        private readonly UserManager _userManager;
        private readonly Label lblAppName;
        private readonly TextBox txtUsername;
        private readonly TextBox txtPassword;
        private readonly Label lblMessage;

        public LoginForm(UserManager userManager)
        {
            _userManager = userManager;

            lblAppName = new Label { Location = new Point(12, 12), Size = new Size(296, 24), Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) };
            txtUsername = new TextBox { Name = "txtUsername", Location = new Point(100, 48), Width = 208 };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(100, 78), Width = 208, UseSystemPasswordChar = true };
            lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 108), Size = new Size(296, 32), ForeColor = Color.Firebrick };
            var btnLogin = new Button { Name = "btnLogin", Text = "&Login", Location = new Point(152, 146) };
            var btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", Location = new Point(233, 146), DialogResult = DialogResult.Cancel };
            btnLogin.Click += (s, e) => Login();

            Controls.AddRange(new Control[]
            {
                lblAppName,
                new Label { Text = "Username", Location = new Point(12, 51), AutoSize = true }, txtUsername,
                new Label { Text = "Password", Location = new Point(12, 81), AutoSize = true }, txtPassword,
                lblMessage, btnLogin, btnCancel
            });
            AcceptButton = btnLogin;
            CancelButton = btnCancel;
            ClientSize = new Size(320, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AppName = "Login";
        }

        /// <summary>
        /// The name of the program, shown as the title of the form.
        /// </summary>
        public string AppName
        {
            get { return lblAppName.Text; }
            set
            {
                lblAppName.Text = value;
                Text = value + " - Login";
            }
        }

        private void Login()
        {
            var (result, message) = _userManager.Login(txtUsername.Text, txtPassword.Text);
            if (result)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                lblMessage.Text = message;
                txtPassword.SelectAll();
                txtPassword.Focus();
            }
        }
    }
}
