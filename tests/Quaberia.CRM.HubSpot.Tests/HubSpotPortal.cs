using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HubSpotApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.CRM.HubSpot.Tests
{
    /// <summary>
    /// The HubSpot stand-in as https://api.hubapi.com (an /etc/hosts name for 127.0.0.1), started
    /// with the client id and secret that the connector sends, the working directory with its
    /// database and truth store as the program's startup makes them, and the connections a user
    /// would have saved after signing in.
    /// </summary>
    public static class HubSpotPortal
    {
        static HubSpotStandIn _portal;

        public static HubSpotConnection SignedIn, WrongToken;

        public static HubSpotStandIn Start()
        {
            if (_portal == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _portal = new HubSpotStandIn("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET", "refresh-portal-1");
                SignedIn = Save(new HubSpotConnection { RefreshToken = "refresh-portal-1", User = "owner@portal.test", HubDomain = "portal.test", HubId = "4711" });
                WrongToken = Save(new HubSpotConnection { RefreshToken = "refresh-portal-0" });
            }
            _portal.Reset();
            return _portal;
        }

        static HubSpotConnection Save(HubSpotConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "HubSpot " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>Dates a record's last change, as if it was made then.</summary>
        public static JObject Modified(this JObject record, string when)
        {
            record["updatedAt"] = record["properties"]["hs_lastmodifieddate"] = when;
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

        public static string Property(this XElement record, string name) => (string)record.Element("Properties")?.Elements("Property").FirstOrDefault(p => (string)p.Attribute("Name") == name)?.Attribute("Value");
    }
}
