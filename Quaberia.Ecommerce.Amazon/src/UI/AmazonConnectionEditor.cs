using Quaberia.Core.Connections;

namespace Quaberia.Ecommerce.Amazon.UI
{
    /// <summary>
    /// Edits an Amazon Seller Central (MWS) connection: the seller id and MWS auth token of the
    /// European and North American regions.
    /// </summary>
    public class AmazonConnectionEditor : GenericConnectionEditor
    {
        public AmazonConnectionEditor()
            : base("Please enter the Seller ID and MWS Auth Token of each region you sell in.")
        {
        }
    }
}
