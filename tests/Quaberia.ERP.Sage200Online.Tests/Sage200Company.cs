using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online;
using Quaberia.Tests.Shared;
using Sage200Api;

namespace Quaberia.ERP.Sage200Online.Tests
{
    /// <summary>
    /// The Sage 200 stand-in as https://api.columbus.sage.com and https://id.sage.com (/etc/hosts
    /// names for 127.0.0.1), started with the subscription key and client id that the connector
    /// sends, the working directory with its database and truth store as the program's startup
    /// makes them, and connections saved as a user's finished sign-in leaves them.
    /// </summary>
    public static class Sage200Company
    {
        public const string Site = "site-7";
        public const int CompanyId = 42;

        static Sage200StandIn _company;

        public static Sage200StandIn Start()
        {
            if (_company == null)
            {
                // The tests run east of UTC, so that an API time (UTC) taken for a local one shows.
                Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
                TimeZoneInfo.ClearCachedData();
                WorkflowHost.InitDatabases(truth: true);
                _company = new Sage200StandIn("YOUR_SUBSCRIPTION_KEY", "YOUR_CLIENT_ID", Site, CompanyId, "Quaberia Test Ltd");
            }
            _company.Reset();
            return _company;
        }

        /// <summary>A saved connection holding the tokens that signing in gave (an access token valid for the seconds given).</summary>
        public static Sage200OnlineConnection SignIn(int expiresIn = 480)
        {
            var token = _company.SignIn(expiresIn);
            var connection = new Sage200OnlineConnection
            {
                Title = "Sage 200 " + Guid.NewGuid().ToString("N").Substring(0, 6),
                SiteId = Site,
                CompanyId = CompanyId,
                CompanyName = "Quaberia Test Ltd",
                AccessToken = (string)token["access_token"],
                AccessTokenExpiry = DateTime.UtcNow.AddSeconds(expiresIn - 10),
                RefreshToken = (string)token["refresh_token"],
                RefreshTokenExpiry = DateTime.UtcNow.AddDays(90)
            };
            return Save(connection);
        }

        public static Sage200OnlineConnection Save(Sage200OnlineConnection connection)
        {
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static Sage200OnlineConnection Load(Sage200OnlineConnection connection)
        {
            using (var service = new ConnectionService())
            {
                return (Sage200OnlineConnection)service.GetConnection(connection.Id);
            }
        }

        /// <summary>Puts the task on a new signed-in connection, with its files in a new folder.</summary>
        public static T Task<T>(T task, string input = null) where T : BaseSage200OnlineTask
        {
            task.ConnectionPointer = new ConnectionPointer<Sage200OnlineConnection>(SignIn());
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            foreach (var name in new[] { "OutputFile", "InputFile", "SuccessFile", "FailFile" })
            {
                var property = task.GetType().GetProperty(name);
                if (property != null)
                {
                    var path = Path.Combine(folder, name + ".xml");
                    if (name == "InputFile") File.WriteAllText(path, input);
                    property.SetValue(task, new QuaberiaObject(QuaberiaObjectType.FileValue, path));
                }
            }
            return task;
        }

        /// <summary>Runs an import of the given records and returns the records of its success and fail files.</summary>
        public static (XElement[] Imported, XElement[] Failed) Import(BaseSage200OnlineTask task, string type, string records)
        {
            Task(task, $"<{type}s>{records}</{type}s>");
            var run = WorkflowHost.SaveAndRun("sage200-" + type, null, task);
            Xunit.Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            return (task.Records("SuccessFile"), task.Records("FailFile"));
        }

        /// <summary>The first error a record of a fail file carries.</summary>
        public static string Error(XElement record) => record.Value("errors/error/description");

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => (string)path.Split('/').Aggregate(record, (e, name) => e?.Element(name));

        public static XElement[] Records(this Core.Task task, string file) => Records((QuaberiaObject)task.GetType().GetProperty(file).GetValue(task));
    }
}
