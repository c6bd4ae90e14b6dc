using System;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.Tests.Shared;
using SalesforceApi;

namespace Quaberia.SAAS.SalesForce.Tests
{
    /// <summary>
    /// The Salesforce stand-in as https://login.salesforce.com and https://quaberia-test.my.salesforce.com
    /// (/etc/hosts names for 127.0.0.1), the working directory with its database as the program's
    /// startup makes it, and the connections a user would have saved: an OAuth connection after a
    /// finished browser sign-in (its refresh token, and the instance URL pointed at the stand-in),
    /// a bulk connection with the user's password and security token, and both with wrong ones.
    /// </summary>
    public static class SalesforceOrg
    {
        static SalesforceStandIn _org;

        public static SalesforceOAuthConnection SignedIn, WrongToken;
        public static SalesforceDetails Bulk, WrongPassword;

        public static SalesforceStandIn Start()
        {
            if (_org == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _org = new SalesforceStandIn("admin@quaberia.test", "Secret1", "Tok3n", "refresh-org-1");
                SignedIn = Save(new SalesforceOAuthConnection { RefreshToken = "refresh-org-1", InstanceUrl = _org.InstanceUrl, User = "admin@quaberia.test", Organisation = "Quaberia Test Org" });
                WrongToken = Save(new SalesforceOAuthConnection { RefreshToken = "refresh-org-0", InstanceUrl = _org.InstanceUrl });
                Bulk = Save(new SalesforceDetails { Username = "admin@quaberia.test", Password = "Secret1", Token = "Tok3n" });
                WrongPassword = Save(new SalesforceDetails { Username = "admin@quaberia.test", Password = "Secret2", Token = "Tok3n" });
            }
            _org.Reset();
            return _org;
        }

        static T Save<T>(T connection) where T : Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Salesforce " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<SalesforceOAuthConnection> Pointer(SalesforceOAuthConnection connection) => new ConnectionPointer<SalesforceOAuthConnection>(connection);

        public static ConnectionPointer<SalesforceDetails> Pointer(SalesforceDetails connection) => new ConnectionPointer<SalesforceDetails>(connection);

        public static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        public static XElement Load(QuaberiaObject file) => XElement.Load((string)file.Value);

        /// <summary>The names of the records of a type the org holds, in the order they were created.</summary>
        public static string[] Names(this SalesforceStandIn org, string type, string field = "Name") => org.Records(type).Select(r => (string)r[field]).ToArray();
    }
}
