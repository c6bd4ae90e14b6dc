using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MagentoApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.Magento.Tests
{
    /// <summary>
    /// A fresh shop stand-in on 127.0.0.1 for each test, and the connections a user would save for
    /// it (the API URL pointed at the stand-in).
    /// </summary>
    public static class MagentoShop
    {
        public static Site Valid, WrongKey;

        public static MagentoStandIn Start()
        {
            var api = new MagentoStandIn("quaberia", "KEY123");
            WorkflowHost.InitDatabases(true);
            Valid = Save(new Site { Url = api.ApiUrl, User = "quaberia", Password = "KEY123" });
            WrongKey = Save(new Site { Url = api.ApiUrl, User = "quaberia", Password = "GUESS" });
            return api;
        }

        static Site Save(Site connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Magento " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<Site> Pointer(Site connection) => new ConnectionPointer<Site>(connection);

        public static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        public static QuaberiaObject Input(string folder, string name, string xml)
        {
            System.IO.File.WriteAllText(Path.Combine(folder, name), xml);
            return File(folder, name);
        }

        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;

        public static string Get(this Dictionary<string, object> record, string name) => record.TryGetValue(name, out var value) ? value as string : null;
    }
}
