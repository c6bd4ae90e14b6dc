using Quaberia.Core.Connections;

namespace Quaberia.Ecommerce.AmazonVendorCentral.UI
{
    /// <summary>
    /// Edits an Amazon Vendor Central (EDI) connection: the SFTP server, the user and private key
    /// file that log in to it, and the directory on the server.
    /// </summary>
    public class AmazonVendorCentralConnectionEditor : GenericConnectionEditor
    {
        public AmazonVendorCentralConnectionEditor()
            : base("Enter the SFTP details of your Amazon Vendor Central EDI account")
        {
        }
    }
}
