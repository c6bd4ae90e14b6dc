using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BigCommerceV2Api;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.BigCommerce.Tests
{
    /// <summary>
    /// The BigCommerce v2 stand-in on 127.0.0.1, the working directory as the program's startup makes
    /// it, and the connections a user would have saved: one with the store's username and API token,
    /// one with a wrong token.
    /// </summary>
    public static class BigCommerceStore
    {
        static BigCommerceV2StandIn _store;

        public static BcConnection Connected, WrongToken;

        /// <summary>A time before every test run, for records that were last changed long ago.</summary>
        public static readonly DateTime LongAgo = new DateTime(2024, 3, 1, 9, 0, 0, DateTimeKind.Utc);

        public static BigCommerceV2StandIn Start()
        {
            if (_store == null)
            {
                WorkflowHost.InitDatabases();
                _store = new BigCommerceV2StandIn("admin", "token-4711");
                Connected = Save(new BcConnection { Username = "admin", ApiToken = "token-4711", ApiUrl = _store.ApiUrl });
                WrongToken = Save(new BcConnection { Username = "admin", ApiToken = "token-0000", ApiUrl = _store.ApiUrl });
            }
            _store.Reset();
            return _store;
        }

        static BcConnection Save(BcConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "BigCommerce " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<BcConnection> Pointer(BcConnection connection) => new ConnectionPointer<BcConnection>(connection);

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
