using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CampaignMonitorApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Email.CampaignMonitor.Objects;
using Quaberia.Email.CampaignMonitor.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Email.CampaignMonitor.Tests
{
    /// <summary>
    /// Runs each Campaign Monitor task in a workflow against the API stand-in, served as
    /// https://api.createsend.com (an /etc/hosts name for 127.0.0.1), with a connection saved with
    /// the account's API key (or a wrong one).
    /// </summary>
    public class CampaignMonitorTaskTests
    {
        const string ApiKey = "cm-key-0f1e2d3c";
        static CampaignMonitorStandIn _account;
        static CampaignMonitorConnection _connection, _wrongKey;

        static CampaignMonitorStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new CampaignMonitorStandIn(ApiKey);
                _connection = Save(ApiKey);
                _wrongKey = Save("cm-key-revoked");
            }
            _account.Reset();
            return _account;
        }

        static CampaignMonitorConnection Save(string key)
        {
            var connection = new CampaignMonitorConnection { Title = "Campaign Monitor " + Guid.NewGuid().ToString("N").Substring(0, 6), api = key };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject NewFile(string folder, string name, string content = null)
        {
            var path = Path.Combine(folder, name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string Subscribers(params string[] records) => "<ArrayOfSubscriberDetail>" + string.Concat(records.Select(r => "<SubscriberDetail>" + r + "</SubscriberDetail>")) + "</ArrayOfSubscriberDetail>";

        [Fact]
        public void ExportListsWritesTheClientsListsAndAWrongKeyIsRefused()
        {
            var account = Start();
            var acme = account.AddClient("Acme");
            var news = account.AddList(acme, "Newsletter");
            var offers = account.AddList(acme, "Offers");
            account.AddList(account.AddClient("Other"), "Private");
            var folder = WorkflowHost.NewFolder("DownloadLists");
            var export = new DownloadLists { ConnectionPointer = new ConnectionPointer<CampaignMonitorConnection>(_connection), ClientID = (string)acme["ClientID"], OutputFile = NewFile(folder, "lists.xml") };

            var run = WorkflowHost.SaveAndRun("campaign-monitor-export-lists", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var lists = Records(export.OutputFile);
            Assert.Equal(new[] { (string)news["ListID"], (string)offers["ListID"] }, lists.Select(l => (string)l.Element("ListID")));
            Assert.Equal(new[] { "Newsletter", "Offers" }, lists.Select(l => (string)l.Element("Name")));
            Assert.Contains("2 lists saved to lists.xml", run.Log.Infos);

            export.ConnectionPointer = new ConnectionPointer<CampaignMonitorConnection>(_wrongKey);
            run = WorkflowHost.SaveAndRun("campaign-monitor-export-lists-wrong-key", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Createsend Exception") && e.Contains("Invalid API Key"));
        }

        [Fact]
        public void ExportSubscribersTakesEveryStateThenOnlyChangedOnesAndAnUnknownListFails()
        {
            var account = Start();
            var list = account.AddList(account.AddClient("Acme"), "Newsletter");
            account.AddField(list, "City", "Text");
            account.AddSubscriber(list, "bob@shop.test", "Bob", "Active");
            account.AddSubscriber(list, "ann@shop.test", "Ann", "Active", "City", "London");
            account.AddSubscriber(list, "cat@shop.test", "Cat", "Unsubscribed");
            account.AddSubscriber(list, "dan@shop.test", "Dan", "Bounced");
            account.AddSubscriber(list, "eve@shop.test", "Eve", "Deleted");
            account.AddSubscriber(list, "fay@shop.test", "Fay", "Unconfirmed");
            account.AddSubscriber(account.AddList(account.AddClient("Other"), "Private"), "zed@shop.test", "Zed", "Active");
            var folder = WorkflowHost.NewFolder("DownloadSubscribers");
            var export = new DownloadSubscribers { ConnectionPointer = new ConnectionPointer<CampaignMonitorConnection>(_connection), ListApiKey = (string)list["ListID"], OutputFile = NewFile(folder, "subscribers.xml") };
            var workflow = WorkflowHost.Save("campaign-monitor-export-subscribers", export);

            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var subscribers = Records(export.OutputFile);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test", "dan@shop.test", "eve@shop.test", "fay@shop.test", "cat@shop.test" }, subscribers.Select(s => (string)s.Element("EmailAddress")));
            Assert.Equal(new[] { "Active", "Active", "Bounced", "Deleted", "Unconfirmed", "Unsubscribed" }, subscribers.Select(s => (string)s.Element("State")));
            Assert.Equal("London", (string)subscribers[0].Element("CustomFields").Element("SubscriberCustomField").Element("Value"));
            Assert.Equal(6, run.Workflow.Tasks[0].OutCount);

            // The next run of the workflow takes only what changed or is new since.
            account.Subscriber((string)list["ListID"], "bob@shop.test")["Name"] = "Bob Stone";
            account.AddSubscriber(list, "gus@shop.test", "Gus", "Active");
            run = WorkflowHost.Run(workflow);
            Assert.Equal(new[] { "Bob Stone", "Gus" }, Records(export.OutputFile).Select(s => (string)s.Element("Name")));

            export.ListApiKey = "0000deadbeef";
            run = WorkflowHost.SaveAndRun("campaign-monitor-export-subscribers-unknown-list", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid ListID"));
        }

        [Fact]
        public void ImportSubscribersAddsUpdatesUnsubscribesDeletesRenamesByExternalIdAndFailsInvalidOnes()
        {
            var account = Start();
            var list = account.AddList(account.AddClient("Acme"), "Newsletter");
            var listId = (string)list["ListID"];
            account.AddField(list, "City", "Text");
            account.AddField(list, "Birthday", "Date");
            account.AddSubscriber(list, "ann@shop.test", "Ann", "Active", "City", "London");
            account.AddSubscriber(list, "bob@shop.test", "Bob", "Active");
            account.AddSubscriber(list, "cat@shop.test", "Cat", "Active");
            var folder = WorkflowHost.NewFolder("UploadSubscribersV2");
            var import = new UploadSubscribersV2
            {
                ConnectionPointer = new ConnectionPointer<CampaignMonitorConnection>(_connection),
                ListApiKey = listId,
                InputFile = NewFile(folder, "subscribers.xml", Subscribers(
                    "<EmailAddress>ann@shop.test</EmailAddress><Name>Ann Lee</Name><State>Active</State><CustomFields><SubscriberCustomField><Key>[City]</Key><Value>Paris</Value></SubscriberCustomField></CustomFields>",
                    "<EmailAddress>dan@shop.test</EmailAddress><Name>Dan</Name><State>Active</State><ExternalId>C-7</ExternalId><CustomFields><SubscriberCustomField><Key>[Birthday]</Key><Value>1850-12-31</Value></SubscriberCustomField></CustomFields>",
                    "<EmailAddress>bob@shop.test</EmailAddress><Name>Bob</Name><State>Unsubscribed</State>",
                    "<EmailAddress>cat@shop.test</EmailAddress><State>Deleted</State>",
                    "<EmailAddress>not-an-email</EmailAddress><Name>Nobody</Name><State>Active</State>")),
                SuccessFile = NewFile(folder, "success.xml"),
                FailFile = NewFile(folder, "fail.xml")
            };
            var workflow = WorkflowHost.Save("campaign-monitor-import-subscribers", import);

            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var ann = account.Subscriber(listId, "ann@shop.test");
            Assert.Equal("Ann Lee", (string)ann["Name"]);
            Assert.Equal(new[] { "Paris" }, CampaignMonitorStandIn.Values(ann, "City"));
            Assert.Equal(new[] { "1900-01-01" }, CampaignMonitorStandIn.Values(account.Subscriber(listId, "dan@shop.test"), "Birthday"));
            Assert.Equal(new[] { "Active", "Active", "Unsubscribed", "Deleted" }, new[] { "ann", "dan", "bob", "cat" }.Select(n => (string)account.Subscriber(listId, n + "@shop.test")["State"]));
            Assert.Equal(4, account.Store["subscribers"].Count);
            Assert.Equal(new[] { "ann@shop.test", "dan@shop.test", "bob@shop.test", "cat@shop.test" }, Records(import.SuccessFile).Select(s => (string)s.Element("EmailAddress")));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("not-an-email", (string)failed.Element("EmailAddress"));
            Assert.Equal("Invalid Email Address", (string)failed.Element("Messages").Element("Message").Element("Description"));
            Assert.Equal(4, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);

            // The workflow's next run finds the subscriber imported with external id C-7 under its
            // address then, and moves it to the new one; an unchanged subscriber is left as it is.
            File.WriteAllText((string)import.InputFile.Value, Subscribers(
                "<EmailAddress>dan.new@shop.test</EmailAddress><Name>Dan</Name><State>Active</State><ExternalId>C-7</ExternalId>",
                "<EmailAddress>ann@shop.test</EmailAddress><Name>Ann Lee</Name>"));
            run = WorkflowHost.Run(workflow);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Null(account.Subscriber(listId, "dan@shop.test"));
            Assert.Equal("Active", (string)account.Subscriber(listId, "dan.new@shop.test")["State"]);
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Empty(Records(import.FailFile));
            Assert.Single(account.Requests, r => r.Method == "PUT" && r.Query["email"] == "ann@shop.test");
        }

        [Fact]
        public void ImportSubscribersWritesARecordWithoutAnEmailAddressToTheFailFile()
        {
            var account = Start();
            var listId = (string)account.AddList(account.AddClient("Acme"), "Newsletter")["ListID"];
            var folder = WorkflowHost.NewFolder("UploadSubscribersV2NoEmail");
            var import = new UploadSubscribersV2
            {
                ConnectionPointer = new ConnectionPointer<CampaignMonitorConnection>(_connection),
                ListApiKey = listId,
                InputFile = NewFile(folder, "subscribers.xml", Subscribers("<Name>Nobody</Name><State>Active</State>")),
                SuccessFile = NewFile(folder, "success.xml"),
                FailFile = NewFile(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("campaign-monitor-import-no-email", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Nobody", (string)Records(import.FailFile).Single().Element("Name"));
        }
    }
}
