using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using ShipStationApi;

namespace Quaberia.SAAS.ShipStation.Tests
{
    /// <summary>
    /// The ShipStation stand-in as https://ssapi.shipstation.com (an /etc/hosts name for 127.0.0.1),
    /// the working directory with its database and truth store as the program's startup makes them,
    /// and the connections a user would have saved: one with the account's API key and secret, one
    /// with a wrong secret.
    /// </summary>
    public static class ShipStationAccount
    {
        static ShipStationStandIn _account;

        public static ShipStationConnection Connected, WrongSecret;

        public static ShipStationStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new ShipStationStandIn("key-4711", "secret-4711");
                Connected = Save(new ShipStationConnection { ApiKey = "key-4711", ApiSecret = "secret-4711" });
                WrongSecret = Save(new ShipStationConnection { ApiKey = "key-4711", ApiSecret = "secret-0000" });
            }
            _account.Reset();
            return _account;
        }

        static ShipStationConnection Save(ShipStationConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "ShipStation " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<ShipStationConnection> Pointer(ShipStationConnection connection) => new ConnectionPointer<ShipStationConnection>(connection);

        /// <summary>An order as a shop sends it, for a store.</summary>
        public static JObject AddOrder(this ShipStationStandIn account, string number, long storeId, string status = "awaiting_shipment", params string[] skus)
        {
            var result = account.AddOrder(new
            {
                orderNumber = number, orderDate = "2024-03-01T09:00:00.0000000", orderStatus = status,
                billTo = new { name = "Ann Buyer" }, shipTo = new { name = "Ann Buyer", street1 = "1 High St", city = "Leeds", postalCode = "LS1 1AA", country = "GB" },
                items = skus.Select(s => new { sku = s, name = "Item " + s, quantity = 1 }).ToArray(), advancedOptions = new { storeId }
            });
            return account.Order((long)result["orderId"]);
        }

        /// <summary>Dates a record, as if it had been made or changed then (Pacific time).</summary>
        public static JObject Dated(this JObject record, string field, string when)
        {
            record[field] = when;
            return record;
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

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));
    }
}
