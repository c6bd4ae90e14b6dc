using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Intuit.Ipp.Data;
using Newtonsoft.Json.Linq;
using QuickBooksApi;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline;
using Quaberia.SAAS.QuickBooksOnline.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.SAAS.QuickBooksOnline.Tests
{
    /// <summary>
    /// The QuickBooks Online stand-in as https://quickbooks.api.intuit.com and its token endpoint
    /// (/etc/hosts names for 127.0.0.1), started with the client id and secret that the connector
    /// sends, the working directory with its database and truth store as the program's startup makes
    /// them, and the connections a user would have saved after signing in.
    /// </summary>
    public static class QuickBooksCompany
    {
        public const string Realm = "9130350000000042";
        public static readonly XNamespace Intuit = "http://schema.intuit.com/finance/v3";

        static QuickBooksStandIn _company;

        public static QuickBooksStandIn Start()
        {
            if (_company == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _company = new QuickBooksStandIn("LIVE_CLIENT_ID", "LIVE_CLIENT_SECRET", Realm);
            }
            _company.Reset();
            return _company;
        }

        /// <summary>A connection saved after a sign-in; its access token has run out when expired is true.</summary>
        public static QuickBooksOnlineConnection SignedIn(bool expired = false)
        {
            var tokens = _company.SignIn();
            return Save(new QuickBooksOnlineConnection
            {
                RealmId = Realm,
                AccessToken = tokens.AccessToken,
                AccessTokenExpiresAt = expired ? DateTime.Now.AddMinutes(-5) : DateTime.Now.AddHours(1),
                RefreshToken = tokens.RefreshToken,
                RefreshTokenExpiresAt = DateTime.Now.AddDays(100)
            });
        }

        /// <summary>A connection whose access token the service never issued.</summary>
        public static QuickBooksOnlineConnection WrongToken() => Save(new QuickBooksOnlineConnection
        {
            RealmId = Realm, AccessToken = "not-a-token", AccessTokenExpiresAt = DateTime.Now.AddHours(1), RefreshToken = "not-a-token", RefreshTokenExpiresAt = DateTime.Now.AddDays(100)
        });

        /// <summary>A connection whose tokens have both run out: the user has to sign in again.</summary>
        public static QuickBooksOnlineConnection SignInExpired()
        {
            var connection = SignedIn(expired: true);
            connection.RefreshTokenExpiresAt = DateTime.Now.AddDays(-1);
            return Save(connection);
        }

        /// <summary>A connection signed in to another company than the stand-in's.</summary>
        public static QuickBooksOnlineConnection OtherCompany()
        {
            var connection = SignedIn();
            connection.RealmId = "9130350000000099";
            return Save(connection);
        }

        /// <summary>The connection as saved now.</summary>
        public static QuickBooksOnlineConnection Saved(QuickBooksOnlineConnection connection)
        {
            using (var service = new ConnectionService())
            {
                return (QuickBooksOnlineConnection)service.GetConnection(connection.Id);
            }
        }

        /// <summary>Runs an import task of the records given (see Input) in a workflow.</summary>
        public static (Workflow Workflow, MemoryLog Log) Import<T>(BaseUploadTask<T> task, QuickBooksOnlineConnection connection, params string[] records) where T : IntuitEntity, IEntity, new()
        {
            task.ConnectionPointer = Pointer(connection);
            task.InputFile = Input(typeof(T).Name, records);
            task.SuccessFile = NewFile(task.Name, "success.xml");
            task.FailFile = NewFile(task.Name, "fail.xml");
            return WorkflowHost.SaveAndRun("qbo-" + task.Name, null, task);
        }

        /// <summary>Runs an export task in a workflow.</summary>
        public static (Workflow Workflow, MemoryLog Log) Export<T>(BaseDownloadTask<T> task, QuickBooksOnlineConnection connection, ExportTypeEnum type = ExportTypeEnum.All, string filter = null) where T : IntuitEntity, IEntity, new()
        {
            task.ConnectionPointer = Pointer(connection);
            task.OutputFile = NewFile(task.Name, "output.xml");
            task.ExportSettings.ExportType = type;
            task.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, filter ?? "");
            return WorkflowHost.SaveAndRun("qbo-" + task.Name, null, task);
        }

        public static QuickBooksOnlineConnection Save(QuickBooksOnlineConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "QuickBooks Online " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<QuickBooksOnlineConnection> Pointer(QuickBooksOnlineConnection connection) => new ConnectionPointer<QuickBooksOnlineConnection>(connection);

        /// <summary>Dates a record's creation and last change, as if made then.</summary>
        public static JObject At(this JObject record, string when)
        {
            record["MetaData"]["CreateTime"] = record["MetaData"]["LastUpdatedTime"] = when;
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

        /// <summary>An input file of records of the entity, each given as the inner XML of its Data, optionally after "ExternalId|".</summary>
        public static QuaberiaObject Input(string entity, params string[] records)
        {
            var list = new XElement("ArrayOf" + entity, records.Select(r =>
            {
                var split = r.IndexOf('|');
                return new XElement("RecordOf" + entity,
                    split > 0 ? new XElement("ExternalId", r.Substring(0, split)) : null,
                    XElement.Parse($"<Data xmlns=\"{Intuit}\">{r.Substring(split + 1)}</Data>"));
            }));
            return NewFile("Import" + entity, "input.xml", list.ToString());
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        /// <summary>A field of a record's data in a file, by its path (e.g. "Line/Amount").</summary>
        public static string Field(this XElement record, string path) =>
            (string)path.Split('/').Aggregate(record.Element(Intuit + "Data"), (e, name) => e?.Element(Intuit + name));

        public static string[] Errors(this XElement record) => record.Element("Errors")?.Elements("Error").Select(e => (string)e.Element("Description")).ToArray() ?? new string[0];

        public static JObject Find(this QuickBooksStandIn company, string entity, string field, string value) => company.Store[entity].SingleOrDefault(r => (string)r.SelectToken(field) == value);
    }
}
