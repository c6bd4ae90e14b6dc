using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Properties;

namespace Quaberia.SAAS.SalesForce.UI
{
    /// <summary>
    /// Connection dialog page: the environment to sign in to, and the organisation and user that
    /// the connection's sign-in reached. The browser sign-in that gives the connection its refresh
    /// token and instance URL is not part of this editor.
    /// </summary>
    public class SalesforceOAuthConnectionEditor : UserControl, IConnectionEditor
    {
        private SalesforceOAuthConnection _connection;

        private readonly ComboBox cboEnvironment = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 8, Width = 200 };
        private readonly Label lblAccount = new Label { Left = 8, Top = 40, Width = 400, Height = 40 };

        /// <summary>
        /// Throws until a sign-in has given the connection a refresh token.
        /// </summary>
        public Connection Connection
        {
            get
            {
                if (!string.IsNullOrEmpty(_connection.RefreshToken))
                    return _connection;
                throw new Exception("You must sign in to Salesforce to obtain a token.");
            }
            set
            {
                if (value is SalesforceOAuthConnection)
                {
                    _connection = value as SalesforceOAuthConnection;
                    cboEnvironment.SelectedItem = _connection.Environment;
                    lblAccount.Text = string.IsNullOrEmpty(_connection.RefreshToken) ? "Not signed in." : string.Format("Signed in to {0} as {1} ({2}).", _connection.Organisation, _connection.User, _connection.InstanceUrl);
                }
            }
        }

        public Bitmap Logo => Resources.SalesforceLogo;

        public string Message => "Please sign in to Salesforce";

        public SalesforceOAuthConnectionEditor()
        {
            cboEnvironment.Items.AddRange(new object[] { EnvironmentEnum.Live, EnvironmentEnum.Sandbox });
            cboEnvironment.SelectedIndexChanged += (s, e) => { if (_connection != null) _connection.Environment = (EnvironmentEnum)cboEnvironment.SelectedItem; };
            Controls.Add(new Label { Text = "Environment", Left = 8, Top = 11, Width = 100 });
            Controls.Add(cboEnvironment);
            Controls.Add(lblAccount);
            Size = new Size(420, 90);
        }
    }
}
