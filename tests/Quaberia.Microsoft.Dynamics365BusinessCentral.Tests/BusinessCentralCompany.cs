using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BusinessCentralApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tests
{
    /// <summary>
    /// The Business Central stand-in as https://api.businesscentral.dynamics.com with its sign-in
    /// host https://login.microsoftonline.com (/etc/hosts names for 127.0.0.1), started with the
    /// client id and secret that the connector sends; the working directory with its database and
    /// truth store as the program's startup makes them, and the connection a user would have saved
    /// after signing in.
    /// </summary>
    public static class BusinessCentralCompany
    {
        public const string CompanyId = "6a2f0c54-3c1b-4e5d-9a7e-1f2b3c4d5e6f";
        static BusinessCentralStandIn _company;

        public static BusinessCentralStandIn Start()
        {
            if (_company == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _company = new BusinessCentralStandIn("<client-id>", "<client-secret>", "Production", CompanyId);
            }
            _company.Reset();
            return _company;
        }

        /// <summary>A connection saved as a finished sign-in leaves it: tokens, environment and company (or a refresh token the sign-in did not give).</summary>
        public static ConnectionPointer<Dynamics365BusinessCentralConnection> SignedIn(bool accessTokenLapsed = false, string otherRefreshToken = null)
        {
            var (access, refresh) = _company.SignIn();
            refresh = otherRefreshToken ?? refresh;
            var connection = new Dynamics365BusinessCentralConnection { AccessToken = access, AccessTokenExpiry = accessTokenLapsed ? DateTime.Now.AddMinutes(-1) : DateTime.Now.AddMinutes(59), RefreshToken = refresh, Environment = "Production", CompanyId = CompanyId, CompanyName = "CRONUS UK Ltd." };
            using (var service = new ConnectionService())
            {
                connection.Title = "Business Central " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<Dynamics365BusinessCentralConnection>(connection);
        }

        /// <summary>The connection as it is saved now.</summary>
        public static Dynamics365BusinessCentralConnection Saved(ConnectionPointer<Dynamics365BusinessCentralConnection> pointer)
        {
            using (var service = new ConnectionService())
            {
                return (Dynamics365BusinessCentralConnection)service.GetConnection(pointer.Id);
            }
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

        /// <summary>The value at a path of child elements, e.g. "Customer/Number".</summary>
        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));
    }
}
