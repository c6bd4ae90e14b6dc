using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AmazonSpApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tests
{
    /// <summary>
    /// The Selling Partner API stand-in as https://sellingpartnerapi-eu.amazon.com (and the other
    /// regions) with its token host https://api.amazon.com (/etc/hosts names for 127.0.0.1), knowing
    /// the app's client id and AWS keys as the connector has them; the working directory as the
    /// program's startup makes it, and the connections a user would have saved: one signed in for the
    /// Europe region (the refresh token a finished sign-in gives), one with a revoked refresh token.
    /// </summary>
    public static class AmazonSeller
    {
        public const string UkId = "A1F83G8C2ARO7P", DeId = "A1PA6795UKMFR9";

        static AmazonSpApiStandIn _seller;

        public static AmazonSellerCentralConnection Connected, Revoked;

        public static AmazonSpApiStandIn Start()
        {
            if (_seller == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _seller = new AmazonSpApiStandIn("YOUR_APP_ID", "YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY");
                _seller.AddRefreshToken("Atzr|seller-4711");
                Connected = Save("Atzr|seller-4711");
                Revoked = Save("Atzr|seller-0000");
            }
            _seller.Reset();
            return _seller;
        }

        static AmazonSellerCentralConnection Save(string refreshToken)
        {
            var connection = new AmazonSellerCentralConnection();
            connection.EuToken.RefreshToken = refreshToken;
            connection.Title = "Amazon " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<AmazonSellerCentralConnection> Pointer(AmazonSellerCentralConnection connection) => new ConnectionPointer<AmazonSellerCentralConnection>(connection);

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var folder = WorkflowHost.NewFolder(task);
            return TestFiles.FileValue(content == null ? Path.Combine(folder, name) : TestFiles.Write(folder, name, content));
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));
    }
}
