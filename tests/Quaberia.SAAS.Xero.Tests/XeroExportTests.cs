using System;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Objects;
using Quaberia.SAAS.Xero.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.Xero.Tests.XeroOrganisation;

namespace Quaberia.SAAS.Xero.Tests
{
    public class XeroExportTests
    {
        [Fact]
        public void ExportContactsTakesThoseChangedSinceTheLastRunOrAllWithArchivedOnesAndFilteredAndAWrongTokenIsRefused()
        {
            var xero = Start();
            xero.Add("Contacts", new { Name = "Old Co", UpdatedDateUTC = "2024-01-01T09:00:00Z" });
            xero.Add("Contacts", new { Name = "New Co", ContactNumber = "NEW001", UpdatedDateUTC = "2024-03-01T10:00:00Z" });
            xero.Add("Contacts", new { Name = "Newer Co", UpdatedDateUTC = "2024-03-02T11:30:00Z" });
            xero.Add("Contacts", new { Name = "Gone Co", ContactStatus = "ARCHIVED", UpdatedDateUTC = "2024-03-03T08:00:00Z" });
            var export = new DownloadContacts { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadContacts", "contacts.xml"), DownloadFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime() };

            var run = WorkflowHost.SaveAndRun("xero-export-contacts", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "New Co", "Newer Co" }, Records(export.OutputFile).Select(c => c.Value("Name")));
            Assert.Equal("NEW001", Records(export.OutputFile)[0].Value("ContactNumber"));
            Assert.Equal((string)xero.Find("Contacts", "NEW001")["ContactID"], Records(export.OutputFile)[0].Value("Id"));
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((DownloadContacts)run.Workflow.Tasks[0]).DownloadFrom.ToUniversalTime());
            Assert.Contains(xero.Requests, r => r.Path == "/api.xro/2.0/Contacts" && r.Headers["If-Modified-Since"] == "Thu, 01 Feb 2024 00:00:00 GMT");

            export.DownloadAll = true;
            export.IncludeArchived = true;
            WorkflowHost.SaveAndRun("xero-export-contacts-all", null, export);
            Assert.Equal(new[] { "Old Co", "New Co", "Newer Co", "Gone Co" }, Records(export.OutputFile).Select(c => c.Value("Name")));

            export.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Name.StartsWith(\"New\") AND ContactNumber == null");
            WorkflowHost.SaveAndRun("xero-export-contacts-filtered", null, export);
            Assert.Equal(new[] { "Newer Co" }, Records(export.OutputFile).Select(c => c.Value("Name")));

            export.ConnectionPointer = Pointer(WrongToken);
            run = WorkflowHost.SaveAndRun("xero-export-contacts-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to get a token from Xero.The refresh token has expired or is no longer valid"));
        }

        [Fact]
        public void ExportInvoicesCreditNotesAndPaymentsTakeThoseChangedSinceTheDateOrAllAndABadFilterIsRefused()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "090", Name = "Business Bank", Type = "BANK" });
            xero.Add("Contacts", new { Name = "Acme Trading", ContactNumber = "ACME001" });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Old", UnitAmount = 10m } }, UpdatedDateUTC = "2024-01-01T09:00:00Z" });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Mugs", Quantity = 2m, UnitAmount = 50m } }, UpdatedDateUTC = "2024-03-01T10:00:00Z" });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { ContactNumber = "ACME001" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Tea", UnitAmount = 80m } }, UpdatedDateUTC = "2024-03-02T11:30:00Z" });
            xero.Add("Payments", new { Invoice = new { InvoiceNumber = "INV-0003" }, Account = new { Code = "090" }, Amount = 30m, Reference = "BACS 7" });
            xero.Add("Payments", new { Invoice = new { InvoiceNumber = "INV-0001" }, Account = new { Code = "090" }, Amount = 10m, Reference = "BACS 8" });
            xero.Add("CreditNotes", new { Type = "ACCRECCREDIT", Contact = new { ContactNumber = "ACME001" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Broken mug", UnitAmount = 5m } } });
            xero.Add("CreditNotes", new { Type = "ACCPAYCREDIT", Contact = new { Name = "Bolt Supplies" }, CreditNoteNumber = "SUP-CN-9", Status = "DRAFT", LineItems = new[] { new { Description = "Returned bolts", UnitAmount = 12m } } });
            var invoices = new DownloadInvoices { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadInvoices", "invoices.xml"), DownloadFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime() };
            var creditNotes = new DownloadCreditNotes { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadCreditNotes", "credit-notes.xml"), DownloadAll = true };
            var payments = new DownloadPayments { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadPayments", "payments.xml"), DownloadAll = true };

            var run = WorkflowHost.SaveAndRun("xero-export-documents", null, invoices, creditNotes, payments);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            // The old invoice was paid since, so it changed after the date too.
            var exported = Records(invoices.OutputFile);
            Assert.Equal(new[] { "INV-0001", "INV-0002", "INV-0003" }, exported.Select(i => i.Value("Number")));
            Assert.Equal(new[] { "0", "100", "50" }, exported.Select(i => decimal.Parse(i.Value("AmountDue")).ToString("0")));
            Assert.Equal(new[] { "Acme Trading", "AccountsReceivable", "Authorised" }, new[] { exported[1].Value("Contact/Name"), exported[1].Value("Type"), exported[1].Value("Status") });
            Assert.Equal(new[] { "CN-0001 AccountsReceivable 5", "SUP-CN-9 AccountsPayable 12" }, Records(creditNotes.OutputFile).Select(c => $"{c.Value("Number")} {c.Value("Type")} {decimal.Parse(c.Value("RemainingCredit")):0}"));
            Assert.Equal(new[] { "BACS 7 INV-0003 30", "BACS 8 INV-0001 10" }, Records(payments.OutputFile).Select(p => $"{p.Value("Reference")} {p.Value("Invoice/Number")} {decimal.Parse(p.Value("Amount")):0}"));

            invoices.DownloadAll = true;
            invoices.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "AmountDue >");
            run = WorkflowHost.SaveAndRun("xero-export-invoices-bad-filter", null, invoices);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The where expression ends too early."));

            foreach (var task in new BaseXeroTask[] { creditNotes, payments })
            {
                task.ConnectionPointer = Pointer(OtherOrganisation);
                run = WorkflowHost.SaveAndRun("xero-export-other-organisation", null, task);
                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e == "AuthenticationUnsuccessful");
            }
        }

        [Fact]
        public void ExportAccountsItemsTaxRatesRepeatingInvoicesAndTheOrganisationAndAnExpiredSignInIsRefused()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "200", Name = "Sales", Type = "REVENUE", TaxType = "OUTPUT2" });
            xero.Add("Accounts", new { Code = "400", Name = "Advertising", Type = "EXPENSE", TaxType = "INPUT2" });
            xero.Add("Accounts", new { Code = "260", Name = "Other Revenue", Type = "REVENUE", TaxType = "OUTPUT2" });
            xero.Add("Items", new { Code = "MUG", Name = "Mug", IsSold = true, SalesDetails = new { UnitPrice = 5, AccountCode = "200" } });
            xero.Add("Items", new { Code = "TEA", Name = "Tea", IsPurchased = true, PurchaseDetails = new { UnitPrice = 2m, COGSAccountCode = "400" } });
            xero.Add("TaxRates", new { Name = "20% (VAT on Income)", TaxType = "OUTPUT2", Status = "ACTIVE", EffectiveRate = 20m });
            xero.Add("TaxRates", new { Name = "No VAT", TaxType = "NONE", Status = "ACTIVE", EffectiveRate = 0m });
            xero.Add("RepeatingInvoices", new { Type = "ACCREC", Contact = new { Name = "Acme Trading" }, Reference = "Rent", Status = "AUTHORISED", Schedule = new { Period = 1, Unit = "MONTHLY" }, LineItems = new[] { new { Description = "Rent", UnitAmount = 500m } } });
            xero.Add("RepeatingInvoices", new { Type = "ACCPAY", Contact = new { Name = "Bolt Supplies" }, Reference = "Hosting", Status = "DRAFT", Schedule = new { Period = 1, Unit = "WEEKLY" }, LineItems = new[] { new { Description = "Hosting", Quantity = 2m, UnitAmount = 20m } } });
            var accounts = new DownloadAccounts { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadAccounts", "accounts.xml"), Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Type == \"REVENUE\"") };
            var items = new DownloadItems { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadItems", "items.xml") };
            var taxRates = new DownloadTaxRates { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadTaxRates", "tax-rates.xml") };
            var repeating = new DownloadRepeatingInvoices { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadRepeatingInvoices", "repeating.xml") };
            var organisation = new DownloadOrganisation { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("DownloadOrganisation", "organisation.xml") };

            var run = WorkflowHost.SaveAndRun("xero-export-settings", null, accounts, items, taxRates, repeating, organisation);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "200 Sales", "260 Other Revenue" }, Records(accounts.OutputFile).Select(a => $"{a.Value("Code")} {a.Value("Name")}"));
            Assert.Equal((string)xero.Find("Accounts", "200")["AccountID"], Records(accounts.OutputFile)[0].Value("Id"));
            Assert.Equal(new[] { "MUG Mug", "TEA Tea" }, Records(items.OutputFile).Select(i => $"{i.Value("Code")} {i.Value("Name")}"));
            Assert.Equal(new[] { "true", "5", "200" }, new[] { Records(items.OutputFile)[0].Value("IsSold"), Records(items.OutputFile)[0].Value("SalesDetails/UnitPrice"), Records(items.OutputFile)[0].Value("SalesDetails/AccountCode") });
            Assert.Equal(new[] { "OUTPUT2 20", "NONE 0" }, Records(taxRates.OutputFile).Select(t => $"{t.Value("TaxType")} {decimal.Parse(t.Value("EffectiveRate")):0}"));
            Assert.Equal(new[] { "Rent Acme Trading 500 MONTHLY", "Hosting Bolt Supplies 40 WEEKLY" }, Records(repeating.OutputFile).Select(r => $"{r.Value("Reference")} {r.Value("Contact/Name")} {decimal.Parse(r.Value("Total")):0} {r.Value("Schedule/Unit")}"));
            var company = System.Xml.Linq.XElement.Load((string)organisation.OutputFile.Value);
            Assert.Equal(new[] { TenantId, "Demo Company (UK)", "GBP" }, new[] { company.Value("Id"), company.Value("Name"), company.Value("BaseCurrency") });

            accounts.Filter = items.Filter = taxRates.Filter = repeating.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Code == \"MUG\" Name");
            foreach (var task in new BaseXeroTask[] { accounts, items, taxRates, repeating })
            {
                run = WorkflowHost.SaveAndRun("xero-export-bad-filter", null, task);
                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("has 'Name' where it should end"));
            }

            organisation.ConnectionPointer = Pointer(Expired);
            var requests = xero.Requests.Count;
            run = WorkflowHost.SaveAndRun("xero-export-organisation-expired", null, organisation);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The connection to Xero is not valid, please re-authenticate"));
            Assert.Equal(requests, xero.Requests.Count);
        }

        [Fact]
        public void SignInFromTheEditorListsTheOrganisationAndGivesTokensThatAnExportRunsWith()
        {
            var xero = Start();
            xero.Add("Contacts", new { Name = "New Co" });
            using var form = new Form();
            var editor = new PrivateOAuth2ConnectionEditor();
            form.Controls.Add(editor);
            form.Show();
            editor.Connection = new PrivateOAuth2Connection { Title = "Xero signed in", ClientId = "app-client-id", ClientSecret = "app-client-secret" };

            SignInBrowser.Play(() => ((Button)editor.Controls["btnGenerateToken"]).PerformClick());

            var organisations = (ListBox)editor.Controls["lbxOrganisation"];
            Assert.Equal(new[] { "Demo Company (UK)" }, organisations.Items.Cast<object>().Select(o => o.ToString()));
            organisations.SelectedIndex = 0;
            var connection = (PrivateOAuth2Connection)editor.Connection;
            Assert.Equal(TenantId, connection.Organisation.Id);
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var export = new DownloadContacts { ConnectionPointer = Pointer(connection), OutputFile = NewFile("DownloadContacts", "contacts.xml"), DownloadAll = true };
            var run = WorkflowHost.SaveAndRun("xero-signed-in", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("New Co", Records(export.OutputFile).Single().Value("Name"));
        }
    }
}
