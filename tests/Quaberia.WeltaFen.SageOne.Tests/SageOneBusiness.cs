using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using SageAccountingApi;
using WeltaFen.SageOne;
using WeltaFen.SageOne.Api.Objects;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    /// <summary>
    /// The accounting API stand-in as https://api.accounting.sage.com and its token endpoint as
    /// https://oauth.accounting.sage.com (/etc/hosts names for 127.0.0.1), started with the client
    /// id and secret that the connector sends, the working directory with its database and truth
    /// store, and connections saved as a user's finished sign-in leaves them.
    /// </summary>
    public static class SageOneBusiness
    {
        public const string BusinessId = "business-4711";

        static SageAccountingStandIn _business;

        public static SageAccountingStandIn Start()
        {
            if (_business == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _business = new SageAccountingStandIn("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET", BusinessId);
            }
            _business.Reset();
            return _business;
        }

        /// <summary>A connection saved after signing in: the tokens the sign-in handed over and the business chosen.</summary>
        public static SageOneConnection SignedIn(this SageAccountingStandIn business)
        {
            var token = business.SignIn();
            return Save(new SageOneConnection
            {
                BusinessId = BusinessId,
                BusinessName = "Tea Shop Ltd",
                AccessTokenResponse = new AccessTokenResponse
                {
                    access_token = (string)token["access_token"],
                    refresh_token = (string)token["refresh_token"],
                    expires_in = (int)token["expires_in"],
                    refresh_token_expires_in = (int)token["refresh_token_expires_in"],
                    expires = DateTime.Now.AddSeconds((int)token["expires_in"]),
                    refresh_token_expires = DateTime.Now.AddSeconds((int)token["refresh_token_expires_in"])
                }
            });
        }

        public static SageOneConnection Save(SageOneConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = connection.Title ?? "Sage " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static SageOneConnection Load(SageOneConnection connection)
        {
            using (var service = new ConnectionService())
            {
                return (SageOneConnection)service.GetConnection(connection.Id);
            }
        }

        /// <summary>Saves the task as a workflow and runs it.</summary>
        public static (Workflow Workflow, MemoryLog Log) Run(string name, Task task) => WorkflowHost.SaveAndRun(name, null, task);

        public static ConnectionPointer<SageOneConnection> Pointer(this SageOneConnection connection) => new ConnectionPointer<SageOneConnection>(connection);

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        /// <summary>The records of a list of the company file a task wrote, e.g. customers.</summary>
        public static XElement[] Records(QuaberiaObject file, string list) => XElement.Load((string)file.Value).Element(list)?.Elements().ToArray() ?? new XElement[0];

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));

        public static string Value(this JObject record, string path) => (string)record.SelectToken(path);

        public static string Errors(this XElement record) => string.Join(" | ", record.Element("errors")?.Elements().Select(e => (string)e.Element("description")) ?? new string[0]);
    }
}
