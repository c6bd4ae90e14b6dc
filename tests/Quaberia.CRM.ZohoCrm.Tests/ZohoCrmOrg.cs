using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using ZohoCrmApi;

namespace Quaberia.CRM.ZohoCrm.Tests
{
    /// <summary>
    /// The Zoho CRM stand-in as https://crm.zoho.com and https://accounts.zoho.com (/etc/hosts names
    /// for 127.0.0.1), the working directory with its database and truth store as the program's
    /// startup makes them, and a connection holding the token that the connection manager's
    /// Request button gets for the user's email address and password.
    /// </summary>
    public static class ZohoCrmOrg
    {
        public const string Email = "owner@org.test", Password = "Secret1";

        static ZohoCrmStandIn _org;

        public static ZohoConnection SignedIn;

        public static ZohoCrmStandIn Start()
        {
            if (_org == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _org = new ZohoCrmStandIn(Email, Password);
            }
            _org.Reset();
            SignedIn = new ZohoConnection { AuthToken = ZohoBase.GetAuthToken(Email, Password, "Quaberia"), Title = "Zoho CRM " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(SignedIn);
            }
            return _org;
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

        /// <summary>The rows of a module file the task wrote.</summary>
        public static XElement[] Rows(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Field(this XElement row, string name) => (string)row.Elements("FL").FirstOrDefault(f => (string)f.Attribute("val") == name);
    }
}
