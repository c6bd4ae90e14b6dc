using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SaaS.SugarCRM.Objects;
using Quaberia.Tests.Shared;
using SugarCrmApi;
using Xunit;

namespace Quaberia.SaaS.SugarCRM.Tests
{
    /// <summary>
    /// The SugarCRM stand-in on 127.0.0.1, reached through the connection's URL, with the user the
    /// connections log in as, and the working directory with its database and truth store as the
    /// program's startup makes them.
    /// </summary>
    public class SugarCRMTaskTests
    {
        static SugarCrmStandIn _instance;

        static SugarCrmStandIn Start()
        {
            if (_instance == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _instance = new SugarCrmStandIn("admin", "sugar-pass");
            }
            _instance.Reset();
            return _instance;
        }

        static SugarCRMConnection Save(string password)
        {
            var connection = new SugarCRMConnection { URL = _instance.InstanceUrl, Username = "admin", Password = password, Title = "Sugar CRM " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return connection;
        }

        static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null) File.WriteAllText(path, content);
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void QueryWritesTheMatchingAccountsInOrderWithTheirContactsAndAWrongPasswordIsRefused()
        {
            var sugar = Start();
            var acme = sugar.Add("Accounts", new { name = "Acme Ltd", industry = "Retail" });
            var bolt = sugar.Add("Accounts", new { name = "Bolt Co", industry = "Retail" });
            sugar.Add("Accounts", new { name = "Cogs plc", industry = "Manufacturing" });
            sugar.Add("Accounts", new { name = "Dusty Traders", industry = "Retail", deleted = "1" });
            foreach (var contact in new[] { new { account = acme, first = "Ann", last = "Archer" }, new { account = acme, first = "Bob", last = "Baker" }, new { account = bolt, first = "Cat", last = "Carter" } })
            {
                var added = sugar.Add("Contacts", new { first_name = contact.first, last_name = contact.last });
                sugar.Store.Add("accounts_contacts", new Newtonsoft.Json.Linq.JObject { ["account_id"] = contact.account["id"], ["contact_id"] = added["id"] });
            }
            var query = new SugarCRMQuery
            {
                ConnectionPointer = new ConnectionPointer<SugarCRMConnection>(Save("sugar-pass")),
                OutputFile = NewFile("SugarCRMQuery", "accounts.xml"),
                Query = new RootQuery
                {
                    FieldList = new FieldList { ModuleName = "Accounts", Fields = new List<string> { "name", "industry" } },
                    Criteria = "accounts.industry = 'Retail'",
                    Order = "accounts.name desc",
                    XmlRootName = "Accounts",
                    XmlRowName = "Account",
                    SubQueries =
                    {
                        new SubQuery { FieldList = new FieldList { ModuleName = "Contacts", LinkFieldName = "contacts", Fields = new List<string> { "first_name", "last_name" } }, Criteria = "contacts.last_name <> 'Baker'", XmlRootName = "Contacts", XmlRowName = "Contact" }
                    }
                }
            };

            var run = WorkflowHost.SaveAndRun("sugarcrm-query-accounts", null, query);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var accounts = Records(query.OutputFile);
            Assert.Equal(new[] { "Bolt Co", "Acme Ltd" }, accounts.Select(a => (string)a.Attribute("name")));
            Assert.Equal(new[] { (string)bolt["id"], (string)acme["id"] }, accounts.Select(a => (string)a.Attribute("id")));
            Assert.Equal(new[] { "Carter" }, accounts[0].Element("Contacts").Elements("Contact").Select(c => (string)c.Attribute("last_name")));
            Assert.Equal(new[] { "Ann" }, accounts[1].Element("Contacts").Elements("Contact").Select(c => (string)c.Attribute("first_name")));
            Assert.Single(sugar.Store["logins"]);

            query.ConnectionPointer = new ConnectionPointer<SugarCRMConnection>(Save("wrong-pass"));
            run = WorkflowHost.SaveAndRun("sugarcrm-query-accounts-refused", null, query);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The login request did not return a valid login result"));
            Assert.Single(sugar.Store["logins"]);
        }

        [Fact]
        public void ImportUpdatesMatchedContactsInsertsAndLinksTheRestAfterTheSessionExpiredAndFailsUnknownIdsAndMissingNames()
        {
            var sugar = Start();
            var acme = sugar.Add("Accounts", new { name = "Acme Ltd", industry = "Retail" });
            var ann = sugar.Add("Contacts", new { first_name = "Ann", last_name = "Archer", email1 = "ann@shop.test" });
            var connection = Save("sugar-pass");
            var import = new SugarCRMUpsert
            {
                ConnectionPointer = new ConnectionPointer<SugarCRMConnection>(connection),
                ModuleName = "Contacts",
                KeyField = "Contacts.email1",
                Input = NewFile("SugarCRMUpsert", "contacts.xml", "<Rows>" +
                    "<Row first_name=\"Annie\" last_name=\"Archer\" email1=\"ann@shop.test\" />" +
                    "<Row first_name=\"Bob\" last_name=\"O'Brien\" email1=\"bob@shop.test\"><accounts><name>Acme Ltd</name></accounts></Row>" +
                    "<Row id=\"no-such-id\" last_name=\"Ghost\" />" +
                    "<Row first_name=\"Cat\" email1=\"cat@shop.test\" /></Rows>"),
                SuccessFile = NewFile("SugarCRMUpsert", "success.xml"),
                FailFile = NewFile("SugarCRMUpsert", "fail.xml")
            };
            // An earlier task of the run left the connection open, and its session has since expired.
            Assert.True(connection.Connect(PersistentConnectionService.Instance, new MemoryLog()));
            sugar.ExpireSessions();

            var run = WorkflowHost.SaveAndRun("sugarcrm-import-contacts", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, sugar.Store["logins"].Count);
            var contacts = sugar.Store["Contacts"];
            Assert.Equal(new[] { "Annie", "Bob" }, contacts.Select(c => (string)c["first_name"]));
            Assert.Equal((string)ann["id"], (string)contacts[0]["id"]);
            Assert.Equal("O'Brien", (string)contacts[1]["last_name"]);
            Assert.Equal(new[] { "Bob" }, sugar.Related("Accounts", (string)acme["id"], "contacts").Select(c => (string)c["first_name"]));
            var imported = Records(import.SuccessFile);
            Assert.Equal(contacts.Select(c => (string)c["id"]), imported.Select(r => (string)r.Attribute("id")));
            Assert.Equal("Acme Ltd", (string)imported[1].Element("accounts").Element("name"));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "Ghost", null }, failed.Select(r => (string)r.Attribute("last_name")));
            Assert.StartsWith("The record 'no-such-id' was not updated because an id was provided that does not exist in Sugar.", (string)failed[0].Attribute("error"));
            Assert.Equal("The Contacts record has no value for the required field 'last_name'.", (string)failed[1].Attribute("error"));
        }

        [Fact]
        public void UpsertTakesAnEmptyIdAsNoIdSoRowsAreUpdatedByKeyOrInserted()
        {
            var sugar = Start();
            var ann = sugar.Add("Contacts", new { first_name = "Ann", last_name = "Archer", email1 = "ann@shop.test" });
            var import = new SugarCRMUpsert
            {
                ConnectionPointer = new ConnectionPointer<SugarCRMConnection>(Save("sugar-pass")),
                ModuleName = "Contacts",
                KeyField = "Contacts.email1",
                Input = NewFile("SugarCRMUpsert", "contacts.xml", "<Rows>" +
                    "<Row id=\"\" first_name=\"Annie\" last_name=\"Archer\" email1=\"ann@shop.test\" />" +
                    "<Row id=\"\" first_name=\"Bob\" last_name=\"Baker\" email1=\"bob@shop.test\" /></Rows>"),
                SuccessFile = NewFile("SugarCRMUpsert", "success.xml"),
                FailFile = NewFile("SugarCRMUpsert", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("sugarcrm-upsert-empty-ids", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var contacts = sugar.Store["Contacts"];
            Assert.Equal(new[] { "Annie", "Bob" }, contacts.Select(c => (string)c["first_name"]));
            Assert.Equal((string)ann["id"], (string)contacts[0]["id"]);
            Assert.Equal(contacts.Select(c => (string)c["id"]), Records(import.SuccessFile).Select(r => (string)r.Attribute("id")));
            Assert.Empty(Records(import.FailFile));
        }

    }
}
