using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Model;
using Quaberia.Ecommerce.SparkLayer.Objects;
using Quaberia.Tests.Shared;
using SparkLayerApi;

namespace Quaberia.Ecommerce.SparkLayer.Tests
{
    /// <summary>
    /// The SparkLayer stand-in as https://app.sparklayer.io (an /etc/hosts name for 127.0.0.1), the
    /// working directory as the program's startup makes it, and the connections a user would save.
    /// </summary>
    public static class SparkLayerSite
    {
        static SparkLayerStandIn _api;

        public static SparkLayerConnection Valid, WrongSecret;

        /// <summary>The stand-in with an empty site.</summary>
        public static SparkLayerStandIn Start()
        {
            if (_api == null)
            {
                _api = new SparkLayerStandIn("quaberia-test", "client-1", "s3cret");
                WorkflowHost.InitDatabases(true);
                Valid = Save(new SparkLayerConnection { SiteId = "quaberia-test", Environment = EnvironmentEnum.Live, ClientId = "client-1", ClientSecret = "s3cret" });
                WrongSecret = Save(new SparkLayerConnection { SiteId = "quaberia-test", Environment = EnvironmentEnum.Live, ClientId = "client-1", ClientSecret = "guess" });
            }
            _api.Reset();
            return _api;
        }

        static SparkLayerConnection Save(SparkLayerConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "SparkLayer " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>An input file in a new folder, and the success and fail files beside it.</summary>
        public static (QuaberiaObject Input, QuaberiaObject Success, QuaberiaObject Fail) Files(string name, string xml)
        {
            var folder = WorkflowHost.NewFolder(name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), xml);
            QuaberiaObject In(string file) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, file));
            return (In("input.xml"), In("success.xml"), In("fail.xml"));
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();
    }
}
