/*
 * Edits a CloudCommerceProConnection through two text boxes and an environment drop-down.
 * Assigning Connection copies the object's brand ID, security hash and environment into the
 * controls, and reading Connection writes the control values back into that same object before
 * returning it.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.CloudCommercePro.Properties;

namespace Quaberia.Ecommerce.CloudCommercePro.UI
{
    public partial class CloudCommerceProConnectionEditor : UserControl, IConnectionEditor
    {
        public CloudCommerceProConnectionEditor()
        {
            InitializeComponent();

            // Listing the enum names lets the setter select an item by Environment.ToString() and
            // the getter parse the selected name back with Enum.Parse.
            cmbEnvironment.Items.AddRange(System.Enum.GetNames(typeof(CloudCommerceProConnection.EnvironmentType)));
        }

        private CloudCommerceProConnection _connection;

        public Connection Connection
        {
            get
            {
                // If no connection has been assigned yet, the getter returns null.
                if (_connection != null)
                {
                    int brandId;
                    // If the brand ID text is not an integer (for example "12a"), none of the
                    // three fields is updated and the object is returned with its old values.
                    if (int.TryParse(tbBrandID.Text, out brandId))
                    {
                        _connection.BrandID = brandId;
                        _connection.SecurityHash = tbSecurityHash.Text;
                        _connection.Environment = (CloudCommerceProConnection.EnvironmentType) System.Enum.Parse(typeof (CloudCommerceProConnection.EnvironmentType), cmbEnvironment.SelectedItem.ToString());
                    }
                }
                return _connection;
            }
            set
            {
                // A null value fails this type test too, so assigning null throws
                // NotSupportedException.
                if (value is CloudCommerceProConnection)
                {
                    _connection = value as CloudCommerceProConnection;

                    tbBrandID.Text = _connection.BrandID.ToString();
                    tbSecurityHash.Text = _connection.SecurityHash;
                    cmbEnvironment.SelectedItem = _connection.Environment.ToString();
                }
                else
                {
                    throw new System.NotSupportedException("Only a CloudCommerceProConnection can be used with the CloudCommerceProConnectionEditor");
                }
            }
        }

        public Bitmap Logo
        {
            get { return Resources.CCPLogo; }
        }

        public string Message
        {
            get
            {
                return
                "Enter your Cloud Commerce Pro Brand ID and Security Hash. " +
                "These are given to your by your Cloud Commerce Pro account manager.";
            }
        }
    }
}
