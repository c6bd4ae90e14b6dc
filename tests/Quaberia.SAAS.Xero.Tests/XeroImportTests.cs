using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Objects;
using Quaberia.Tests.Shared;
using Xero.Api.Core.Model;
using Xero.Api.Core.Model.Setup;
using Xero.Api.Core.Model.Status;
using Xero.Api.Core.Model.Types;
using Xunit;
using static Quaberia.SAAS.Xero.Tests.XeroOrganisation;

namespace Quaberia.SAAS.Xero.Tests
{
    public class XeroImportTests
    {
        [Fact]
        public void ImportContactsGeneratesFreeNumbersUpdatesByNumberAndRejectsADuplicateName()
        {
            var xero = Start();
            xero.Add("Contacts", new { Name = "Acme Trading", ContactNumber = "ACME001" });
            var import = new UpsertContacts
            {
                ConnectionPointer = Pointer(SignedIn),
                AutoGenerateContactNumbersSettings = new ContactNumberGenerationSettings { Enabled = true, Convention = ContactNumberGenerationConvention.Name, AlphabeticLength = 4, NumericLength = 3 },
                InputFile = InputFile("UpsertContacts",
                    new XeroContact { Name = "Acme Widgets", EmailAddress = "sales@widgets.test", ExternalId = "crm-1" },
                    new XeroContact { Name = "Bolt Supplies", ContactNumber = "BOLT001", Phones = { new Phone { PhoneType = PhoneType.Mobile, PhoneNumber = "07700 900123" } }, ExternalId = "crm-2" },
                    new XeroContact { ContactNumber = "ACME001", EmailAddress = "accounts@acme.test", ExternalId = "crm-3" },
                    new XeroContact { Name = "Acme Trading", ExternalId = "crm-4" }),
                SuccessFile = NewFile("UpsertContacts", "success.xml"),
                FailFile = NewFile("UpsertContacts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-import-contacts", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ACME001 Acme Trading accounts@acme.test", "ACME002 Acme Widgets sales@widgets.test", "BOLT001 Bolt Supplies " }, xero.Store["Contacts"].Select(c => $"{c["ContactNumber"]} {c["Name"]} {c["EmailAddress"]}"));
            Assert.Equal("MOBILE", (string)xero.Find("Contacts", "BOLT001")["Phones"][0]["PhoneType"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(new[] { "ACME002 crm-1", "BOLT001 crm-2", "ACME001 crm-3" }, imported.Select(c => $"{c.Value("ContactNumber")} {c.Value("ExternalId")}"));
            Assert.Equal((string)xero.Find("Contacts", "ACME002")["ContactID"], imported[0].Value("Id"));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("ACME003", failed.Value("ContactNumber"));
            Assert.StartsWith("The contact name Acme Trading is already assigned to another contact.", failed.Value("Errors/ValidationError/Message"));
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to import the contact number ACME003: The contact name Acme Trading"));
        }

        [Fact]
        public void ImportContactsWithGeneratedNumbersUpdatesAContactWithoutANumberByItsId()
        {
            var xero = Start();
            var acme = xero.Add("Contacts", new { Name = "Acme Trading" });
            var import = new UpsertContacts
            {
                ConnectionPointer = Pointer(SignedIn),
                AutoGenerateContactNumbersSettings = new ContactNumberGenerationSettings { Enabled = true, Convention = ContactNumberGenerationConvention.Name, AlphabeticLength = 4, NumericLength = 3 },
                InputFile = InputFile("UpsertContacts", new XeroContact { Id = Guid.Parse((string)acme["ContactID"]), Name = "Acme Trading", EmailAddress = "accounts@acme.test", ExternalId = "crm-1" }),
                SuccessFile = NewFile("UpsertContacts", "success.xml"),
                FailFile = NewFile("UpsertContacts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-import-contact-by-id", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("accounts@acme.test", (string)xero.Store["Contacts"].Single()["EmailAddress"]);
            Assert.Equal(new[] { "crm-1" }, Records(import.SuccessFile).Select(c => c.Value("ExternalId")));
        }

        [Fact]
        public void ImportItemsUpdatesByCodeCreatesTheRestAndRejectsOneWithoutACode()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "200", Name = "Sales", Type = "REVENUE" });
            xero.Add("Items", new { Code = "MUG", Name = "Mug", IsSold = true });
            var import = new UpsertItems
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = InputFile("UpsertItems",
                    new XeroItem { Code = "MUG", Name = "Mug", Description = "Large mug", SalesDetails = new SalesDetails { UnitPrice = 6m, AccountCode = "200" } },
                    new XeroItem { Code = "TEA", Name = "Tea", IsSold = true, SalesDetails = new SalesDetails { UnitPrice = 3m, AccountCode = "200" } },
                    new XeroItem { Name = "Nameless", Description = "No code" }),
                SuccessFile = NewFile("UpsertItems", "success.xml"),
                FailFile = NewFile("UpsertItems", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-import-items", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG Large mug 6", "TEA  3" }, xero.Store["Items"].Select(i => $"{i["Code"]} {i["Description"]} {(decimal)i["SalesDetails"]["UnitPrice"]:0}"));
            Assert.Equal(new[] { "MUG", "TEA" }, Records(import.SuccessFile).Select(i => i.Value("Code")));
            Assert.Equal("Item code must be specified.", Records(import.FailFile).Single().Value("Errors/ValidationError/Message"));
            Assert.Contains(run.Log.Errors, e => e == "Failed to import the item with description No code: Item code must be specified.");
        }

        [Fact]
        public void ImportInvoicesCreatesTheirContactsAndItemsRejectsABadAccountAndSkipsThoseImportedBefore()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "200", Name = "Sales", Type = "REVENUE" });
            xero.Add("Contacts", new { Name = "Acme Trading", ContactNumber = "ACME001" });
            var import = new UploadInvoicesV2
            {
                ConnectionPointer = Pointer(SignedIn),
                AutoCreateContacts = true,
                AutoCreateItems = true,
                InputFile = InputFile("UploadInvoicesV2",
                    new XeroInvoice { Type = InvoiceType.AccountsReceivable, Contact = new Contact { Name = "Cafe Nero", ContactNumber = "CAFE001" }, Reference = "ORD-1", Status = InvoiceStatus.Authorised, ExternalId = "ord-1", LineItems = { new LineItem { ItemCode = "MUG", Description = "Mug", Quantity = 2m, UnitAmount = 5m, AccountCode = "200" } } },
                    new XeroInvoice { Type = InvoiceType.AccountsReceivable, Contact = new Contact { ContactNumber = "ACME001" }, Reference = "ORD-2", ExternalId = "ord-2", LineItems = { new LineItem { ItemCode = "MUG", Description = "Mug", Quantity = 1m, UnitAmount = 5m, AccountCode = "200" }, new LineItem { Description = "Delivery", UnitAmount = 4.5m, AccountCode = "200" } } },
                    new XeroInvoice { Type = InvoiceType.AccountsReceivable, Contact = new Contact { ContactNumber = "CAFE001" }, Reference = "ORD-3", ExternalId = "ord-3", LineItems = { new LineItem { Description = "Gift wrap", UnitAmount = 1m, AccountCode = "999" } } }),
                SuccessFile = NewFile("UploadInvoicesV2", "success.xml"),
                FailFile = NewFile("UploadInvoicesV2", "fail.xml")
            };

            var workflow = WorkflowHost.Save("xero-import-invoices", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "INV-0001 CAFE001 Cafe Nero AUTHORISED 10", "INV-0002 ACME001 Acme Trading DRAFT 9.5" }, xero.Store["Invoices"].Select(i => $"{i["InvoiceNumber"]} {i["Contact"]["ContactNumber"]} {i["Contact"]["Name"]} {i["Status"]} {(decimal)i["AmountDue"]:0.##}"));
            Assert.Equal(new[] { "ACME001", "CAFE001" }, xero.Store["Contacts"].Select(c => (string)c["ContactNumber"]));
            var mug = xero.Store["Items"].Single();
            Assert.Equal(new[] { "MUG", "Mug", "True", "5", "200" }, new[] { (string)mug["Code"], (string)mug["Name"], (string)mug["IsSold"], (string)mug["SalesDetails"]["UnitPrice"], (string)mug["SalesDetails"]["AccountCode"] });
            Assert.Equal(new[] { "INV-0001 ord-1", "INV-0002 ord-2" }, Records(import.SuccessFile).Select(i => $"{i.Value("Number")} {i.Value("ExternalId")}"));
            Assert.Equal("Account code '999' is not a valid code for this document.", Records(import.FailFile).Single().Value("Errors/ValidationError/Message"));

            // The invoices imported are not imported again; the one refused is tried again.
            run = WorkflowHost.Run(workflow);
            Assert.Equal(2, xero.Store["Invoices"].Count);
            Assert.Contains(run.Log.Infos, i => i == "The invoice with reference ORD-1 has already been imported and will be skipped.");
            Assert.Equal("ord-3", Records(import.FailFile).Single().Value("ExternalId"));
        }

        [Fact]
        public void ImportInvoicesMatchesTheContactOnEveryMatchContactsField()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "200", Name = "Sales", Type = "REVENUE" });
            xero.Add("Contacts", new { Name = "Lee Bolts", ContactNumber = "LEE001", FirstName = "Bob", LastName = "Lee", EmailAddress = "lee@lee.test" });
            xero.Add("Contacts", new { Name = "Lee Cafe", ContactNumber = "LEE002", FirstName = "Ann", LastName = "Lee", EmailAddress = "lee@lee.test" });
            var import = new UploadInvoicesV2
            {
                ConnectionPointer = Pointer(SignedIn),
                AutoCreateContacts = true,
                AutoGenerateContactNumbersSettings = new ContactNumberGenerationSettings { Enabled = true, Convention = ContactNumberGenerationConvention.Name, AlphabeticLength = 4, NumericLength = 3 },
                MatchContactsOn = { MatchContactsOn.FirstName, MatchContactsOn.LastName, MatchContactsOn.EmailAddress },
                InputFile = InputFile("UploadInvoicesV2",
                    new XeroInvoice { Type = InvoiceType.AccountsReceivable, Contact = new Contact { FirstName = "Ann", LastName = "Lee", EmailAddress = "lee@lee.test" }, Reference = "ORD-1", LineItems = { new LineItem { Description = "Tea", UnitAmount = 3m, AccountCode = "200" } } }),
                SuccessFile = NewFile("UploadInvoicesV2", "success.xml"),
                FailFile = NewFile("UploadInvoicesV2", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-import-invoices-matched", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("LEE002", (string)xero.Store["Invoices"].Single()["Contact"]["ContactNumber"]);
        }

        [Fact]
        public void ImportCreditNotesAndPurchaseOrdersCreatePurchasedItemsAndRejectAnUnknownContactOrNone()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "200", Name = "Sales", Type = "REVENUE" });
            xero.Add("Accounts", new { Code = "400", Name = "Purchases", Type = "DIRECTCOSTS" });
            xero.Add("Contacts", new { Name = "Acme Trading", ContactNumber = "ACME001" });
            var creditNotes = new UploadCreditNotes
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = InputFile("UploadCreditNotes",
                    new XeroCreditNote { Type = CreditNoteType.AccountsReceivable, Contact = new Contact { ContactNumber = "ACME001" }, Reference = "RMA-1", Status = InvoiceStatus.Authorised, LineItems = { new LineItem { Description = "Broken mug", UnitAmount = 5m, AccountCode = "200" } } },
                    new XeroCreditNote { Type = CreditNoteType.AccountsPayable, Contact = new Contact { Name = "Bolt Supplies" }, Number = "BS-CN-1", LineItems = { new LineItem { Description = "Returned bolts", Quantity = 10m, UnitAmount = 0.5m, AccountCode = "400" } } },
                    new XeroCreditNote { Type = CreditNoteType.AccountsReceivable, Contact = new Contact { Id = Guid.NewGuid(), Name = "Nobody" }, Reference = "RMA-2", LineItems = { new LineItem { Description = "Lost", UnitAmount = 1m } } }),
                SuccessFile = NewFile("UploadCreditNotes", "success.xml"),
                FailFile = NewFile("UploadCreditNotes", "fail.xml")
            };
            var purchaseOrders = new UploadPurchaseOrders
            {
                ConnectionPointer = Pointer(SignedIn),
                AutoCreateItems = true,
                InputFile = InputFile("UploadPurchaseOrders",
                    new XeroPurchaseOrder { Contact = new Contact { Name = "Bolt Supplies" }, Reference = "Restock", LineItems = { new LineItem { ItemCode = "BOLT-M8", Description = "M8 bolt", Quantity = 100m, UnitAmount = 0.2m, AccountCode = "400" } } },
                    new XeroPurchaseOrder { Contact = new Contact { ContactNumber = "ACME001" }, LineItems = { new LineItem { ItemCode = "BOLT-M8", Description = "M8 bolt", Quantity = 50m, UnitAmount = 0.2m, AccountCode = "400" } } },
                    new XeroPurchaseOrder { Reference = "No supplier", LineItems = { new LineItem { Description = "Nuts", UnitAmount = 1m } } }),
                SuccessFile = NewFile("UploadPurchaseOrders", "success.xml"),
                FailFile = NewFile("UploadPurchaseOrders", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-import-credit-notes-and-orders", null, creditNotes, purchaseOrders);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "CN-0001 ACCRECCREDIT Acme Trading AUTHORISED 5", "BS-CN-1 ACCPAYCREDIT Bolt Supplies DRAFT 5" }, xero.Store["CreditNotes"].Select(c => $"{c["CreditNoteNumber"]} {c["Type"]} {c["Contact"]["Name"]} {c["Status"]} {(decimal)c["RemainingCredit"]:0.##}"));
            Assert.StartsWith("The contact with ID ", Records(creditNotes.FailFile).Single().Value("Errors/ValidationError/Message"));
            Assert.Equal(new[] { "PO-0001 Bolt Supplies 20", "PO-0002 Acme Trading 10" }, xero.Store["PurchaseOrders"].Select(p => $"{p["PurchaseOrderNumber"]} {p["Contact"]["Name"]} {(decimal)p["Total"]:0.##}"));
            var bolt = xero.Store["Items"].Single();
            Assert.Equal(new[] { "BOLT-M8", "True", "M8 bolt", "400" }, new[] { (string)bolt["Code"], (string)bolt["IsPurchased"], (string)bolt["PurchaseDescription"], (string)bolt["PurchaseDetails"]["COGSAccountCode"] });
            Assert.Equal(new[] { "PO-0001", "PO-0002" }, Records(purchaseOrders.SuccessFile).Select(p => p.Value("Number")));
            Assert.Equal("A Contact must be specified for this type of transaction.", Records(purchaseOrders.FailFile).Single().Value("Errors/ValidationError/Message"));
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to import the purchase order with reference No supplier"));
        }

        [Fact]
        public void InsertPaymentsPaysInvoicesByNumberAndRejectsOneAboveTheAmountDue()
        {
            var xero = Start();
            xero.Add("Accounts", new { Code = "090", Name = "Business Bank", Type = "BANK" });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { Name = "Acme Trading" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Mugs", UnitAmount = 100m } } });
            xero.Add("Invoices", new { Type = "ACCREC", Contact = new { Name = "Acme Trading" }, Status = "AUTHORISED", LineItems = new[] { new { Description = "Tea", UnitAmount = 80m } } });
            var import = new UploadPaymentsV2
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = InputFile("UploadPaymentsV2",
                    new XeroPayment { Invoice = new Invoice { Number = "INV-0001" }, Account = new Account { Code = "090" }, Amount = 100m, Date = new DateTime(2024, 3, 1), Reference = "BACS 1", ExternalId = "bank-1" },
                    new XeroPayment { Invoice = new Invoice { Number = "INV-0002" }, Account = new Account { Code = "090" }, Amount = 30m, Date = new DateTime(2024, 3, 2), ExternalId = "bank-2" },
                    new XeroPayment { Invoice = new Invoice { Number = "INV-0002" }, Account = new Account { Code = "090" }, Amount = 500m, Date = new DateTime(2024, 3, 3), ExternalId = "bank-3" }),
                SuccessFile = NewFile("UploadPaymentsV2", "success.xml"),
                FailFile = NewFile("UploadPaymentsV2", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-insert-payments", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "INV-0001 PAID 0", "INV-0002 AUTHORISED 50" }, xero.Store["Invoices"].Select(i => $"{i["InvoiceNumber"]} {i["Status"]} {(decimal)i["AmountDue"]:0}"));
            Assert.Equal(new[] { "BACS 1 INV-0001 090 100", " INV-0002 090 30" }, xero.Store["Payments"].Select(p => $"{p["Reference"]} {p["Invoice"]["InvoiceNumber"]} {p["Account"]["Code"]} {(decimal)p["Amount"]:0}"));
            Assert.Equal(new[] { "bank-1", "bank-2" }, Records(import.SuccessFile).Select(p => p.Value("ExternalId")));
            Assert.Equal("The payment amount exceeds the amount outstanding on this document.", Records(import.FailFile).Single().Value("Errors/ValidationError/Message"));
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to import the payment for invoice number INV-0002: The payment amount exceeds"));
        }

        [Fact]
        public void CreateSetupAddsTheChartOfAccountsRefusesCodesInUseOrMissingAndUpdateSetupChangesAndAdds()
        {
            var xero = Start();
            var create = new CreateSetup
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = SetupFile(new Account { Code = "200", Name = "Sales", Type = "REVENUE" }, new Account { Code = "090", Name = "Business Bank", Type = "BANK" }),
                OutputFile = NewFile("CreateSetup", "summary.xml")
            };

            var run = WorkflowHost.SaveAndRun("xero-create-setup", null, create);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "200 Sales REVENUE", "090 Business Bank BANK" }, xero.Store["Accounts"].Select(a => $"{a["Code"]} {a["Name"]} {a["Type"]}"));
            var summary = System.Xml.Linq.XElement.Load((string)create.OutputFile.Value);
            Assert.Equal(new[] { "2", "2", "0", "true" }, new[] { summary.Value("Accounts/Total"), summary.Value("Accounts/New"), summary.Value("Accounts/Updated"), summary.Value("Organisation/Present") });

            create.InputFile = SetupFile(new Account { Code = "200", Name = "Sales", Type = "REVENUE" }, new Account { Name = "No code", Type = "EXPENSE" });
            run = WorkflowHost.SaveAndRun("xero-create-setup-refused", null, create);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "The account code '200' is already in use.", "Every account must have a code, a name and a type." }, Records(create.OutputFile).Select(e => e.Value("Message")));
            Assert.Equal(2, xero.Store["Accounts"].Count);

            var update = new UpdateSetup
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = SetupFile(new Account { Code = "200", Name = "Sales - UK", Type = "REVENUE" }, new Account { Code = "260", Name = "Other Revenue", Type = "REVENUE" }),
                OutputFile = NewFile("UpdateSetup", "summary.xml")
            };
            run = WorkflowHost.SaveAndRun("xero-update-setup", null, update);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "200 Sales - UK", "090 Business Bank", "260 Other Revenue" }, xero.Store["Accounts"].Select(a => $"{a["Code"]} {a["Name"]}"));
            summary = System.Xml.Linq.XElement.Load((string)update.OutputFile.Value);
            Assert.Equal(new[] { "1", "1" }, new[] { summary.Value("Accounts/New"), summary.Value("Accounts/Updated") });

            update.InputFile = SetupFile(new Account { Code = "200", Name = "Sales" }, new Account { Code = "270", Name = "Interest", Type = "OTHERINCOME" });
            run = WorkflowHost.SaveAndRun("xero-update-setup-refused", null, update);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Every account must have a code, a name and a type.", Records(update.OutputFile).Single().Value("Message"));
            Assert.Equal(new[] { "200 Sales - UK", "090 Business Bank", "260 Other Revenue" }, xero.Store["Accounts"].Select(a => $"{a["Code"]} {a["Name"]}"));
        }

        static QuaberiaObject SetupFile(params Account[] accounts)
        {
            var file = NewFile("Setup", "setup.xml");
            using (var stream = System.IO.File.Create((string)file.Value))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(Setup)).Serialize(stream, new Setup { Accounts = accounts.ToList() });
            }
            return file;
        }
    }
}
