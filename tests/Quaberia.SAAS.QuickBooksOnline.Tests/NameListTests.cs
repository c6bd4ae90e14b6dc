using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline.Objects;
using Quaberia.SAAS.QuickBooksOnline.Tasks;
using Quaberia.SAAS.QuickBooksOnline.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.QuickBooksOnline.Tests.QuickBooksCompany;

namespace Quaberia.SAAS.QuickBooksOnline.Tests
{
    public class NameListTests
    {
        [Fact]
        public void ImportCustomersUpdatesTheMatchCreatesTheRestAndRejectsBadOnesThenExportTakesTheModified()
        {
            var company = Start();
            var net30 = company.Add("Term", new { Name = "Net 30" });
            var ann = company.Add("Customer", new { DisplayName = "Ann's Cafe", GivenName = "Ann" });
            var import = new UploadCustomers
            {
                ConnectionPointer = Pointer(SignedIn()),
                InputFile = Input("Customer",
                    "<DisplayName>Ann's Cafe</DisplayName><FamilyName>Lee</FamilyName><SalesTermRef name=\"Net 30\" />",
                    "B-1|<DisplayName>Bob Ltd</DisplayName><PrimaryEmailAddr><Address>bob@bob.test</Address></PrimaryEmailAddr><PrimaryPhone><FreeFormNumber>0113 496 0000</FreeFormNumber></PrimaryPhone><BillAddr><Line1>1 Park Row</Line1><City>Leeds</City></BillAddr><ShipAddr><City>York</City></ShipAddr>",
                    "<DisplayName>Cat</DisplayName><PrimaryEmailAddr><Address>cat-at-home</Address></PrimaryEmailAddr>",
                    "<DisplayName>Dan</DisplayName><SalesTermRef name=\"Net 99\" />"),
                SuccessFile = NewFile("ImportCustomers", "success.xml"),
                FailFile = NewFile("ImportCustomers", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("qbo-import-customers", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Ann's Cafe", "Bob Ltd" }, company.Store["Customer"].Select(c => (string)c["DisplayName"]));
            Assert.Equal(new[] { "Ann", "Lee", "1", (string)net30["Id"] }, new[] { (string)ann["GivenName"], (string)company.Store["Customer"][0]["FamilyName"], (string)company.Store["Customer"][0]["SyncToken"], (string)company.Store["Customer"][0]["SalesTermRef"]["value"] });
            var imported = Records(import.SuccessFile);
            Assert.Equal(company.Store["Customer"].Select(c => (string)c["Id"]), imported.Select(c => c.Field("Id")));
            Assert.Equal("B-1", (string)imported[1].Element("ExternalId"));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "Cat", "Dan" }, failed.Select(c => c.Field("DisplayName")));
            Assert.Equal("PrimaryEmailAddr must contain an at sign, \"@\" and dot, \".\".", failed[0].Errors().Single());
            Assert.Contains("'Net 99' was not found in QuickBooks", failed[1].Errors().Single());

            company.Store["Customer"][0].At("2024-03-01T10:00:00Z");
            company.Store["Customer"][1].At("2024-03-02T11:30:00Z");
            company.Add("Customer", new { DisplayName = "Old Co" }).At("2024-01-01T09:00:00Z");
            var export = new DownloadCustomers { ConnectionPointer = Pointer(SignedIn()), OutputFile = NewFile("ExportCustomers", "customers.xml") };
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            run = WorkflowHost.SaveAndRun("qbo-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = Records(export.OutputFile);
            Assert.Equal(new[] { "Ann's Cafe", "Bob Ltd" }, customers.Select(c => c.Field("DisplayName")));
            Assert.Equal(new[] { "0113 496 0000", "1 Park Row", "Leeds", "York" }, new[] { "PrimaryPhone/FreeFormNumber", "BillAddr/Line1", "BillAddr/City", "ShipAddr/City" }.Select(f => customers[1].Field(f)));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((DownloadCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            // In New York, from a customer whose times carry an offset, as the service gives them.
            using (new LocalZone("America/New_York"))
            {
                company.Add("Customer", new { DisplayName = "Eve" }).At("2024-03-02T07:30:00-05:00");
                export.ExportSettings.DateTimeModified = new DateTime(2024, 3, 2, 11, 30, 0, DateTimeKind.Utc).ToLocalTime();
                run = WorkflowHost.SaveAndRun("qbo-export-customers-next", null, export);
                Assert.Equal(new[] { "Eve" }, Records(export.OutputFile).Select(c => c.Field("DisplayName")));
                Assert.Equal(new DateTime(2024, 3, 2, 12, 30, 0), ((DownloadCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            }

            export.ConnectionPointer = Pointer(WrongToken());
            run = WorkflowHost.SaveAndRun("qbo-export-customers-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your auth token for QuickBooks is no longer valid"));
        }
    

        [Fact]
        public void ImportVendorsMatchesOnCompanyNameWithARenewedTokenAndKeepsTheRefusedOnesThenExportFilters()
        {
            var company = Start();
            var net30 = company.Add("Term", new { Name = "Net 30" });
            var payables = company.Add("Account", new { Name = "Accounts Payable" });
            var acme = company.Add("Vendor", new { DisplayName = "Acme Supplies", CompanyName = "Acme Ltd" });
            var connection = SignedIn(expired: true);
            var import = new UploadVendors { MatchFields = new List<MatchFieldsEnum> { MatchFieldsEnum.CompanyName } };

            var run = Import(import, connection,
                "<DisplayName>Acme Supplies UK</DisplayName><CompanyName>Acme Ltd</CompanyName><TermRef name=\"Net 30\" />",
                "<DisplayName>Bolt Co</DisplayName><CompanyName>Bolt Co</CompanyName><APAccountRef name=\"Accounts Payable\" />",
                "<DisplayName>Bolt Co</DisplayName><CompanyName>Bolt Trading</CompanyName>",
                "<DisplayName>Cogs</DisplayName><Title>Professor Doctor Sir</Title>");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Supplies UK", "Bolt Co" }, company.Store["Vendor"].Select(v => (string)v["DisplayName"]));
            Assert.Equal((string)net30["Id"], (string)company.Store["Vendor"][0]["TermRef"]["value"]);
            Assert.Equal((string)payables["Id"], (string)company.Store["Vendor"][1]["APAccountRef"]["value"]);
            Assert.Equal(new[] { (string)acme["Id"], (string)company.Store["Vendor"][1]["Id"] }, Records(import.SuccessFile).Select(v => v.Field("Id")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { null, "Bolt Trading" }, failed.Select(v => v.Field("CompanyName")));
            Assert.Equal("Title has a maximum length of 15 characters.", failed[0].Errors().Single());
            Assert.StartsWith("Duplicate Name Exists Error: The name supplied already exists.", failed[1].Errors().Single());
            // The access token had run out: it was renewed, and the new tokens were saved.
            var saved = Saved(connection);
            Assert.NotEqual(connection.RefreshToken, saved.RefreshToken);
            Assert.True(company.IsRefreshTokenValid(saved.RefreshToken));
            Assert.False(company.IsRefreshTokenValid(connection.RefreshToken));
            Assert.True(saved.AccessTokenExpiresAt > DateTime.Now.AddMinutes(50));

            company.Add("Vendor", new { DisplayName = "Able Tools", CompanyName = "Able Ltd" });
            var export = new DownloadVendors();
            run = Export(export, SignedIn(), filter: "CompanyName LIKE 'A%'");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Supplies UK", "Able Tools" }, Records(export.OutputFile).Select(v => v.Field("DisplayName")));

            run = Export(export, SignInExpired());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your refresh token for QuickBooks has expired"));
        }

        [Fact]
        public void ImportCustomersSendsTheRestWhenARecordHasNoData()
        {
            var company = Start();
            var import = new UploadCustomers();
            import.ConnectionPointer = Pointer(SignedIn());
            import.InputFile = NewFile("ImportCustomers", "input.xml", "<ArrayOfCustomer><RecordOfCustomer><ExternalId>C-1</ExternalId></RecordOfCustomer>" +
                $"<RecordOfCustomer><Data xmlns=\"{QuickBooksCompany.Intuit}\"><DisplayName>Eve</DisplayName></Data></RecordOfCustomer></ArrayOfCustomer>");
            import.SuccessFile = NewFile("ImportCustomers", "success.xml");
            import.FailFile = NewFile("ImportCustomers", "fail.xml");

            var run = WorkflowHost.SaveAndRun("qbo-import-customers-no-data", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Eve", (string)company.Store["Customer"].Single()["DisplayName"]);
            Assert.Equal("Data cannot be null.", Records(import.FailFile).Single().Errors().Single());
        }

        [Fact]
        public void ARefusedRenewalFailsTheRunAndKeepsTheSavedTokens()
        {
            Start();
            var connection = SignedIn(expired: true);
            connection.RefreshToken = "spent-elsewhere";
            Save(connection);

            var run = Export(new DownloadCustomers(), connection);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to renew the access token") && e.Contains("invalid_grant"));
            Assert.Equal(new[] { "spent-elsewhere", connection.AccessToken }, new[] { Saved(connection).RefreshToken, Saved(connection).AccessToken });
        }

        [Fact]
        public void ImportItemsMatchesOnSkuAndResolvesAccountsThenExportTakesTheNewAndABadFilterIsRefused()
        {
            var company = Start();
            var sales = company.Add("Account", new { Name = "Sales" });
            var vat = company.Add("TaxCode", new { Name = "20.0% S" });
            var mug = company.Add("Item", new { Name = "Mug", Sku = "MUG-1" });
            var import = new UploadItems();

            var run = Import(import, SignedIn(),
                "<Name>Blue Mug</Name><Sku>MUG-1</Sku>",
                "<Name>Teapot</Name><Sku>POT-1</Sku><Description>Brown teapot</Description><UnitPrice>20.5</UnitPrice><IncomeAccountRef name=\"Sales\" /><SalesTaxCodeRef name=\"20.0% S\" />",
                "<Sku>NONAME</Sku>",
                "<Name>Kettle</Name><IncomeAccountRef name=\"Nope\" />");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Blue Mug", "Teapot" }, company.Store["Item"].Select(i => (string)i["Name"]));
            Assert.Equal((string)mug["Id"], (string)company.Store["Item"][0]["Id"]);
            Assert.Equal(new[] { (string)sales["Id"], (string)vat["Id"] }, new[] { (string)company.Store["Item"][1]["IncomeAccountRef"]["value"], (string)company.Store["Item"][1]["SalesTaxCodeRef"]["value"] });
            Assert.Equal(new[] { "MUG-1", "POT-1" }, Records(import.SuccessFile).Select(i => i.Field("Sku")));
            var failed = Records(import.FailFile);
            Assert.Equal("Name is required.", failed[0].Errors().Single());
            Assert.Contains("'Nope' was not found in QuickBooks", failed[1].Errors().Single());

            company.Store["Item"][0].At("2024-01-01T09:00:00Z");
            company.Store["Item"][1].At("2024-03-01T10:00:00Z");
            company.Add("Item", new { Name = "Cosy", Sku = "COSY-1" }).At("2024-03-05T10:00:00Z");
            var export = new DownloadItems();
            export.ExportSettings.DateTimeCreated = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            run = Export(export, SignedIn(), ExportTypeEnum.New);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var items = Records(export.OutputFile);
            Assert.Equal(new[] { "POT-1", "COSY-1" }, items.Select(i => i.Field("Sku")));
            Assert.Equal(new[] { "Brown teapot", "20.5" }, new[] { items[0].Field("Description"), items[0].Field("UnitPrice") });
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), ((DownloadItems)run.Workflow.Tasks[0]).ExportSettings.DateTimeCreated.ToUniversalTime());

            run = Export(export, SignedIn(), filter: "Name == 'Mug'");
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Error parsing query"));
        }

        [Fact]
        public void ExportAccountsCurrenciesAndTaxCodesPageByPageAndRefusedCallsFail()
        {
            var company = Start();
            foreach (var name in new[] { "Sales", "Purchases", "Bank" }) company.Add("Account", new { Name = name });
            company.Add("CompanyCurrency", new { Code = "EUR", Name = "Euro" });
            company.Add("CompanyCurrency", new { Code = "USD", Name = "United States Dollar" });
            company.Add("TaxCode", new { Name = "20.0% S" });
            company.Add("TaxCode", new { Name = "0.0% Z" });

            var accounts = new DownloadAccounts { PageSize = 2 };
            var currencies = new DownloadCurrencies();
            var taxCodes = new DownloadTaxCodes();
            Assert.Equal(ResultCode.Success, Export(accounts, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Success, Export(currencies, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Success, Export(taxCodes, SignedIn()).Workflow.Tasks[0].LastResult);

            Assert.Equal(new[] { "Sales", "Purchases", "Bank" }, Records(accounts.OutputFile).Select(a => a.Field("Name")));
            Assert.Contains(company.Requests, r => r.Query["query"] == "select * from Account startPosition 3 maxResults 2");
            Assert.Equal(new[] { "EUR", "USD" }, Records(currencies.OutputFile).Select(c => c.Field("Code")));
            Assert.Equal(new[] { "20.0% S", "0.0% Z" }, Records(taxCodes.OutputFile).Select(t => t.Field("Name")));

            var run = Export(accounts, SignedIn(), filter: "Name = 'Sales' OR Name = 'Bank'");
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Error parsing query"));
            run = Export(currencies, WrongToken());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your auth token for QuickBooks is no longer valid"));
            run = Export(taxCodes, OtherCompany());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("ApplicationAuthorizationFailed"));
        }

        [Fact]
        public void SignInFromTheEditorGivesTheCompanyAndTokensThatAnExportRunsWith()
        {
            var company = Start();
            company.Add("Customer", new { DisplayName = "Ann's Cafe" });
            using var form = new Form();
            var editor = new QuickBooksOnlineConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new QuickBooksOnlineConnection();

            SignInBrowser.Play(() => ((Button)editor.Controls["btnSignIn"]).PerformClick());

            var connection = Save((QuickBooksOnlineConnection)editor.Connection);
            Assert.Equal(new[] { Realm, Realm }, new[] { connection.RealmId, editor.Controls["txtRealmId"].Text });
            var export = new DownloadCustomers();
            var run = Export(export, connection);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Ann's Cafe", Records(export.OutputFile).Single().Field("DisplayName"));
        }
    }
}
