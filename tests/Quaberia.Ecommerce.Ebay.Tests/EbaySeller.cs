using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EbayApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.Ebay.Tests
{
    /// <summary>
    /// The eBay stand-in as https://api.ebay.com (an /etc/hosts name for 127.0.0.1), the working
    /// directory with its database as the program's startup makes it, and the connections a user
    /// would have saved after signing in (the token a finished sign-in gives, and a wrong one).
    /// </summary>
    public static class EbaySeller
    {
        static EbayStandIn _seller;

        public static EbayConnection SignedIn, WrongToken;

        public static EbayStandIn Start()
        {
            if (_seller == null)
            {
                WorkflowHost.InitDatabases();
                _seller = new EbayStandIn("seller-token-1");
                SignedIn = Save(new EbayConnection { UserToken = "seller-token-1", ExpiryDate = DateTime.Now.AddDays(30) });
                WrongToken = Save(new EbayConnection { UserToken = "seller-token-0", ExpiryDate = DateTime.Now.AddDays(30) });
            }
            _seller.Reset();
            return _seller;
        }

        public static EbayConnection Save(EbayConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "eBay " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static QuaberiaObject NewFile(string task, string name)
        {
            return new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task), name));
        }

        /// <summary>The elements of that name anywhere in an XML file the task wrote.</summary>
        public static XElement[] Elements(QuaberiaObject file, string name) => XDocument.Load((string)file.Value).Descendants().Where(e => e.Name.LocalName == name).ToArray();

        public static string Value(this XElement element, string name) => (string)element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
    }
}
