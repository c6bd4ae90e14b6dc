using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.CRM.webCRM.Tasks;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Tests.Shared;
using WebCrmApi;
using Xunit;
using static Quaberia.CRM.webCRM.Tests.WebCrmAccount;

namespace Quaberia.CRM.webCRM.Tests
{
    public class WebCrmTaskTests
    {
        [Fact]
        public void ImportOrganisationsUpdatesThoseFoundByNameCreatesTheRestAndRejectsOneWithoutAName()
        {
            var account = Start();
            var acme = account.Add("Organisation", new { OrganisationName = "Acme Ltd", OrganisationCity = "York" });
            var import = new ImportOrganisations
            {
                ConnectionPointer = Pointer(Valid),
                InputFile = NewFile("ImportOrganisations", "organisations.xml", "<Organisations>" +
                    "<Organisation LookupField=\"OrganisationName\"><Name>Acme Ltd</Name><City>Leeds</City></Organisation>" +
                    "<Organisation><ExternalId>B-1</ExternalId><Name>Beta GmbH</Name><Country>Germany</Country></Organisation>" +
                    "<Organisation><City>Nowhere</City></Organisation></Organisations>"),
                SuccessFile = NewFile("ImportOrganisations", "success.xml"),
                FailFile = NewFile("ImportOrganisations", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("webcrm-import-organisations", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Beta GmbH" }, account.Store["Organisation"].Select(o => (string)o["OrganisationName"]));
            Assert.Equal("Leeds", (string)acme["OrganisationCity"]);
            var beta = account.Store["Organisation"][1];
            Assert.Equal("Germany", (string)beta["OrganisationCountry"]);
            Assert.Equal(new[] { (string)acme["OrganisationId"], (string)beta["OrganisationId"] }, Records(import.SuccessFile).Select(o => o.Value("Id")));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("Nowhere", failed.Value("City"));
            Assert.Equal("OrganisationName is required.", (string)failed.Element("Errors").Element("Error"));
        }

        [Fact]
        public void ImportOrganisationsFailsOnAnInputFileThatIsNotXml()
        {
            Start();
            var import = new ImportOrganisations
            {
                ConnectionPointer = Pointer(Valid),
                InputFile = NewFile("ImportOrganisations", "broken.xml", "Name,City\nAcme Ltd,Leeds\n"),
                SuccessFile = NewFile("ImportOrganisations", "broken-success.xml"),
                FailFile = NewFile("ImportOrganisations", "broken-fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("webcrm-import-broken", null, import);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ImportPersonsCreatesThemInTheOrganisationLookedUpUpdatesByIdAndRejectsIncompleteOnes()
        {
            var account = Start();
            var acme = account.Add("Organisation", new { OrganisationName = "Acme Ltd" });
            var ann = account.Add("Person", new { PersonOrganisationId = acme["OrganisationId"], PersonFirstName = "Ann", PersonLastName = "Smith" });
            var import = new ImportPersons
            {
                ConnectionPointer = Pointer(Valid),
                InputFile = NewFile("ImportPersons", "persons.xml", "<Persons>" +
                    "<Person><FirstName>Bob</FirstName><LastName>Jones</LastName><Organisation LookupField=\"OrganisationName\"><Name>Acme Ltd</Name></Organisation></Person>" +
                    $"<Person><Id>{ann["PersonId"]}</Id><Email>ann@acme.test</Email></Person>" +
                    "<Person><FirstName>Cat</FirstName></Person>" +
                    "<Person><LastName>Dee</LastName><OrganisationId>99999</OrganisationId></Person></Persons>"),
                SuccessFile = NewFile("ImportPersons", "success.xml"),
                FailFile = NewFile("ImportPersons", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("webcrm-import-persons", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Smith", "Jones" }, account.Store["Person"].Select(p => (string)p["PersonLastName"]));
            var bob = account.Store["Person"][1];
            Assert.Equal((string)acme["OrganisationId"], (string)bob["PersonOrganisationId"]);
            Assert.Equal("ann@acme.test", (string)ann["PersonEmail"]);
            Assert.Equal("Ann", (string)ann["PersonFirstName"]);
            Assert.Equal(new[] { (string)bob["PersonId"], (string)ann["PersonId"] }, Records(import.SuccessFile).Select(p => p.Value("Id")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "New Persons require an OrganisationId, or an Organisation with either an Id or lookup values", "New Persons require a LastName" },
                failed[0].Element("Errors").Elements("Error").Select(e => (string)e));
            Assert.Equal("PersonOrganisationId 99999 does not refer to an existing organisation.", (string)failed[1].Element("Errors").Element("Error"));
        }

        [Fact]
        public void ExportOrganisationsTakesThoseModifiedSinceTheLastRunWithTheirMainPersonAndFieldLabelsAndAWrongTokenIsRefused()
        {
            var account = Start();
            account.AddField("OrganisationExtraCustom1", "Account manager", "Text");
            account.AddField("PersonCheckMark7", "Main contact", "CheckBox");
            WebCrmStandIn.Modified(account.Add("Organisation", new { OrganisationName = "Old Co" }), "Organisation", "2024-01-01T09:00:00Z");
            var acme = WebCrmStandIn.Modified(account.Add("Organisation", new { OrganisationName = "Acme Ltd", OrganisationExtraCustom1 = "Sam" }), "Organisation", "2024-03-01T10:00:00Z");
            WebCrmStandIn.Modified(account.Add("Organisation", new { OrganisationName = "Beta GmbH" }), "Organisation", "2024-03-02T11:30:00Z");
            account.Add("Person", new { PersonOrganisationId = acme["OrganisationId"], PersonLastName = "Smith", PersonCheckMark7 = false });
            account.Add("Person", new { PersonOrganisationId = acme["OrganisationId"], PersonLastName = "Jones", PersonCheckMark7 = true });
            var export = new ExportOrganisations { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportOrganisations", "organisations.xml"), IncludeFieldMetadata = true };
            export.ExportSettings.ExportDate = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var run = WorkflowHost.SaveAndRun("webcrm-export-organisations", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var organisations = Records(export.OutputFile);
            Assert.Equal(new[] { "Acme Ltd", "Beta GmbH" }, organisations.Select(o => o.Value("Name")));
            Assert.Equal("Sam", organisations[0].Value("ExtraCustom1"));
            Assert.Equal("Account manager", (string)organisations[0].Element("ExtraCustom1").Attribute("Name"));
            Assert.Equal("Jones", organisations[0].Element("MainPerson").Value("LastName"));
            Assert.Equal("Main contact", (string)organisations[0].Element("MainPerson").Element("CheckMark7").Attribute("Name"));
            Assert.Null(organisations[1].Element("MainPerson"));
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportOrganisations)run.Workflow.Tasks[0]).ExportSettings.ExportDate.ToUniversalTime());

            var refused = new ExportOrganisations { ConnectionPointer = Pointer(WrongToken), OutputFile = NewFile("ExportOrganisations", "refused.xml") };
            var requests = account.Requests.Count;
            run = WorkflowHost.SaveAndRun("webcrm-export-organisations-refused", null, refused);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The application token is not valid."));
            Assert.Equal(new[] { "/Auth/ApiLogin" }, account.Requests.Skip(requests).Select(r => r.Path));
        }

        [Fact]
        public void ExportPersonsPageByPageWithAFilterAndTheFieldMetadataAndAnExpiredTokenIsRefused()
        {
            var account = Start();
            account.AddField("PersonCheckMark7", "Main contact", "CheckBox");
            account.AddField("OrganisationExtraCustom1", "Account manager", "Dropdown", "Sam", "Kim");
            var acme = account.Add("Organisation", new { OrganisationName = "Acme Ltd" });
            foreach (var name in new[] { "Smith", "Jones", "Sanders", "Stone" })
            {
                account.Add("Person", new { PersonOrganisationId = acme["OrganisationId"], PersonLastName = name });
            }
            var export = new ExportPersons { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportPersons", "persons.xml"), PageSize = 2 };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.ExportSettings.Where.Add(new Where { FieldName = "LastName", Comparison = ComparisonEnum.Like, Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, "S%") });
            var metadata = new ExportFieldMetadata { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportFieldMetadata", "fields.xml") };

            var run = WorkflowHost.SaveAndRun("webcrm-export-persons", null, export, metadata);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Smith", "Sanders", "Stone" }, Records(export.OutputFile).Select(p => p.Value("LastName")));
            Assert.Equal((string)acme["OrganisationId"], Records(export.OutputFile)[0].Value("OrganisationId"));
            Assert.Contains(account.Requests, r => r.Path == "/Queries" && r.Query["Page"] == "2" && r.Query["Size"] == "2" && r.Query["script"] == "SELECT * FROM Person WHERE PersonLastName LIKE 'S%'");
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var fields = Records(metadata.OutputFile);
            Assert.Equal(new[] { "PersonCheckMark7", "OrganisationExtraCustom1" }, fields.Select(f => f.Value("FriendlyFieldName")));
            Assert.Equal(new[] { "Sam", "Kim" }, fields[1].Element("DropdownListData").Elements().Select(d => d.Value("Value")));
            Assert.Single(account.Requests, r => r.Path == "/Auth/ApiLogin");

            account.TokenLifetime = TimeSpan.Zero;
            var expired = new ExportPersons { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportPersons", "expired.xml") };
            expired.ExportSettings.ExportType = ExportTypeEnum.All;
            var expiredMetadata = new ExportFieldMetadata { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportFieldMetadata", "expired.xml") };
            run = WorkflowHost.SaveAndRun("webcrm-export-persons-expired", null, expired, expiredMetadata);
            Assert.False(run.Workflow.Tasks[0].Success);
            Assert.Empty(Records(expired.OutputFile));
            Assert.False(run.Workflow.Tasks[1].Success);
            Assert.False(System.IO.File.Exists((string)expiredMetadata.OutputFile.Value));
            Assert.Equal(2, run.Log.Errors.Count(e => e.Contains("The access token has expired.")));
        }

        [Fact]
        public void ExportDeliveriesWithTheirOrganisationAndLinesThenUpdateThemByNumberOrIdAndRejectUnknownOnes()
        {
            var account = Start();
            var acme = account.Add("Organisation", new { OrganisationName = "Acme Ltd" });
            var mugs = account.Add("Delivery", new { DeliveryOrganisationId = acme["OrganisationId"], DeliveryNumber = "Q-1", DeliveryDescription = "Mugs", DeliveryStatus = "Open" });
            var tea = account.Add("Delivery", new { DeliveryOrganisationId = 99999, DeliveryNumber = "Q-2", DeliveryDescription = "Tea" });
            foreach (var memo in new[] { "Red mug", "Blue mug", "Gift box" })
            {
                account.Add("QuotationLine", new { QuotationLineOpportunityId = mugs["DeliveryId"], QuotationLineMemo = memo, QuotationLinePrice = 4.5, QuotationLineQuantity = 10 });
            }
            var export = new ExportDeliveries { ConnectionPointer = Pointer(Valid), OutputFile = NewFile("ExportDeliveries", "deliveries.xml"), PageSize = 2, ExportQuotationLines = true };
            export.ExportSettings.ExportType = ExportTypeEnum.All;

            var run = WorkflowHost.SaveAndRun("webcrm-export-deliveries", null, export);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var deliveries = Records(export.OutputFile);
            Assert.Equal(new[] { "Mugs", "Tea" }, deliveries.Select(d => d.Value("Description")));
            Assert.Equal("Acme Ltd", deliveries[0].Element("Organisation").Value("Name"));
            Assert.Equal(new[] { "Red mug", "Blue mug", "Gift box" }, deliveries[0].Element("Lines").Elements().Select(l => l.Value("Memo")));
            Assert.Equal("4.5", deliveries[0].Element("Lines").Elements().First().Value("Price"));
            // Tea's organisation is not in webCRM: it is exported without one.
            Assert.Null(deliveries[1].Element("Organisation"));
            Assert.Empty(deliveries[1].Element("Lines").Elements());
            Assert.Single(account.Requests, r => r.Path == "/Organisations/99999");

            var update = new UpdateDeliveries
            {
                ConnectionPointer = Pointer(Valid),
                InputFile = NewFile("UpdateDeliveries", "deliveries.xml", "<Deliveries>" +
                    "<Delivery LookupField=\"DeliveryNumber\"><Number>Q-1</Number><Status>Won</Status></Delivery>" +
                    $"<Delivery><Id>{tea["DeliveryId"]}</Id><OrganisationId>{acme["OrganisationId"]}</OrganisationId></Delivery>" +
                    "<Delivery><Id>99999</Id><Status>Lost</Status></Delivery>" +
                    "<Delivery><Number>Q-9</Number><Status>Lost</Status></Delivery></Deliveries>"),
                SuccessFile = NewFile("UpdateDeliveries", "success.xml"),
                FailFile = NewFile("UpdateDeliveries", "fail.xml")
            };
            run = WorkflowHost.SaveAndRun("webcrm-update-deliveries", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Won", (string)mugs["DeliveryStatus"]);
            Assert.Equal("Mugs", (string)mugs["DeliveryDescription"]);
            Assert.Equal((string)acme["OrganisationId"], (string)tea["DeliveryOrganisationId"]);
            Assert.Equal(new[] { (string)mugs["DeliveryId"], (string)tea["DeliveryId"] }, Records(update.SuccessFile).Select(d => d.Value("Id")));
            var failed = Records(update.FailFile);
            Assert.Equal("Delivery with id 99999 was not found.", (string)failed[0].Element("Errors").Element("Error"));
            Assert.Equal("Q-9", failed[1].Value("Number"));
            Assert.Equal(2, account.Store["Delivery"].Count);
        }
    }
}
