/*
 * A WinForms editor for a MagneticHQ connection's API token. Assigning Connection copies the token
 * into the text box. Each edit of the text box writes straight back to that connection object, and
 * a button opens the provider's token page.
 */
#region using

using System.Drawing;
using System.Windows.Forms;

using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;

#endregion

namespace Quaberia.CRM.MagneticHQ.UI {

    public partial class MagneticHQConnectionEditor : UserControl, IConnectionEditor {

        #region Private Fields

        /// <summary>
        /// This is null until Connection is assigned a MagneticHQConnection.
        /// </summary>
        private MagneticHQConnection MagneticHQConnection;

        #endregion

        #region Constructor

        public MagneticHQConnectionEditor() {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public Connection Connection {
            get { return this.MagneticHQConnection; }
            set {
                // Any other connection type is ignored, and the previous connection and text stay
                // as they were.
                if (value is MagneticHQConnection) {
                    this.MagneticHQConnection = value as MagneticHQConnection;
                    // Setting Text raises TextChanged, which writes the same token back, so the
                    // field must already be assigned here.
                    this.tbApiToken.Text = this.MagneticHQConnection.APIToken;
                }
            }
        }

        public Bitmap Logo { get { return Properties.Resources.MagneticHQLogo; } }

        public string Message {
            get { return "Please enter your API token. If you do not have it already, click the link."; }
        }

        #endregion

        #region Event Handlers

        private void btnGetToken_Click(object sender, System.EventArgs e) {
            // Opens the token page with the system's default handler for the address.
            System.Diagnostics.Process.Start("https://app.magnetichq.com/Magnetic/API.do#ad-token");
        }

        private void tbApiToken_TextChanged(object sender, System.EventArgs e) {
            // Requires Connection to have been set first, because the field is null until then.
            this.MagneticHQConnection.APIToken = tbApiToken.Text;
        }

        #endregion

    }

}
