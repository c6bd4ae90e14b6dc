using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.SalesForce.Tests.SalesforceOrg;

namespace Quaberia.SAAS.SalesForce.Tests
{
    public class RestTaskTests
    {
        [Fact]
        public void CreateAndUpdateSendTheRecordsAndLogWhatSalesforceRefuses()
        {
            var org = Start();
            var acme = org.Add("Account", new { Name = "Acme", Industry = "Retail" });
            var create = new SalesforceCreate { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), Input = Text("<Account><Name>Globex</Name><Industry>Banking</Industry><AnnualRevenue>2500000</AnnualRevenue></Account>"), OutputFile = NewFile("SalesforceCreate", "globex.json") };
            var create2 = new SalesforceCreate { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Contact"), Input = Text("<Contact><LastName>Ng</LastName><Email>ng@globex.test</Email><AccountId>" + acme["Id"] + "</AccountId></Contact>"), OutputFile = NewFile("SalesforceCreate", "ng.json") };
            var update = new SalesforceUpdate { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), ObjectId = Text((string)acme["Id"]), Input = Text("<Account><Industry>Technology</Industry><fieldsToNull>Phone</fieldsToNull></Account>"), OutputFile = NewFile("SalesforceUpdate", "acme.json") };

            var run = WorkflowHost.SaveAndRun("salesforce-create-update", null, create, create2, update);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "Acme", "Globex" }, org.Names("Account"));
            var globex = org.Records("Account")[1];
            Assert.Equal(2500000d, (double)globex["AnnualRevenue"]);
            Assert.Contains((string)globex["Id"], System.IO.File.ReadAllText((string)create.OutputFile.Value));
            Assert.Equal((string)acme["Id"], (string)org.Records("Contact").Single()["AccountId"]);
            Assert.Equal("Technology", (string)acme["Industry"]);

            // A value the picklist does not hold, and a record that is not there, are refused.
            create.Input = Text("<Account><Name>Initech</Name><Industry>Shipping</Industry></Account>");
            update.ObjectId = Text("001000000009999AAA");
            run = WorkflowHost.SaveAndRun("salesforce-create-update-refused", null, create, update);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains("INVALID_OR_NULL_FOR_RESTRICTED_PICKLIST: Industry: bad value for restricted picklist field: Shipping", run.Log.Errors);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("NOT_FOUND: "));
            Assert.Equal(2, org.Records("Account").Count);
        }

        [Fact]
        public void UpsertMatchesOnTheExternalIdDeleteRemovesAndAWrongRefreshTokenIsRefused()
        {
            var org = Start();
            org.Schema.Define("Account", null, "Account_ref__c:string:ext");
            var acme = org.Add("Account", new { Name = "Acme", Account_ref__c = "ABC001" });
            var old = org.Add("Account", new { Name = "Old Co", Account_ref__c = "ABC009" });
            var upsert1 = new SalesforceUpsert { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), KeyField = Text("Account_ref__c"), KeyValue = Text("ABC001"), Input = Text("<Account><Name>Acme Ltd</Name></Account>"), OutputFile = NewFile("SalesforceUpsert", "1.json") };
            var upsert2 = new SalesforceUpsert { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), KeyField = Text("Account_ref__c"), KeyValue = Text("ABC002"), Input = Text("<Account><Name>Hooli</Name></Account>"), OutputFile = NewFile("SalesforceUpsert", "2.json") };
            var delete = new SalesforceDelete { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), ObjectId = Text((string)old["Id"]), OutputFile = NewFile("SalesforceDelete", "delete.json") };

            var run = WorkflowHost.SaveAndRun("salesforce-upsert-delete", null, upsert1, upsert2, delete);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "Acme Ltd", "Hooli" }, org.Names("Account"));
            Assert.Equal("ABC002", (string)org.Records("Account")[1]["Account_ref__c"]);
            Assert.Contains("\"created\":true", System.IO.File.ReadAllText((string)upsert2.OutputFile.Value));

            // A field that only Salesforce sets is refused; a connection whose refresh token was revoked gets no session.
            upsert1.Input = Text("<Account><Name>Acme</Name><IsDeleted>true</IsDeleted></Account>");
            delete.ConnectionPointer = Pointer(WrongToken);
            delete.ObjectId = Text((string)acme["Id"]);
            run = WorkflowHost.SaveAndRun("salesforce-upsert-delete-refused", null, upsert1, delete);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.StartsWith("INVALID_FIELD_FOR_INSERT_UPDATE: Unable to create/update fields: IsDeleted."));
            Assert.Contains(run.Log.Errors, e => e.Contains("An error occurred when requesting the access token from Salesforce"));
            Assert.Equal(new[] { "Acme Ltd", "Hooli" }, org.Names("Account"));
        }

        [Fact]
        public void DeleteOfARecordThatIsNotThereFails()
        {
            var org = Start();
            org.Add("Account", new { Name = "Acme" });
            var delete = new SalesforceDelete { ConnectionPointer = Pointer(SignedIn), ObjectType = Text("Account"), ObjectId = Text("001000000009999AAA"), OutputFile = NewFile("SalesforceDelete", "missing.json") };

            var run = WorkflowHost.SaveAndRun("salesforce-delete-missing", null, delete);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme" }, org.Names("Account"));
        }

        [Fact]
        public void QueryFetchesEveryPageAndKeepsTheNewestDatesAndABadQueryFails()
        {
            var org = Start();
            org.PageSize = 2;
            org.Add("Account", new { Name = "Old", CreatedDate = "2023-12-01T09:00:00.000Z", LastModifiedDate = "2023-12-01T09:00:00.000Z" });
            org.Add("Account", new { Name = "Beta", CreatedDate = "2024-03-01T10:00:00.000Z", LastModifiedDate = "2024-03-05T08:00:00.000Z" });
            org.Add("Account", new { Name = "Alpha", CreatedDate = "2024-02-01T10:00:00.000Z", LastModifiedDate = "2024-02-01T10:00:00.000Z" });
            org.Add("Account", new { Name = "Gamma", Industry = "Retail", CreatedDate = "2024-04-01T12:30:00.000Z", LastModifiedDate = "2024-04-01T12:30:00.000Z" });
            var query = new SalesforceQuery
            {
                ConnectionPointer = Pointer(SignedIn),
                Query = Text("SELECT Id, Name, Industry, CreatedDate, LastModifiedDate FROM Account WHERE CreatedDate > @CreatedDate AND (Industry = null OR Industry != 'Banking') ORDER BY Name"),
                CreatedSince = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(),
                ModifiedSince = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(),
                OutputFile = NewFile("SalesforceQuery", "accounts.xml")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-query", null, query);

            // The pages are merged into the output file in order.
            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var records = Load(query.OutputFile).Descendants("records").ToList();
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, records.Select(r => (string)r.Element("Name")));
            Assert.Contains(org.Requests, r => r.Path.Contains("/query/01g"));
            var ran = (SalesforceQuery)run.Workflow.Tasks[0];
            Assert.Equal(new DateTime(2024, 4, 1, 12, 30, 0), ran.CreatedSince.ToUniversalTime());
            Assert.Equal(new DateTime(2024, 4, 1, 12, 30, 0), ran.ModifiedSince.ToUniversalTime());

            query.Query = Text("SELECT Id, Nmae FROM Account");
            run = WorkflowHost.SaveAndRun("salesforce-query-refused", null, query);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("INVALID_FIELD: No such column 'Nmae' on entity 'Account'."));
        }

        [Fact]
        public void QueryCancelledAfterTheFirstPageKeepsTheSavedDates()
        {
            var org = Start();
            org.PageSize = 2;
            org.Add("Account", new { Name = "Alpha", CreatedDate = "2024-04-01T10:00:00.000Z", LastModifiedDate = "2024-04-01T10:00:00.000Z" });
            org.Add("Account", new { Name = "Beta", CreatedDate = "2024-03-01T10:00:00.000Z", LastModifiedDate = "2024-03-01T10:00:00.000Z" });
            org.Add("Account", new { Name = "Gamma", CreatedDate = "2024-02-01T10:00:00.000Z", LastModifiedDate = "2024-02-01T10:00:00.000Z" });
            var since = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var query = new SalesforceQuery
            {
                ConnectionPointer = Pointer(SignedIn),
                Query = Text("SELECT Id, Name, CreatedDate, LastModifiedDate FROM Account WHERE CreatedDate > @CreatedDate ORDER BY Name"),
                CreatedSince = since,
                OutputFile = NewFile("SalesforceQuery", "cancelled.xml")
            };

            Core.RunTime.RunWorkflow(WorkflowHost.Save("salesforce-query-cancelled", query), new CancelAfterFirstRow(), new MemoryLog());

            // Gamma, created before the first page's newest but left unread, is still taken by the next run.
            Assert.Equal(since, ((SalesforceQuery)Core.RunTime.ActiveWorkflow.Tasks[0]).CreatedSince);
        }

        /// <summary>Ends the sessions at each progress update, as when a session times out between two pages of a query.</summary>
        class SessionTimesOut : Core.Interfaces.IProgress
        {
            readonly SalesforceApi.SalesforceStandIn _org;
            public SessionTimesOut(SalesforceApi.SalesforceStandIn org) => _org = org;
            public bool Cancelled { get; set; }
            public void Cancel() { }
            public void Complete() { }
            public void Update(int progress) => _org.ExpireSessions();
        }

        [Fact]
        public void QueryFailsWhenALaterPageCannotBeFetchedAndKeepsTheSavedDates()
        {
            var org = Start();
            org.PageSize = 2;
            org.Add("Account", new { Name = "Alpha", CreatedDate = "2024-04-01T10:00:00.000Z", LastModifiedDate = "2024-04-01T10:00:00.000Z" });
            org.Add("Account", new { Name = "Beta", CreatedDate = "2024-03-01T10:00:00.000Z", LastModifiedDate = "2024-03-01T10:00:00.000Z" });
            org.Add("Account", new { Name = "Gamma", CreatedDate = "2024-02-01T10:00:00.000Z", LastModifiedDate = "2024-02-01T10:00:00.000Z" });
            var since = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var query = new SalesforceQuery
            {
                ConnectionPointer = Pointer(SignedIn),
                Query = Text("SELECT Id, Name, CreatedDate FROM Account WHERE CreatedDate > @CreatedDate ORDER BY Name"),
                CreatedSince = since,
                OutputFile = NewFile("SalesforceQuery", "short.xml")
            };

            Core.RunTime.RunWorkflow(WorkflowHost.Save("salesforce-query-page-refused", query), new SessionTimesOut(org), new MemoryLog());

            var ran = (SalesforceQuery)Core.RunTime.ActiveWorkflow.Tasks[0];
            Assert.Equal(ResultCode.Fail, ran.LastResult);
            Assert.Equal(since, ran.CreatedSince);
        }

        [Fact]
        public void SignInFromTheEditorGivesTheRefreshTokenAndTheAccountThatACreateRunsWith()
        {
            var org = Start();
            using var form = new Form();
            var editor = new SalesforceOAuthConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new SalesforceOAuthConnection { Title = "Salesforce signed in" };

            SignInBrowser.Play(() => ((Button)editor.Controls["btnSignIn"]).PerformClick());

            var connection = (SalesforceOAuthConnection)editor.Connection;
            Assert.Equal(new[] { "admin@quaberia.test", "Quaberia Test Org", "https://quaberia-test.my.salesforce.com" }, new[] { connection.User, connection.Organisation, connection.InstanceUrl });
            Assert.Contains("Signed in to Quaberia Test Org as admin@quaberia.test", editor.Controls.OfType<Label>().Last().Text);
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var create = new SalesforceCreate { ConnectionPointer = Pointer(connection), ObjectType = Text("Account"), Input = Text("<Account><Name>Globex</Name></Account>"), OutputFile = NewFile("SalesforceCreate", "globex.json") };
            var run = WorkflowHost.SaveAndRun("salesforce-signed-in", null, create);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Globex" }, org.Names("Account"));
        }
    }
}
