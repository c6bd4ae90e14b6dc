using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Quaberia.Tests.Shared;
using VisualsoftApi;

namespace Quaberia.Ecommerce.Visualsoft.Tests
{
    /// <summary>
    /// A fresh Visualsoft stand-in on 127.0.0.1 for each test, and the connections a user would save
    /// for it (the shop URL pointed at the stand-in).
    /// </summary>
    public static class VisualsoftAccount
    {
        public static VisualsoftConnection Valid, WrongPassword;

        public static VisualsoftStandIn Start()
        {
            var api = new VisualsoftStandIn("shop-7", "ann", "s3cret");
            WorkflowHost.InitDatabases();
            Valid = Save(new VisualsoftConnection { Url = api.Url, ClientId = "shop-7", Username = "ann", Password = "s3cret" });
            WrongPassword = Save(new VisualsoftConnection { Url = api.Url, ClientId = "shop-7", Username = "ann", Password = "guess" });
            return api;
        }

        static VisualsoftConnection Save(VisualsoftConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Visualsoft " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<VisualsoftConnection> Pointer(VisualsoftConnection connection) => new ConnectionPointer<VisualsoftConnection>(connection);

        public static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        public static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
