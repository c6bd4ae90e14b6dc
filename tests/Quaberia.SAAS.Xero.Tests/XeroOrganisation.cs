using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Objects;
using Quaberia.Tests.Shared;
using XeroApi;

namespace Quaberia.SAAS.Xero.Tests
{
    /// <summary>
    /// The Xero stand-in as https://api.xero.com and https://identity.xero.com (/etc/hosts names
    /// for 127.0.0.1), the working directory with its database and truth store as the program's
    /// startup makes them, and the connections a user would have saved: one after signing in, one
    /// whose refresh token Xero no longer takes, one whose sign-in has run out and one to an
    /// organisation that the sign-in does not reach.
    /// </summary>
    public static class XeroOrganisation
    {
        public const string TenantId = "5b7c4e6e-1f0a-4bd4-9d55-1a2b3c4d5e6f";

        static XeroStandIn _xero;

        public static PrivateOAuth2Connection SignedIn, WrongToken, Expired, OtherOrganisation;

        public static XeroStandIn Start()
        {
            if (_xero == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _xero = new XeroStandIn("app-client-id", "app-client-secret", TenantId, "Demo Company (UK)");
                SignedIn = Save(_xero.RefreshToken, DateTime.Now.AddDays(60));
                WrongToken = Save("refresh-from-another-app", DateTime.Now.AddDays(60));
                Expired = Save(_xero.SignIn(), DateTime.Now.AddDays(-1));
                OtherOrganisation = Save(_xero.SignIn(), DateTime.Now.AddDays(60), Guid.NewGuid().ToString());
            }
            _xero.Reset();
            return _xero;
        }

        static PrivateOAuth2Connection Save(string refreshToken, DateTime expiry, string tenantId = TenantId)
        {
            var connection = new PrivateOAuth2Connection
            {
                Title = "Xero " + Guid.NewGuid().ToString("N").Substring(0, 6),
                ClientId = "app-client-id",
                ClientSecret = "app-client-secret",
                RefreshToken = refreshToken,
                RefreshTokenExpiry = expiry,
                Organisation = new Organisation { Id = tenantId, Name = "Demo Company (UK)" }
            };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<BaseXeroConnection> Pointer(PrivateOAuth2Connection connection) => new ConnectionPointer<BaseXeroConnection>(connection);

        public static QuaberiaObject NewFile(string task, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task), name));

        /// <summary>An input file of records as the tasks read them (a list of the record type).</summary>
        public static QuaberiaObject InputFile<T>(string task, params T[] records)
        {
            var file = NewFile(task, "input.xml");
            using (var stream = File.Create((string)file.Value))
            {
                new XmlSerializer(typeof(List<T>)).Serialize(stream, records.ToList());
            }
            return file;
        }

        /// <summary>The records of an XML list file a task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => path.Split('/').Aggregate(record, (e, name) => e?.Element(name))?.Value;
    }
}
