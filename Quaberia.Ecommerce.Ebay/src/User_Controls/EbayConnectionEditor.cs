using System;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.UI;

namespace Quaberia.Ecommerce.Ebay.User_Controls
{
    /// <summary>
    /// Connection dialog page: picks the environment and signs in to eBay in a browser dialog, then
    /// fetches the seller token for the sign-in's session.
    /// </summary>
    public class EbayConnectionEditor : UserControl, IConnectionEditor
    {
        private EbayConnection _connection;

        private ComboBox cmbEnvironment;
        private Button btnSignIn;

        public Connection Connection
        {
            get
            {
                string errorMsg;
                if (_connection.TestConnection(out errorMsg))
                    return _connection;
                throw new Exception(errorMsg);
            }
            set
            {
                if (value is EbayConnection)
                {
                    _connection = (EbayConnection)value;
                    cmbEnvironment.SelectedItem = _connection.Environment;
                }
            }
        }

        public Bitmap Logo => null;

        public string Message => "Please sign in to eBay";

        public EbayConnectionEditor()
        {
            cmbEnvironment = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(15, 27), Size = new Size(121, 21) };
            cmbEnvironment.Items.AddRange(new object[] { EnvironmentType.Production, EnvironmentType.Sandbox });
            btnSignIn = new Button { Location = new Point(150, 26), Size = new Size(75, 23), Text = "Sign In" };
            btnSignIn.Click += btnSignIn_Click;
            Controls.Add(cmbEnvironment);
            Controls.Add(btnSignIn);
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            try
            {
                _connection.Environment = (EnvironmentType)cmbEnvironment.SelectedItem;
                _connection.UserToken = null;
                string sessionId;
                using (var service = EbayBase.GetAPIInterfaceService("GetSessionID", _connection))
                {
                    sessionId = service.GetSessionID(new com.ebay.GetSessionIDRequestType { RuName = _connection.RuName, Version = "1211" }).SessionID;
                }
                using (var browser = new BrowserDialog())
                {
                    browser.Url = string.Format("{0}?SignIn&RuName={1}&SessID={2}", _connection.SigninUrl, _connection.RuName, sessionId);
                    browser.CallbackUrl = "isAuthSuccessful=true";
                    if (browser.ShowDialog() != DialogResult.OK)
                        return;
                }
                using (var service = EbayBase.GetAPIInterfaceService("FetchToken", _connection))
                {
                    var response = service.FetchToken(new com.ebay.FetchTokenRequestType { SessionID = sessionId, Version = "1211" });
                    _connection.UserToken = response.eBayAuthToken;
                    _connection.ExpiryDate = response.HardExpirationTime;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "eBay Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
