using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WebCrmApi;

namespace Quaberia.CRM.webCRM.Tests
{
    /// <summary>
    /// The webCRM stand-in as https://api.webcrm.com (an /etc/hosts name for 127.0.0.1), started
    /// with the account's application token, the working directory with its database and truth
    /// store as the program's startup makes them, and the connections a user would have saved.
    /// </summary>
    public static class WebCrmAccount
    {
        static WebCrmStandIn _account;

        public static webCRMConnection Valid, WrongToken;

        public static WebCrmStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new WebCrmStandIn("app-token-1");
                Valid = Save(new webCRMConnection { ApplicationToken = "app-token-1" });
                WrongToken = Save(new webCRMConnection { ApplicationToken = "app-token-0" });
            }
            _account.Reset();
            return _account;
        }

        static webCRMConnection Save(webCRMConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "webCRM " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<webCRMConnection> Pointer(webCRMConnection connection) => new ConnectionPointer<webCRMConnection>(connection);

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

        public static string Value(this XElement record, string name) => (string)record.Element(name);
    }
}
