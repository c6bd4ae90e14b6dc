using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.PlentyMarkets.ApiClient;
using Quaberia.Ecommerce.PlentyMarkets.Objects;

namespace Quaberia.Ecommerce.PlentyMarkets.UI
{
    /// <summary>
    /// Connection dialog page: the shop URL, and a username and password traded once for the
    /// tokens that the connection keeps (the password itself is not kept).
    /// </summary>
    public class PlentyMarketsConnectionEditor : UserControl, IConnectionEditor
    {
        private PlentyMarketsConnection _connection = new PlentyMarketsConnection();

        private TextBox txtUrl;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private Button btnGenerateToken;

        public Connection Connection
        {
            get
            {
                _connection.Url = txtUrl.Text;
                return _connection;
            }
            set
            {
                if (value is PlentyMarketsConnection)
                {
                    _connection = (PlentyMarketsConnection)value;
                    txtUrl.Text = _connection.Url;
                }
            }
        }

        public Bitmap Logo => null;

        public string Message => "Please enter your Plentymarkets details";

        public PlentyMarketsConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnGenerateToken_Click(object sender, EventArgs e)
        {
            try
            {
                AuthenticationHelper.Login((PlentyMarketsConnection)Connection, txtUsername.Text, txtPassword.Text);
                MessageBox.Show(this, "The token was generated.", Consts.ConnectorName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Consts.ConnectorName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private TextBox AddField(string label, int row)
        {
            Controls.Add(new Label { AutoSize = true, Location = new Point(15, 30 + row * 26), Text = label });
            var textBox = new TextBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(110, 27 + row * 26), Size = new Size(243, 20), TabIndex = row };
            Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            txtUrl = AddField("URL", 0);
            txtUsername = AddField("Username", 1);
            txtPassword = AddField("Password", 2);
            txtPassword.UseSystemPasswordChar = true;
            btnGenerateToken = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(238, 108), Size = new Size(115, 23), TabIndex = 3, Text = "Generate Token", UseVisualStyleBackColor = true };
            btnGenerateToken.Click += btnGenerateToken_Click;
            Controls.Add(btnGenerateToken);
            Name = "PlentyMarketsConnectionEditor";
            Size = new Size(370, 292);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
