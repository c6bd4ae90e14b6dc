// Stands in for the maker's download server at https://downloads.vendor.example, from which the
// connector manager downloads the connector manifest (connectors.xml) and each connector's install
// file under /files/connectors/. It serves the files it is given, as they are, and answers
// 404 Not Found for a file it does not hold.
using System.Collections.Generic;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace ConnectorDownloads
{
    public class ConnectorDownloadsStandIn : StandInServer
    {
        public const string Host = "downloads.vendor.example";

        /// <summary>The files published under /files/connectors/, by file name.</summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public ConnectorDownloadsStandIn()
        {
            Route("GET", "/files/connectors/{file}", Download);
            Start(Host);
        }

        private StandInResponse Download(StandInRequest request)
        {
            var name = request.Values["file"];
            byte[] content;
            lock (Files)
            {
                if (!Files.TryGetValue(name, out content)) return StandInResponse.Json(new JObject { ["errors"] = "Not Found" }, 404);
            }
            return new StandInResponse { Content = content, ContentType = name.EndsWith(".xml") ? "application/xml" : "application/octet-stream" };
        }
    }
}
