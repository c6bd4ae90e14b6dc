using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.UI
{
    /// <summary>
    /// Connection dialog page: the company file and the Sage 50 CA user that opens it.
    /// </summary>
    public class Sage50CAConnectionEditor : UserControl, IConnectionEditor
    {
        private Sage50CAConnection _connection = new Sage50CAConnection();

        private TextBox txtCompanyFile;
        private TextBox txtUsername;
        private TextBox txtPassword;

        public Connection Connection
        {
            get
            {
                _connection.CompanyFile = txtCompanyFile.Text;
                _connection.Username = txtUsername.Text;
                _connection.Password = txtPassword.Text;
                return _connection;
            }
            set
            {
                if (value is Sage50CAConnection)
                {
                    _connection = (Sage50CAConnection)value;
                    txtCompanyFile.Text = _connection.CompanyFile;
                    txtUsername.Text = _connection.Username;
                    txtPassword.Text = _connection.Password;
                }
            }
        }

        public Bitmap Logo => null;

        public string Message => "Please enter your Sage 50 CA company file and user";

        public Sage50CAConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Sage 50 CA company files (*.SAI)|*.SAI|All files (*.*)|*.*", FileName = txtCompanyFile.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtCompanyFile.Text = dialog.FileName;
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
            txtCompanyFile = AddField("Company File", 0);
            txtCompanyFile.Size = new Size(210, 20);
            var btnBrowse = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(323, 26), Size = new Size(30, 22), TabIndex = 3, Text = "...", UseVisualStyleBackColor = true };
            btnBrowse.Click += btnBrowse_Click;
            Controls.Add(btnBrowse);
            txtUsername = AddField("Username", 1);
            txtPassword = AddField("Password", 2);
            txtPassword.UseSystemPasswordChar = true;
            Name = "Sage50CAConnectionEditor";
            Size = new Size(370, 292);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
