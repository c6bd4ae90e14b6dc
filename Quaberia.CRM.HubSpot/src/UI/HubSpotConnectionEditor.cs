using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.CRM.HubSpot.Properties;

namespace Quaberia.CRM.HubSpot.UI
{
    /// <summary>
    /// Connection dialog page: signs in to HubSpot in a browser dialog, exchanges the code for the
    /// tokens and shows the user and portal the tokens belong to.
    /// </summary>
    public class HubSpotConnectionEditor : UserControl, IConnectionEditor
    {
        private HubSpotConnection _connection;

        private Button btnSignIn;
        private TextBox txtUser;
        private Label lblUser;
        private TextBox txtHubDomain;
        private Label lblHubDomain;

        /// <summary>
        /// Throws until a sign-in has given the connection a refresh token.
        /// </summary>
        public Connection Connection
        {
            get
            {
                if (!string.IsNullOrEmpty(_connection.RefreshToken))
                    return _connection;
                throw new Exception("You must sign in to HubSpot to obtain a token.");
            }
            set
            {
                if (value is HubSpotConnection)
                {
                    _connection = value as HubSpotConnection;
                    ShowAccount();
                }
            }
        }

        public Bitmap Logo => Resources.HubSpotLogo;

        public string Message => "Please sign in to HubSpot";

        public HubSpotConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                var state = Guid.NewGuid().ToString("N");
                var scope = OAuthHelper.BuildScope(Consts.Api.ObjectReadWriteScopeList, Consts.Api.OtherScopeList);
                var optionalScope = OAuthHelper.BuildScope(Consts.Api.ObjectReadWriteScopeListOptional, Consts.Api.OtherScopeListOptional);

                using (var browserForm = new BrowserDialog())
                {
                    browserForm.CallbackUrl = Consts.Api.RedirectUrl;
                    browserForm.Url = OAuthHelper.GetAuthorisationUrl(Consts.Api.ClientId, Consts.Api.RedirectUrl, scope, optionalScope, state);
                    browserForm.ShowDialog();

                    if (browserForm.DialogResult == DialogResult.OK)
                    {
                        var token = OAuthHelper.ExchangeCodeForToken(browserForm.SuccessUri, Consts.Api.ClientId, Consts.Api.ClientSecret, Consts.Api.RedirectUrl, state);
                        // The dialog's host saves the connection, so the token is not saved here.
                        _connection.SetToken(token, false);

                        var metaData = OAuthHelper.GetAccessTokenMetaData(token.AccessToken);
                        _connection.User = metaData.User;
                        _connection.HubDomain = metaData.HubDomain;
                        _connection.HubId = metaData.HubId?.ToString();
                        ShowAccount();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "HubSpot Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ShowAccount()
        {
            txtUser.Text = _connection.User;
            txtHubDomain.Text = _connection.HubDomain;
        }

        private void InitializeComponent()
        {
            this.btnSignIn = new Button();
            this.txtUser = new TextBox();
            this.lblUser = new Label();
            this.txtHubDomain = new TextBox();
            this.lblHubDomain = new Label();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new Point(15, 30);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User";
            // 
            // txtUser
            // 
            this.txtUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUser.Location = new Point(90, 27);
            this.txtUser.Name = "txtUser";
            this.txtUser.ReadOnly = true;
            this.txtUser.Size = new Size(263, 20);
            this.txtUser.TabIndex = 1;
            // 
            // lblHubDomain
            // 
            this.lblHubDomain.AutoSize = true;
            this.lblHubDomain.Location = new Point(15, 56);
            this.lblHubDomain.Name = "lblHubDomain";
            this.lblHubDomain.Text = "Hub Domain";
            // 
            // txtHubDomain
            // 
            this.txtHubDomain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtHubDomain.Location = new Point(90, 53);
            this.txtHubDomain.Name = "txtHubDomain";
            this.txtHubDomain.ReadOnly = true;
            this.txtHubDomain.Size = new Size(263, 20);
            this.txtHubDomain.TabIndex = 2;
            // 
            // btnSignIn
            // 
            this.btnSignIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSignIn.Location = new Point(278, 79);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new Size(75, 23);
            this.btnSignIn.TabIndex = 0;
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.UseVisualStyleBackColor = true;
            this.btnSignIn.Click += new EventHandler(this.btnSignIn_Click);
            // 
            // HubSpotConnectionEditor
            // 
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblHubDomain);
            this.Controls.Add(this.txtHubDomain);
            this.Controls.Add(this.btnSignIn);
            this.Name = "HubSpotConnectionEditor";
            this.Size = new Size(370, 292);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
