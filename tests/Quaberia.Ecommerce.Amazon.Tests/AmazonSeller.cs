using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AmazonMwsApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.Amazon.Tests
{
    /// <summary>
    /// The MWS stand-in as https://mws-eu.amazonservices.com, https://mws.amazonservices.com and
    /// https://mws.amazonservices.ca (/etc/hosts names for 127.0.0.1), knowing the connector's
    /// developer keys and one seller of each region, the working directory with its database as the
    /// program's startup makes it, and the connections a user would have saved: one with the
    /// seller's ids and MWS auth tokens, one with a token the seller never gave.
    /// </summary>
    public static class AmazonSeller
    {
        public const string EuSeller = "A2SELLEREU01", NaSeller = "A3SELLERNA01", Uk = "A1F83G8C2ARO7P", De = "A1PA6795UKMFR9";

        static AmazonMwsStandIn _mws;

        public static AmazonConnection Connected, WrongToken;

        public static AmazonMwsStandIn Start()
        {
            if (_mws == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _mws = new AmazonMwsStandIn(new Dictionary<string, string> { ["YOUR_EU_ACCESS_KEY"] = "YOUR_EU_SECRET_KEY", ["YOUR_NA_ACCESS_KEY"] = "YOUR_NA_SECRET_KEY" });
                Connected = Save(new AmazonConnection { EUSellerId = EuSeller, EUAuthToken = "amzn.mws.eu-4711", NASellerId = NaSeller, NAAuthToken = "amzn.mws.na-4711" });
                WrongToken = Save(new AmazonConnection { EUSellerId = EuSeller, EUAuthToken = "amzn.mws.eu-0000", NASellerId = NaSeller, NAAuthToken = "amzn.mws.na-0000" });
            }
            _mws.Reset();
            _mws.AddSeller(EuSeller, "amzn.mws.eu-4711");
            _mws.AddSeller(NaSeller, "amzn.mws.na-4711");
            return _mws;
        }

        static AmazonConnection Save(AmazonConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Amazon " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<AmazonConnection> Pointer(AmazonConnection connection) => new ConnectionPointer<AmazonConnection>(connection);

        /// <summary>An order of the EU seller on amazon.co.uk, with an item for each SKU given.</summary>
        public static XElement AddOrder(this AmazonMwsStandIn mws, string id, string status, string purchased, string updated, params string[] skus)
        {
            var items = string.Concat(skus.Select((s, i) => $"<OrderItem><ASIN>B00{i}</ASIN><SellerSKU>{s}</SellerSKU><OrderItemId>{id.Substring(4, 7)}{i}</OrderItemId><Title>Item {s}</Title>" +
                $"<QuantityOrdered>{i + 1}</QuantityOrdered><QuantityShipped>0</QuantityShipped><ItemPrice><CurrencyCode>GBP</CurrencyCode><Amount>{5 * (i + 1)}.00</Amount></ItemPrice></OrderItem>"));
            return mws.AddOrder(EuSeller, $"<Order><AmazonOrderId>{id}</AmazonOrderId><MarketplaceId>{Uk}</MarketplaceId><OrderStatus>{status}</OrderStatus>" +
                $"<FulfillmentChannel>MFN</FulfillmentChannel><BuyerName>Ann Buyer</BuyerName><PurchaseDate>{purchased}</PurchaseDate><LastUpdateDate>{updated}</LastUpdateDate>" +
                "<ShippingAddress><Name>Ann Buyer</Name><AddressLine1>1 High St</AddressLine1><City>Leeds</City><PostalCode>LS1 1AA</PostalCode><CountryCode>GB</CountryCode></ShippingAddress>" +
                $"<OrderTotal><CurrencyCode>GBP</CurrencyCode><Amount>20.00</Amount></OrderTotal><IsPrime>true</IsPrime><OrderItems>{items}</OrderItems></Order>");
        }

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        public static XElement Load(QuaberiaObject file) => XElement.Load((string)file.Value);

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));
    }
}
