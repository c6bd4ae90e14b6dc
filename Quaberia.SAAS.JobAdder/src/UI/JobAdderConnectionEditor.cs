/*
 * Connection dialog panel for a JobAdderConnection. The host sets Connection, and the panel then
 * shows the stored token masked. The Login button runs the OAuth flow through JobAdderOAuthBase
 * and stores the returned token on the connection. Reading Connection returns the connection only
 * once it holds an access token.
 */
using System;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder.ApiClient;
using Quaberia.SAAS.JobAdder.Objects;
using Quaberia.SAAS.JobAdder.Properties;
using System.Drawing;

namespace Quaberia.SAAS.JobAdder.UI
{
    public class JobAdderConnectionEditor : UserControl, IConnectionEditor
    {
        private JobAdderConnection _connection;

        private System.ComponentModel.IContainer components;
        private Button btnLogin;
        private TextBox txtToken;
        private Label label7;

        /// <summary>
        /// One OAuth helper serves the editor. Each Login click starts a new browser login through
        /// it.
        /// </summary>
        private JobAdderOAuthBase oAuth = new JobAdderOAuthBase("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET");

        /// <summary>
        /// The connection to the cloud app.
        /// </summary>
        public Connection Connection
        {
            get
            {
                // Reading throws while no access token is set, so the connection cannot be taken
                // from the editor before a login has produced one.
                if (!string.IsNullOrEmpty(_connection.Token?.AccessToken))
                    return _connection;
                throw new Exception("You must log in to Job Adder to obtain a token.");
            }
            set
            {
                // Values of any other connection type are ignored, and the current connection
                // stays in place.
                if (value is JobAdderConnection)
                {
                    _connection = value as JobAdderConnection;
                    txtToken.Text = _connection.Token?.AccessToken;
                }

            }
        }

        /// <summary>
        /// The logo image to use in the connection dialog.
        /// Can be 200x67 size.
        /// </summary>
        public Bitmap Logo => Resources.JobAdderLogo;

        /// <summary>
        /// The informational message to display in the connection dialog.
        /// </summary>
        public string Message => "Please login to Job Adder";


        // ------------ UI ------------

        public JobAdderConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Assigns whatever the OAuth flow returns, so a login without a code replaces any
                // stored token with an unfilled one. Exceptions raised during the flow are shown
                // in a message box instead of propagating.
                _connection.Token = oAuth.GetAuthorizationCode();
                txtToken.Text = _connection.Token?.AccessToken;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code. The token box is disabled and masked with the password
        /// character, so it only shows whether a token is present.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLogin = new Button();
            this.txtToken = new TextBox();
            this.label7 = new Label();
            this.SuspendLayout();
            // 
            // btnLogin
            // 
            this.btnLogin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnLogin.Location = new Point(278, 53);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(75, 23);
            this.btnLogin.TabIndex = 0;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // txtToken
            // 
            this.txtToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtToken.Enabled = false;
            this.txtToken.Location = new Point(76, 27);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new Size(277, 20);
            this.txtToken.TabIndex = 11;
            this.txtToken.UseSystemPasswordChar = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(15, 30);
            this.label7.Name = "label7";
            this.label7.Size = new Size(38, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Token";
            // 
            // JobAdderConnectionEditor
            // 
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnLogin);
            this.Name = "JobAdderConnectionEditor";
            this.Size = new Size(370, 292);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
