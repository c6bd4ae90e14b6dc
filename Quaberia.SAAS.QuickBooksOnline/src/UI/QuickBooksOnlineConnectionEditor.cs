using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.UI
{
    /// <summary>
    /// Connection dialog page: picks the environment, signs in to QuickBooks Online in a browser
    /// dialog and exchanges the code on the redirect for the tokens and the company (realm) ID.
    /// </summary>
    public class QuickBooksOnlineConnectionEditor : UserControl, IConnectionEditor
    {
        private QuickBooksOnlineConnection _connection;

        private Label lblEnvironment;
        private ComboBox cmbEnvironment;
        private Label lblRealmId;
        private TextBox txtRealmId;
        private Button btnSignIn;

        /// <summary>
        /// Throws until a sign-in has given the connection its tokens and company.
        /// </summary>
        public Connection Connection
        {
            get
            {
                if (_connection.IsValid())
                    return _connection;
                throw new Exception("You must sign in to QuickBooks Online to obtain a token.");
            }
            set
            {
                if (value is QuickBooksOnlineConnection)
                {
                    _connection = value as QuickBooksOnlineConnection;
                    cmbEnvironment.SelectedItem = _connection.Environment;
                    txtRealmId.Text = _connection.RealmId;
                }
            }
        }

        public Bitmap Logo => null;

        public string Message => "Please sign in to QuickBooks Online";

        public QuickBooksOnlineConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                _connection.Environment = (EnvironmentEnum)cmbEnvironment.SelectedItem;

                using (var browserForm = new BrowserDialog())
                {
                    browserForm.Url = _connection.GetAuthUrl();
                    browserForm.CallbackUrl = "https://app.example/";
                    browserForm.ShowDialog();

                    if (browserForm.DialogResult == DialogResult.OK)
                    {
                        // The dialog's host saves the connection, so the tokens are not saved here.
                        _connection.ExchangeCodeForToken(browserForm.SuccessUri);
                        txtRealmId.Text = _connection.RealmId;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "QuickBooks Online Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void InitializeComponent()
        {
            this.lblEnvironment = new Label();
            this.cmbEnvironment = new ComboBox();
            this.lblRealmId = new Label();
            this.txtRealmId = new TextBox();
            this.btnSignIn = new Button();
            this.SuspendLayout();
            // 
            // lblEnvironment
            // 
            this.lblEnvironment.AutoSize = true;
            this.lblEnvironment.Location = new Point(15, 30);
            this.lblEnvironment.Name = "lblEnvironment";
            this.lblEnvironment.Text = "Environment";
            // 
            // cmbEnvironment
            // 
            this.cmbEnvironment.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEnvironment.Items.AddRange(new object[] { EnvironmentEnum.Live, EnvironmentEnum.Sandbox });
            this.cmbEnvironment.Location = new Point(90, 27);
            this.cmbEnvironment.Name = "cmbEnvironment";
            this.cmbEnvironment.Size = new Size(121, 21);
            this.cmbEnvironment.TabIndex = 0;
            // 
            // lblRealmId
            // 
            this.lblRealmId.AutoSize = true;
            this.lblRealmId.Location = new Point(15, 56);
            this.lblRealmId.Name = "lblRealmId";
            this.lblRealmId.Text = "Company ID";
            // 
            // txtRealmId
            // 
            this.txtRealmId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtRealmId.Location = new Point(90, 53);
            this.txtRealmId.Name = "txtRealmId";
            this.txtRealmId.ReadOnly = true;
            this.txtRealmId.Size = new Size(263, 20);
            this.txtRealmId.TabIndex = 2;
            // 
            // btnSignIn
            // 
            this.btnSignIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSignIn.Location = new Point(278, 79);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new Size(75, 23);
            this.btnSignIn.TabIndex = 1;
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.UseVisualStyleBackColor = true;
            this.btnSignIn.Click += new EventHandler(this.btnSignIn_Click);
            // 
            // QuickBooksOnlineConnectionEditor
            // 
            this.Controls.Add(this.lblEnvironment);
            this.Controls.Add(this.cmbEnvironment);
            this.Controls.Add(this.lblRealmId);
            this.Controls.Add(this.txtRealmId);
            this.Controls.Add(this.btnSignIn);
            this.Name = "QuickBooksOnlineConnectionEditor";
            this.Size = new Size(370, 292);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
