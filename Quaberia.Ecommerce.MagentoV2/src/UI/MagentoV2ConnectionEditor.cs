using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.UI
{
    /// <summary>
    /// Connection dialog page: the store URL and the admin user whose sign-in generates the token.
    /// </summary>
    public class MagentoV2ConnectionEditor : UserControl, IConnectionEditor
    {
        private MagentoV2Connection _connection = new MagentoV2Connection();
        private readonly TextBox txtUrl = new TextBox();
        private readonly TextBox txtUsername = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox chkKeepAlive = new CheckBox { Text = "Keep Alive" };
        private readonly Button btnToken = new Button { Text = "Generate Token" };

        public MagentoV2ConnectionEditor()
        {
            var labels = new[] { "URL", "Username", "Password" };
            var boxes = new Control[] { txtUrl, txtUsername, txtPassword, chkKeepAlive, btnToken };
            for (int i = 0; i < boxes.Length; i++)
            {
                if (i < labels.Length)
                {
                    Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 30), AutoSize = true });
                }
                boxes[i].Location = new Point(100, 10 + i * 30);
                boxes[i].Width = i < labels.Length ? 300 : 120;
                Controls.Add(boxes[i]);
            }
            btnToken.Click += btnToken_Click;
        }

        public Connection Connection
        {
            get
            {
                _connection.Url = txtUrl.Text;
                _connection.Username = txtUsername.Text;
                _connection.Password = txtPassword.Text;
                _connection.KeepAlive = chkKeepAlive.Checked;
                return _connection;
            }
            set
            {
                if (value is MagentoV2Connection)
                {
                    _connection = (MagentoV2Connection)value;
                    txtUrl.Text = _connection.Url;
                    txtUsername.Text = _connection.Username;
                    txtPassword.Text = _connection.Password;
                    chkKeepAlive.Checked = _connection.KeepAlive;
                }
            }
        }

        public Bitmap Logo => null;

        public string Message => "Please enter your Magento store URL and admin user, then generate a token.";

        private void btnToken_Click(object sender, EventArgs e)
        {
            try
            {
                var connection = (MagentoV2Connection)Connection;
                connection.RefreshToken(connection.Username, connection.Password);
                MessageBox.Show("The token has been generated.", "Magento");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Magento", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
