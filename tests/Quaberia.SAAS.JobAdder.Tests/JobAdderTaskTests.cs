using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JobAdderApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder;
using Quaberia.SAAS.JobAdder.Objects;
using Quaberia.SAAS.JobAdder.Tasks;
using Quaberia.SAAS.JobAdder.UI;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.JobAdder.Tests
{
    public class JobAdderTaskTests
    {
        static JobAdderStandIn _api;

        /// <summary>The stand-in (as https://api.jobadder.com and https://id.jobadder.com) with an empty account, and the program's databases.</summary>
        static JobAdderStandIn Start()
        {
            if (_api == null)
            {
                // The client id and secret the connector sends.
                _api = new JobAdderStandIn("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET");
                WorkflowHost.InitDatabases();
            }
            _api.Reset();
            return _api;
        }

        /// <summary>A connection saved with the tokens of a finished sign-in.</summary>
        static JobAdderConnection Connection(string accessToken, DateTime expiresOn, string refreshToken)
        {
            var connection = new JobAdderConnection
            {
                Title = "Job Adder " + Guid.NewGuid().ToString("N").Substring(0, 6),
                Token = new AuthorizeToken { AccessToken = accessToken, RefreshToken = refreshToken, ExpiresIn = 3600, ExpiresOn = expiresOn }
            };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return connection;
        }

        static JObject Json(object value) => JObject.FromObject(value);

        [Fact]
        public void ExportTimesheetsRenewsTheExpiredTokenWritesTheApprovedPlacementsTimesheetsOfThePeriodAndStopsAtARefusedTokenOrAnInvalidToDate()
        {
            var api = Start();
            api.Store["companies"].Add(Json(new { companyId = 201, name = "Acme Ltd", address = new { street = new[] { "1 High St" }, city = "Leeds", postcode = "LS1 1AA" } }));
            api.Store["candidates"].Add(Json(new { candidateId = 301, firstName = "Ann", lastName = "Smith", email = "ann@example.test" }));
            api.Store["candidates"].Add(Json(new { candidateId = 302, firstName = "Bob", lastName = "Jones", email = "bob@example.test" }));
            foreach (var p in new[] { new { id = 101, approved = true, candidate = 301 }, new { id = 102, approved = true, candidate = 302 }, new { id = 103, approved = false, candidate = 301 }, new { id = 104, approved = true, candidate = 302 } })
            {
                api.Store["placements"].Add(Json(new { placementId = p.id, jobTitle = "Welder " + p.id, approved = p.approved, company = new { companyId = 201 }, candidate = new { candidateId = p.candidate }, updatedAt = "2024-03-01T09:00:00" }));
            }
            api.Store["timesheets"].Add(Json(new { timesheetId = 1, placementId = 101, period = "2024-03-04", entries = new[] { new { date = "2024-03-04", units = 8.0 }, new { date = "2024-03-05", units = 7.5 } } }));
            api.Store["timesheets"].Add(Json(new { timesheetId = 2, placementId = 101, period = "2024-02-19", entries = new[] { new { date = "2024-02-19", units = 8.0 } } }));
            api.Store["timesheets"].Add(Json(new { timesheetId = 3, placementId = 102, period = "2024-03-08", entries = new[] { new { date = "2024-03-08", units = 6.0 }, new { date = "2024-03-11", units = 4.0 } } }));
            api.Store["timesheets"].Add(Json(new { timesheetId = 4, placementId = 103, period = "2024-03-05", entries = new[] { new { date = "2024-03-05", units = 5.0 } } }));
            api.Store["timesheets"].Add(Json(new { timesheetId = 5, placementId = 104, period = "2024-02-01", entries = new[] { new { date = "2024-02-01", units = 5.0 } } }));
            // The access token expired a minute ago: the connection renews it before its calls.
            var signIn = api.SignIn(TimeSpan.FromMinutes(-1));
            var connection = Connection(signIn.AccessToken, signIn.Expiry, signIn.RefreshToken);
            var export = new ExportTimesheets
            {
                ConnectionPointer = new ConnectionPointer<JobAdderConnection>(connection),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("timesheets"), "timesheets.xml")),
                ExportSettings = new ExportSettings { DateFrom = new DateTime(2024, 3, 1), DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-10") }
            };

            var run = WorkflowHost.SaveAndRun("jobadder-export-timesheets", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var timesheets = XElement.Load((string)export.OutputFile.Value).Elements().ToArray();
            Assert.Equal(new[] { "1", "3" }, timesheets.Select(t => t.Element("TimesheetId").Value));
            Assert.Equal(new[] { "101", "102" }, timesheets.Select(t => t.Element("Placement").Element("PlacementId").Value));
            Assert.Equal(new[] { "Ann", "Bob" }, timesheets.Select(t => t.Element("Placement").Element("Candidate").Element("FirstName").Value));
            Assert.Equal("Acme Ltd", timesheets[0].Element("Placement").Element("Company").Element("Name").Value);
            // The entry after the To date is left out.
            Assert.Equal(new[] { 2, 1 }, timesheets.Select(t => t.Element("Entries").Elements().Count()));
            Assert.Contains(api.Requests, r => r.Path == "/v2/placements" && r.Query.GetValues("timesheet.period").SequenceEqual(new[] { ">2024-03-01", "<2024-03-10" }) && r.Query["approved"] == "True");
            var task = (ExportTimesheets)run.Workflow.Tasks[0];
            Assert.Equal(new DateTime(2024, 3, 11), task.ExportSettings.DateFrom);
            Assert.Equal("", (string)task.ExportSettings.DateTo);
            // The renewed token was saved with the connection, and the used refresh token is gone.
            JobAdderConnection saved;
            using (var service = new ConnectionService()) saved = (JobAdderConnection)service.GetConnection(connection.Id);
            Assert.NotEqual(signIn.AccessToken, saved.Token.AccessToken);
            Assert.True(saved.Token.ExpiresOn > DateTime.Now.AddMinutes(50));
            Assert.Contains(api.Requests, r => r.Path == "/v2/placements" && r.Headers["Authorization"] == "Bearer " + saved.Token.AccessToken);

            // A period without timesheets processes no records.
            export.ExportSettings = new ExportSettings { DateFrom = new DateTime(2024, 3, 11), DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-20") };
            run = WorkflowHost.SaveAndRun("jobadder-export-timesheets-none", null, export);
            Assert.Equal(ResultCode.NoRecordsProcessed, run.Workflow.Tasks[0].LastResult);

            // A token the API did not issue is refused.
            export.ConnectionPointer = new ConnectionPointer<JobAdderConnection>(Connection("not-issued", DateTime.Now.AddHours(1), "rt"));
            export.ExportSettings = new ExportSettings { DateFrom = new DateTime(2024, 3, 1), DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-10") };
            run = WorkflowHost.SaveAndRun("jobadder-export-timesheets-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Job Adder refused the access token") && e.Contains("The access token is missing or not valid"));

            // A renewal that the token endpoint refuses fails the export and keeps the saved tokens.
            var refusedRenewal = Connection("expired", DateTime.Now.AddMinutes(-1), "rt-not-issued");
            export.ConnectionPointer = new ConnectionPointer<JobAdderConnection>(refusedRenewal);
            run = WorkflowHost.SaveAndRun("jobadder-export-timesheets-renewal-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            using (var service = new ConnectionService()) Assert.Equal("rt-not-issued", ((JobAdderConnection)service.GetConnection(refusedRenewal.Id)).Token.RefreshToken);

            // A To date that is not a date stops the export before any call.
            api.Requests.Clear();
            export.ConnectionPointer = new ConnectionPointer<JobAdderConnection>(saved);
            export.ExportSettings = new ExportSettings { DateFrom = new DateTime(2024, 3, 1), DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "the tenth") };
            run = WorkflowHost.SaveAndRun("jobadder-export-timesheets-invalid", null, export);
            Assert.Contains(run.Log.Errors, e => e.Contains("The 'Timesheets To' task setting is not valid."));
            Assert.Empty(api.Requests);
            Assert.Empty(XElement.Load((string)export.OutputFile.Value).Elements());
            Assert.Equal(new DateTime(2024, 3, 1), ((ExportTimesheets)run.Workflow.Tasks[0]).ExportSettings.DateFrom);
        }

        [Fact]
        public void TheEditorsLoginSignsInOnTheSignInPageAndItsTokenExportsTimesheets()
        {
            var api = Start();
            api.Store["companies"].Add(Json(new { companyId = 201, name = "Acme Ltd" }));
            api.Store["candidates"].Add(Json(new { candidateId = 301, firstName = "Ann", lastName = "Smith" }));
            api.Store["placements"].Add(Json(new { placementId = 101, jobTitle = "Welder", approved = true, company = new { companyId = 201 }, candidate = new { candidateId = 301 }, updatedAt = "2024-03-01T09:00:00" }));
            api.Store["timesheets"].Add(Json(new { timesheetId = 1, placementId = 101, period = "2024-03-04", entries = new[] { new { date = "2024-03-04", units = 8.0 } } }));
            JobAdderConnection connection;
            using (var form = new Form())
            {
                var editor = new JobAdderConnectionEditor();
                form.Controls.Add(editor);
                form.Show();
                editor.Connection = new JobAdderConnection { Title = "Job Adder " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                SignInBrowser.Play(() => ((Button)editor.Controls.Find("btnLogin", true)[0]).PerformClick());
                connection = (JobAdderConnection)editor.Connection;
                Assert.Equal(connection.Token.AccessToken, editor.Controls.Find("txtToken", true)[0].Text);
            }
            Assert.True(connection.Token.ExpiresOn > DateTime.Now.AddMinutes(50));
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var export = new ExportTimesheets
            {
                ConnectionPointer = new ConnectionPointer<JobAdderConnection>(connection),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("timesheets"), "timesheets.xml")),
                ExportSettings = new ExportSettings { DateFrom = new DateTime(2024, 3, 1), DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2024-03-10") }
            };

            var run = WorkflowHost.SaveAndRun("jobadder-signed-in", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("1", XElement.Load((string)export.OutputFile.Value).Elements().Single().Element("TimesheetId").Value);
            Assert.Contains(api.Requests, r => r.Path == "/v2/placements" && r.Headers["Authorization"] == "Bearer " + connection.Token.AccessToken);
        }
    }
}
