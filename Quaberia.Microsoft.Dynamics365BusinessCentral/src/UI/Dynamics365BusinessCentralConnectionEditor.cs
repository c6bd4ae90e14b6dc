/*
 * Lets a user set up a Business Central connection: sign in through a browser dialog to get
 * tokens, pick an environment, then pick a company. The Connection setter loads stored values into
 * the controls. The getter writes the current selections back into the same connection object on
 * every read, and the refresh handlers read Connection to build their clients, so they use the
 * latest token and choices. Generating a token chains into an environment refresh, and selecting
 * an environment chains into a company refresh, unless _blockUpdates is set while the setter fills
 * the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Helpers;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.UI
{
    public partial class Dynamics365BusinessCentralConnectionEditor : UserControl, IConnectionEditor
    {
        /// <summary>
        /// The connection being edited; it is modified in place and returned by the Connection
        /// getter.
        /// </summary>
        Dynamics365BusinessCentralConnection _connection = null;
        /// <summary>
        /// True while the setter fills the controls, so selecting the stored environment there does
        /// not trigger a company refresh.
        /// </summary>
        bool _blockUpdates = false;

        public Connection Connection
        {
            get
            {
                // A null selection clears the stored values, e.g. after a refresh that found no
                // environments leaves the combo box empty.
                _connection.Environment = (string)cmbEnvironment.SelectedItem;
                var company = (Model.Company)lbxCompany.SelectedItem;
                _connection.CompanyId = company?.Id?.ToString();
                _connection.CompanyName = company?.Name;
                return _connection;
            }

            set
            {
                if (value is Dynamics365BusinessCentralConnection)
                {
                    _blockUpdates = true;
                    _connection = value as Dynamics365BusinessCentralConnection;
                    txtRefreshToken.Text = _connection.RefreshToken;
                    // Add the stored environment and company (if any) into the controls so we can
                    // still see what we had on the Automation Manager UI without having to refresh
                    // the environment/company lists from Business Central.
                    cmbEnvironment.Items.Clear();
                    if (!string.IsNullOrEmpty(_connection.Environment))
                    {
                        cmbEnvironment.Items.Add(_connection.Environment);
                        cmbEnvironment.SelectedItem = _connection.Environment;
                    }
                    lbxCompany.Items.Clear();
                    // The company is shown only when both id and name are stored, since the list
                    // item is rebuilt from those two values.
                    if (!string.IsNullOrEmpty(_connection.CompanyId) && !string.IsNullOrEmpty(_connection.CompanyName))
                    {
                        var company = new Model.Company() { Id = _connection.CompanyId, Name = _connection.CompanyName };
                        lbxCompany.Items.Add(company);
                        lbxCompany.SelectedItem = company;
                    }
                    _blockUpdates = false;
                }
                else
                {
                    throw new NotSupportedException("Only a Dynamics365BusinessCentralConnection can be used with the Dynamics365BusinessCentralConnectionEditor");
                }
            }
        }

        public string Message => "Click generate to create a token, then choose an environment and company.";

        public Bitmap Logo => Properties.Resources.Dynamics365BusinessCentralLogo;

        public Dynamics365BusinessCentralConnectionEditor()
        {
            InitializeComponent();
        }

        private void btnGenerateToken_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means a failed or cancelled sign-in leaves the connection without
                // a token.
                _connection.RefreshToken = string.Empty;
                txtRefreshToken.Text = _connection.RefreshToken;
                // The random state goes out with the sign-in request and must come back unchanged
                // in the response, otherwise the response is rejected.
                var state = OAuthHelper.GenerateState();
                var url = OAuthHelper.GetAuthenticationUrl(state);
                using (var dialog = new BrowserDialog())
                {
                    dialog.CallbackUrl = "https://login.microsoftonline.com/common/oauth2/nativeclient";
                    dialog.Url = url;
                    dialog.ShowDialog();
                    if (dialog.DialogResult == DialogResult.OK)
                    {
                        // The code and state are read from the query string of SuccessUri once the
                        // dialog returns OK.
                        var querystring = HttpUtility.ParseQueryString(dialog.SuccessUri.Query);
                        var code = querystring["code"];
                        var returnedState = querystring["state"];
                        if (!(string.IsNullOrEmpty(code)) && returnedState == state)
                        {
                            var tokenResponse = OAuthHelper.ExchangeAuthorizationCodeForToken(code);
                            // The refresh below builds its client from this connection, so it uses
                            // the new tokens.
                            _connection.UpdateTokens(tokenResponse);
                            txtRefreshToken.Text = _connection.RefreshToken;
                        }
                        else
                        {
                            throw new Exception("An unexpected response was received from Dynamics 365 Business Central after logging in");
                        }
                    }

                }
                // Runs whatever the dialog result; it is skipped only when an exception was raised
                // above.
                btnRefreshEnvironments_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"Failed to generate the token: {ex.Message}", $"Dynamics 365 Business Central Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRefreshEnvironments_Click(object sender, EventArgs e)
        {
            try
            {
                // Reading Connection here also copies the current selections into the connection.
                // This client is pointed at the service root, not at an environment.
                var api = new EnvironmentApi(new Dynamics365BusinessCentralClient(Connection as Dynamics365BusinessCentralConnection, "https://api.businesscentral.dynamics.com"));
                var environments = api.List(null);
                // The previous selection is kept if the new list still contains it, otherwise the
                // first environment is chosen. Changing the selection raises SelectedIndexChanged,
                // which refreshes the companies.
                var selected = (string)cmbEnvironment.SelectedItem;
                cmbEnvironment.Items.Clear();
                if (environments.Values != null && environments.Values.Count > 0)
                {
                    foreach (var environment in environments.Values)
                    {
                        cmbEnvironment.Items.Add(environment.Name);
                        if (environment.Name == selected)
                        {
                            cmbEnvironment.SelectedItem = environment.Name;
                        }
                    }
                    if (cmbEnvironment.SelectedItem == null && cmbEnvironment.Items.Count > 0)
                    {
                        cmbEnvironment.SelectedItem = cmbEnvironment.Items[0];
                    }
                }
                else
                {
                    // The combo box has already been cleared, so no environment stays selected.
                    MessageBox.Show(this, $"No environments were found in Dynamics 365 Business Central", $"Dynamics 365 Business Central Connection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"Failed to get the environment list: {ex.Message}", $"Dynamics 365 Business Central Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRefreshCompanies_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty((string)cmbEnvironment.SelectedItem))
                {
                    // Example: an environment named Production gives a base address ending in
                    // /v2.0/Production/api/v1.0.
                    var api = new CompanyApi(new Dynamics365BusinessCentralClient(Connection as Dynamics365BusinessCentralConnection, $"https://api.businesscentral.dynamics.com/v2.0/{(string)cmbEnvironment.SelectedItem}/api/v1.0"));
                    var companies = api.List(null);
                    // Matching below is by Id rather than by object, because the newly listed
                    // companies are different instances.
                    var selected = (Model.Company)lbxCompany.SelectedItem;
                    lbxCompany.Items.Clear();
                    foreach (var company in companies.Values)
                    {
                        lbxCompany.Items.Add(company);
                        if (company.Id == selected?.Id)
                        {
                            lbxCompany.SelectedItem = company;
                        }
                    }
                    if (lbxCompany.SelectedItem == null && lbxCompany.Items.Count > 0)
                    {
                        lbxCompany.SelectedItem = lbxCompany.Items[0];
                    }
                }
                else
                {
                    MessageBox.Show(this, $"You must select an environment before refreshing the company list.", $"Dynamics 365 Business Central Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, $"Failed to get the company list: {ex.Message}", $"Dynamics 365 Business Central Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void cmbEnvironment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 after Items.Clear, so clearing the list does not trigger a
            // refresh.
            if (!_blockUpdates && cmbEnvironment.SelectedIndex >= 0)
            {
                btnRefreshCompanies_Click(null, null);
            }
        }

    }
}
