using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Tests.Shared;
using PrestashopApi;

namespace Quaberia.Ecommerce.Prestashop.Tests
{
    /// <summary>
    /// A fresh shop stand-in on 127.0.0.1 for each test, and the connections a user would save for
    /// it (the shop URL pointed at the stand-in).
    /// </summary>
    public static class PrestashopAccount
    {
        public static Site Valid, WrongKey;

        public static PrestashopStandIn Start()
        {
            var api = new PrestashopStandIn("KEY123");
            WorkflowHost.InitDatabases();
            Valid = Save(new Site { Url = api.Url, ApiKey = "KEY123" });
            WrongKey = Save(new Site { Url = api.Url, ApiKey = "GUESS" });
            return api;
        }

        static Site Save(Site connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Prestashop " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<Site> Pointer(Site connection) => new ConnectionPointer<Site>(connection);

        public static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
