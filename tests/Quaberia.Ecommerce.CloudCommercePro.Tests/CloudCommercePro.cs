using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using CloudCommerceProApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    /// <summary>
    /// The Cloud Commerce Pro stand-in of brand 4321, the working directory with its databases and
    /// truth store as the program's startup makes them, and a saved connection to the brand.
    /// </summary>
    public static class CloudCommercePro
    {
        public const int BrandId = 4321;
        public const string SecurityHash = "ccp-hash";

        static CloudCommerceProStandIn _service;

        public static CloudCommerceProStandIn Start()
        {
            if (_service == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _service = new CloudCommerceProStandIn(BrandId, SecurityHash);
            }
            _service.Reset();
            return _service;
        }

        public static ConnectionPointer<CloudCommerceProConnection> Connection(string securityHash = SecurityHash)
        {
            var connection = new CloudCommerceProConnection { BrandID = BrandId, SecurityHash = securityHash, Environment = CloudCommerceProConnection.EnvironmentType.Live, Title = "Cloud Commerce Pro " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return new ConnectionPointer<CloudCommerceProConnection>(connection);
        }

        /// <summary>A record as the service keeps and sends it: the data contract's XML.</summary>
        public static XElement Record<T>(T record)
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter()) new DataContractSerializer(typeof(T)).WriteObject(writer, record);
            return document.Root;
        }

        public static QuaberiaObject NewFile(string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder("CloudCommercePro"), name);
            if (content != null) File.WriteAllText(path, content);
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        public static XElement[] Records(QuaberiaObject file) => File.Exists((string)file.Value) && new FileInfo((string)file.Value).Length > 0 ? XElement.Load((string)file.Value).Elements().ToArray() : new XElement[0];
    }
}
