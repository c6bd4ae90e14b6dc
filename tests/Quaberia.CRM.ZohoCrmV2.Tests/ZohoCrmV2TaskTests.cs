using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.CRM.ZohoCrmV2.Objects;
using Quaberia.CRM.ZohoCrmV2.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.CRM.ZohoCrmV2.Tests.ZohoOrganisation;

namespace Quaberia.CRM.ZohoCrmV2.Tests
{
	public class ZohoCrmV2TaskTests
	{
		[Fact]
		public void ImportRecordsUpsertsValidRecordsAfterRenewingAnExpiredTokenAndFailsTheRestWithTheirReasons()
		{
			var org = Start();
			var acme = org.Add("Accounts", new { Account_Name = "Acme Ltd" });
			var ann = org.Add("Contacts", new { Last_Name = "Smith", First_Name = "Ann", Email = "ann@shop.test" });
			var expired = org.IssueToken(0);
			var import = new ImportRecords
			{
				ConnectionPointer = new ConnectionPointer<ZohoCrmV2Connection>(SignedIn("1000.refresh-org-1", expired)),
				InputFile = NewFile("ImportRecords", "contacts.xml", "<Records Module=\"Contacts\">" +
					$"<Record><ExternalId>C-1</ExternalId><Field Name=\"Last_Name\">Jones</Field><Field Name=\"Email\">bob@shop.test</Field><Object Name=\"Account_Name\"><Field Name=\"id\">{acme["id"]}</Field></Object><Field Name=\"Email_Opt_Out\">true</Field></Record>" +
					"<Record><Field Name=\"Email\">ann@shop.test</Field><Field Name=\"First_Name\">Annie</Field></Record>" +
					"<Record><Field Name=\"Last_Name\">Cat</Field><Field Name=\"Date_of_Birth\">01/02/1990</Field></Record>" +
					"<Record><Field Name=\"Last_Name\">Dan</Field><Field Name=\"Email\">dan-at-shop</Field></Record>" +
					"<Record><Field Name=\"First_Name\">Eve</Field></Record></Records>"),
				SuccessFile = NewFile("ImportRecords", "success.xml"),
				FailFile = NewFile("ImportRecords", "fail.xml")
			};

			var workflow = WorkflowHost.Save("zoho-import-contacts", import);
			var run = WorkflowHost.Run(workflow);

			Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
			// The expired token was refused, renewed with the refresh token, and the call sent again.
			Assert.Contains(org.Requests, r => r.Path == "/oauth/v2/token");
			var contacts = org.Store["Contacts"];
			Assert.Equal(new[] { "Smith", "Jones" }, contacts.Select(c => (string)c["Last_Name"]));
			Assert.Equal("Annie", (string)ann["First_Name"]);
			var bob = contacts[1];
			Assert.Equal("Acme Ltd", (string)bob["Account_Name"]["name"]);
			Assert.Equal(JTokenType.Boolean, bob["Email_Opt_Out"].Type);
			Assert.Equal(new[] { "workflow", "approval", "blueprint" }, org.Requests.Last(r => r.Path.EndsWith("/upsert")).Json()["trigger"].Values<string>());
			var imported = Records(import.SuccessFile);
			Assert.Equal(new[] { (string)bob["id"], (string)ann["id"] }, imported.Select(r => (string)r.Field("id")));
			var failed = Records(import.FailFile);
			Assert.Equal(new[] {
				"The value for the 'Date_of_Birth' field is not a valid date",
				"invalid data, Field: Email, Expected data type: email",
				"required field not found, Field: Last_Name" }, failed.Select(r => (string)r.Element("Errors").Element("Error")));

			// A later run's import of the same ExternalId updates the record it became.
			File.WriteAllText((string)import.InputFile.Value, "<Records Module=\"Contacts\"><Record><ExternalId>C-1</ExternalId><Field Name=\"Phone\">0123 456</Field></Record></Records>");
			WorkflowHost.Run(workflow);
			Assert.Equal(2, contacts.Count);
			Assert.Equal("0123 456", (string)bob["Phone"]);
		}

		[Fact]
		public void ExportRecordsTakesThoseModifiedSinceTheLastRunOrAllOrAFilterPageByPageWithRelatedRecordsAndRefusesAWrongSignIn()
		{
			var org = Start();
			var acme = org.Add("Accounts", new { Account_Name = "Acme Ltd", Employees = 12 });
			org.Add("Contacts", new { Last_Name = "Old", Email = "old@shop.test", Modified_Time = "2024-01-01T09:00:00+00:00" });
			org.Add("Contacts", new { Last_Name = "Smith", Email = "ann@shop.test", Account_Name = new { id = acme["id"] }, Modified_Time = "2024-03-01T10:00:00+00:00" });
			org.Add("Contacts", new { Last_Name = "Jones", Email = "bob@shop.test", Modified_Time = "2024-03-02T11:30:00+00:00" });
			var export = new ExportRecords
			{
				ConnectionPointer = new ConnectionPointer<ZohoCrmV2Connection>(SignedIn("1000.refresh-org-1")),
				ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Contacts"),
				OutputFile = NewFile("ExportRecords", "contacts.xml"),
				ExportFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime()
			};
			export.RelatedRecords.Add(new RelatedRecordDefinition { Path = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Account_Name/id"), ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Accounts") });

			var run = WorkflowHost.SaveAndRun("zoho-export-contacts", null, export);

			Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
			var contacts = Records(export.OutputFile);
			Assert.Equal(new[] { "Smith", "Jones" }, contacts.Select(c => (string)c.Field("Last_Name")));
			Assert.Equal("12", (string)contacts[0].Field("Account_Name").Field("Related_Accounts").Field("Employees"));
			Assert.Contains(run.Log.Warnings, w => w.Contains("'Account_Name/id' does not exist"));
			// The next run takes what changed after the newest change exported.
			Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportRecords)run.Workflow.Tasks[0]).ExportFrom.ToUniversalTime());

			export.ExportAll = true;
			export.PageSize = 2;
			WorkflowHost.SaveAndRun("zoho-export-contacts-all", null, export);
			Assert.Equal(new[] { "Old", "Smith", "Jones" }, Records(export.OutputFile).Select(c => (string)c.Field("Last_Name")));
			Assert.Contains(org.Requests, r => r.Path == "/crm/v2/Contacts" && r.Query["page"] == "2");

			export.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "((Last_Name:starts_with:sm) or (Email:equals:bob@shop.test))");
			WorkflowHost.SaveAndRun("zoho-export-contacts-search", null, export);
			Assert.Equal(new[] { "Smith", "Jones" }, Records(export.OutputFile).Select(c => (string)c.Field("Last_Name")));

			export.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "(Last_Name:is:Smith)");
			run = WorkflowHost.SaveAndRun("zoho-export-contacts-bad-search", null, export);
			Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
			Assert.Contains(run.Log.Errors, e => e.Contains("INVALID_QUERY"));

			export.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			export.ConnectionPointer = new ConnectionPointer<ZohoCrmV2Connection>(SignedIn("1000.refresh-org-0"));
			var calls = org.Requests.Count(r => r.Path.StartsWith("/crm/"));
			run = WorkflowHost.SaveAndRun("zoho-export-contacts-refused", null, export);
			Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
			Assert.Contains(run.Log.Errors, e => e.Contains("invalid_code"));
			Assert.Equal(calls, org.Requests.Count(r => r.Path.StartsWith("/crm/")));
		}
	}
}
