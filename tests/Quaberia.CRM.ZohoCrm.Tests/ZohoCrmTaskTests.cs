using System;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.CRM.ZohoCRM.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.CRM.ZohoCrm.Tests.ZohoCrmOrg;

namespace Quaberia.CRM.ZohoCrm.Tests
{
    public class ZohoCrmTaskTests
    {
        [Fact]
        public void ImportAccountsAndTheirContactsInsertsNewUpdatesKnownAndRejectsDuplicatesMissingFieldsAndUnknownLookups()
        {
            var org = Start();
            var mill = org.Add("Accounts", new { Account_Name = "Old Mill", Phone = "0100" }, new DateTime(2024, 1, 1));
            var millId = (string)mill["ACCOUNTID"];
            var accounts = new UpsertRecords
            {
                ConnectionPointer = new ConnectionPointer<ZohoConnection>(SignedIn),
                Type = RecordType.Accounts,
                InputFile = NewFile("UpsertAccounts", "accounts.xml", "<Accounts>" +
                    "<row no=\"1\"><FL val=\"Account Name\">Acme</FL><FL val=\"External Id\">A1</FL></row>" +
                    $"<row no=\"2\"><FL val=\"ACCOUNTID\">{millId}</FL><FL val=\"Phone\">0199</FL><Error>An earlier failure</Error></row>" +
                    "<row no=\"3\"><FL val=\"Account Name\">ACME</FL><FL val=\"External Id\">A3</FL></row>" +
                    "<row no=\"4\"><FL val=\"Phone\">0123</FL></row></Accounts>"),
                SuccessFile = NewFile("UpsertAccounts", "success.xml"),
                FailFile = NewFile("UpsertAccounts", "fail.xml")
            };
            var contacts = new UpsertRecords
            {
                ConnectionPointer = new ConnectionPointer<ZohoConnection>(SignedIn),
                Type = RecordType.Contacts,
                InputFile = NewFile("UpsertContacts", "contacts.xml", "<Contacts>" +
                    "<row no=\"1\"><FL val=\"Last Name\">Smith</FL><FL val=\"Email\">smith@acme.test</FL><FL val=\"Account External Id\">A1</FL></row>" +
                    "<row no=\"2\"><FL val=\"Last Name\">Jones</FL><FL val=\"Account External Id\">A9</FL></row></Contacts>"),
                SuccessFile = NewFile("UpsertContacts", "success.xml"),
                FailFile = NewFile("UpsertContacts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("zoho-import-accounts-contacts", null, accounts, contacts);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Old Mill", "Acme" }, org.Store["Accounts"].Select(a => (string)a["Account Name"]));
            Assert.Equal("0199", (string)mill["Phone"]);
            var acmeId = (string)org.Store["Accounts"][1]["ACCOUNTID"];
            var imported = Rows(accounts.SuccessFile);
            Assert.Equal(new[] { acmeId, millId }, imported.Select(r => r.Field("ACCOUNTID")));
            Assert.Null(imported[1].Element("Error"));
            var failed = Rows(accounts.FailFile);
            Assert.Equal(new[] { "4805 - A record with the Account Name 'ACME' already exists.", "4401 - The mandatory field 'Account Name' has no value." }, failed.Select(r => (string)r.Element("Error")));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);

            // The contact's account is found by the external id the accounts were imported with.
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var smith = org.Store["Contacts"].Single();
            Assert.Equal(acmeId, (string)smith["ACCOUNTID"]);
            Assert.Equal((string)smith["CONTACTID"], Rows(contacts.SuccessFile).Single().Field("CONTACTID"));
            Assert.Equal("No Account was found with the external ID 'A9'.", (string)Rows(contacts.FailFile).Single().Element("Error"));
            Assert.DoesNotContain(org.Requests, r => r.Text.Contains("Jones"));
        }

        [Fact]
        public void ImportOfAFileWithNoAccountsEndsWithNoData()
        {
            Start();
            var accounts = new UpsertRecords { ConnectionPointer = new ConnectionPointer<ZohoConnection>(SignedIn), Type = RecordType.Accounts,
                InputFile = NewFile("UpsertNone", "accounts.xml", "<Accounts />"), SuccessFile = NewFile("UpsertNone", "success.xml"), FailFile = NewFile("UpsertNone", "fail.xml") };

            var run = WorkflowHost.SaveAndRun("zoho-import-no-accounts", null, accounts);

            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ExportAccountsTakesThoseModifiedSinceTheLastRunWithTheirContactsOrAllPageByPageOrFilteredAndAnExpiredTokenIsRefused()
        {
            var org = Start();
            org.Add("Accounts", new { Account_Name = "Old" }, new DateTime(2024, 1, 1, 9, 0, 0));
            var acme = org.Add("Accounts", new { Account_Name = "Acme" }, new DateTime(2024, 3, 1, 10, 0, 0));
            org.Add("Accounts", new { Account_Name = "Bolt" }, new DateTime(2024, 3, 2, 11, 30, 0));
            org.Add("Contacts", new { Last_Name = "Smith", ACCOUNTID = (string)acme["ACCOUNTID"] }, new DateTime(2024, 3, 1, 10, 5, 0));
            var export = new DownloadRecords
            {
                ConnectionPointer = new ConnectionPointer<ZohoConnection>(SignedIn),
                OutputFile = NewFile("DownloadAccounts", "accounts.xml"),
                DownloadFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime()
            };
            export.RelatedRecordsType.Add("Contacts");

            var run = WorkflowHost.SaveAndRun("zoho-export-accounts", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var rows = Rows(export.OutputFile);
            Assert.Equal(new[] { "Acme", "Bolt" }, rows.Select(r => r.Field("Account Name")));
            Assert.Equal("Smith", rows[0].Element("Contacts").Element("row").Field("Last Name"));
            Assert.Empty(rows[1].Element("Contacts").Elements());
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((DownloadRecords)run.Workflow.Tasks[0]).DownloadFrom.ToUniversalTime());

            var contacts = new DownloadRecords { ConnectionPointer = new ConnectionPointer<ZohoConnection>(SignedIn), type = RecordType.Contacts, DownloadAll = true, OutputFile = NewFile("DownloadContacts", "contacts.xml") };
            contacts.SingleRelatedRecords.Add(new SingleRelatedRecord { ModuleName = RecordType.Accounts, XPath = "FL[@val='ACCOUNTID']" });
            run = WorkflowHost.SaveAndRun("zoho-export-contacts", null, contacts);
            Assert.Equal("Acme", Rows(contacts.OutputFile).Single().Element("Account").Field("Account Name"));

            for (var i = 1; i <= 100; i++)
            {
                org.Add("Accounts", new { Account_Name = "Filler " + i }, new DateTime(2023, 1, 1));
            }
            export.RelatedRecordsType.Clear();
            export.DownloadAll = true;
            run = WorkflowHost.SaveAndRun("zoho-export-accounts-all", null, export);
            rows = Rows(export.OutputFile);
            Assert.Equal(103, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(new[] { "Filler 100", "103" }, new[] { rows[102].Field("Account Name"), (string)rows[102].Attribute("no") });
            Assert.Contains(org.Requests, r => r.Path == "/crm/private/xml/Accounts/getRecords" && r.Query["fromIndex"] == "101" && r.Query["toIndex"] == "200");

            export.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "(Account Name:bolt)OR((Account Name:Old)AND(ACCOUNTID:" + acme["ACCOUNTID"] + "))");
            run = WorkflowHost.SaveAndRun("zoho-export-accounts-filtered", null, export);
            Assert.Equal(new[] { "Bolt" }, Rows(export.OutputFile).Select(r => r.Field("Account Name")));

            org.Expire(SignedIn.AuthToken);
            run = WorkflowHost.SaveAndRun("zoho-export-accounts-expired", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("the authorization token is not valid"));
            Assert.Equal("Zoho CRM returned the following error: INVALID_PASSWORD", Assert.Throws<Exception>(() => ZohoBase.GetAuthToken(Email, "wrong", "Quaberia")).Message);
        }
    }
}
