using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AmazonSpApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tests
{
    /// <summary>
    /// The Selling Partner API stand-in (with its Vendor Central routes) as
    /// https://sellingpartnerapi-eu.amazon.com and its token host https://api.amazon.com (/etc/hosts
    /// names for 127.0.0.1); the working directory as the program's startup makes it, and a Vendor
    /// Central connection signed in for the Europe region (the refresh token a finished sign-in gives).
    /// </summary>
    public static class AmazonVendor
    {
        static AmazonSpApiStandIn _api;

        public static AmazonVendorCentralV2Connection Connected;

        public static AmazonSpApiStandIn Start()
        {
            if (_api == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _api = new AmazonSpApiStandIn("YOUR_APP_ID", "YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY");
                _api.AddRefreshToken("Atzr|vendor-4711");
                Connected = new AmazonVendorCentralV2Connection { Title = "Vendor Central " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                Connected.EuToken.RefreshToken = "Atzr|vendor-4711";
                using (var service = new ConnectionService())
                {
                    service.SaveConnection(Connected);
                }
            }
            _api.Reset();
            return _api;
        }

        public static ConnectionPointer<AmazonVendorCentralV2Connection> Pointer => new ConnectionPointer<AmazonVendorCentralV2Connection>(Connected);

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var folder = WorkflowHost.NewFolder(task);
            return TestFiles.FileValue(content == null ? Path.Combine(folder, name) : TestFiles.Write(folder, name, content));
        }

        /// <summary>Points the file setting at new content (a new run's input).</summary>
        public static void Rewrite(QuaberiaObject file, string content) => File.WriteAllText((string)file.Value, content);

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));

        public static object Party(string id) => new { partyId = id };
    }
}
