using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects;
using Quaberia.VelriRen.Objects.Rest;
using VelriRenApi;

namespace Quaberia.VelriRen.Tests
{
    /// <summary>
    /// The VelriRen stand-in of one company (site 127.0.0.1), the working directory with its
    /// databases and truth store, and the connections a user would have saved: the REST connection
    /// with the company's member keys, the accounting-interface connection with its login, and each
    /// with a wrong key or password, and the SDK (SOAP) connection with the integrator login and a wrong
    /// password.
    /// </summary>
    public static class VelriRenSite
    {
        static VelriRenStandIn _site;

        public static VelriRenRestConnection Rest, WrongKey;
        public static VelriRenCompany Accounting, WrongPassword;
        public static VelriRenIntegratorSDKConnection Sdk, WrongLogin;

        public static VelriRenStandIn Start()
        {
            if (_site == null)
            {
                // The SDK exports' settings look the local time zone up among the system's zones by its
                // display name; Mono names Etc/UTC (the machine's zone here) "UTC", which no listed zone
                // has, so the tests run in GMT under a listed zone's name.
                if (!TimeZoneInfo.GetSystemTimeZones().Any(z => z.DisplayName == TimeZoneInfo.Local.DisplayName))
                {
                    Environment.SetEnvironmentVariable("TZ", "Africa/Abidjan");
                    TimeZoneInfo.ClearCachedData();
                }
                WorkflowHost.InitDatabases(truth: true);
                _site = new VelriRenStandIn("quaberia", "pub-key", "priv-key", "accounts", "s3cret");
                Rest = Save(new VelriRenRestConnection { Site = "127.0.0.1", Company = "quaberia", PublicKey = "pub-key", PrivateKey = "priv-key" });
                WrongKey = Save(new VelriRenRestConnection { Site = "127.0.0.1", Company = "quaberia", PublicKey = "pub-key", PrivateKey = "wrong" });
                Accounting = Save(new VelriRenCompany { Site = "127.0.0.1:" + _site.Port, Company = "quaberia", Username = "accounts", Password = "s3cret" });
                WrongPassword = Save(new VelriRenCompany { Site = "127.0.0.1:" + _site.Port, Company = "quaberia", Username = "accounts", Password = "wrong" });
                Sdk = Save(new VelriRenIntegratorSDKConnection { Site = "127.0.0.1", Company = "quaberia", Username = "accounts", Password = "s3cret" });
                WrongLogin = Save(new VelriRenIntegratorSDKConnection { Site = "127.0.0.1", Company = "quaberia", Username = "accounts", Password = "wrong" });
            }
            _site.Reset();
            return _site;
        }

        static T Save<T>(T connection) where T : Quaberia.Core.Connections.Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "VelriRen " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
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

        public static string Value(this XElement record, string name) => (string)record.Element(name);
    }
}
