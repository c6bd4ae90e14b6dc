using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EkmApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Api;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.Ekm.Tests
{
    /// <summary>
    /// The EKM stand-in as https://api.ekm.net (an /etc/hosts name for 127.0.0.1), the working
    /// directory with its database and truth store as the program's startup makes them, and the
    /// connections a shop owner would have saved after signing in: one with a live access token,
    /// one whose access token has expired (renewed with its refresh token), and one whose refresh
    /// token the shop no longer knows.
    /// </summary>
    public static class EkmShop
    {
        const string ClientId = "quaberia-app", ClientSecret = "app-secret-4711";
        static EkmStandIn _shop;

        public static EkmConnection SignedIn, Expired, Revoked;

        public static EkmStandIn Start()
        {
            if (_shop == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _shop = new EkmStandIn(ClientId, ClientSecret);
            }
            _shop.Reset();
            SignedIn = Save(_shop.SignIn(TimeSpan.FromHours(1)));
            Expired = Save(_shop.SignIn(TimeSpan.FromMinutes(-5)));
            Revoked = Save(_shop.SignIn(TimeSpan.FromMinutes(-5)));
            Revoked.RefreshToken = "ekm-rt-revoked";
            Save(Revoked);
            return _shop;
        }

        static EkmConnection Save((string AccessToken, DateTime Expiry, string RefreshToken) tokens)
        {
            return Save(new EkmConnection
            {
                Title = "EKM " + Guid.NewGuid().ToString("N").Substring(0, 6), ClientId = ClientId, ClientSecret = ClientSecret,
                AccessToken = tokens.AccessToken, AccessTokenExpiry = tokens.Expiry, RefreshToken = tokens.RefreshToken
            });
        }

        static EkmConnection Save(EkmConnection connection)
        {
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<EkmConnection> Pointer(EkmConnection connection) => new ConnectionPointer<EkmConnection>(connection);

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

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));

        public static string[] Errors(this XElement record) => record.Element("Errors")?.Elements("Error").Select(e => (string)e.Element("Message")).ToArray() ?? new string[0];
    }
}
