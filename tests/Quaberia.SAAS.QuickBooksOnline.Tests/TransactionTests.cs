using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using QuickBooksApi;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline.Tasks;
using Xunit;
using Quaberia.Tests.Shared;
using static Quaberia.SAAS.QuickBooksOnline.Tests.QuickBooksCompany;

namespace Quaberia.SAAS.QuickBooksOnline.Tests
{
    public class TransactionTests
    {
        static JObject _ann, _mug, _teapot, _vat;

        /// <summary>A company with a customer, two items (one without a SKU), a tax code, and a text custom field on sales forms and purchase orders.</summary>
        static QuickBooksStandIn Company()
        {
            var company = Start();
            _ann = company.Add("Customer", new { DisplayName = "Ann's Cafe" });
            _mug = company.Add("Item", new { Name = "Mug", Sku = "MUG-1" });
            _teapot = company.Add("Item", new { Name = "Teapot" });
            _vat = company.Add("TaxCode", new { Name = "20.0% S" });
            company.Preferences["SalesFormsPrefs"]["CustomField"] = JArray.FromObject(new[] { new { Type = "StringType", CustomField = new[] { new { Name = "SalesFormsPrefs.SalesCustomName1", StringValue = "Crew #" } } } });
            company.Preferences["VendorAndPurchasesPrefs"]["POCustomField"] = JArray.FromObject(new[] { new { Type = "StringType", CustomField = new[] { new { Name = "PurchasePrefs.POCustomName2", StringValue = "Site" } } } });
            return company;
        }

        static string SalesLine(string item, decimal qty, decimal price) =>
            $"<Line><Amount>{qty * price}</Amount><DetailType>SalesItemLineDetail</DetailType><SalesItemLineDetail><ItemRef name=\"{item}\" /><UnitPrice>{price}</UnitPrice><Qty>{qty}</Qty><TaxCodeRef name=\"20.0% S\" /></SalesItemLineDetail></Line>";

        static string ItemLine(string item, decimal qty, decimal price) =>
            $"<Line><Amount>{qty * price}</Amount><DetailType>ItemBasedExpenseLineDetail</DetailType><ItemBasedExpenseLineDetail><ItemRef name=\"{item}\" /><UnitPrice>{price}</UnitPrice><Qty>{qty}</Qty><TaxCodeRef name=\"20.0% S\" /></ItemBasedExpenseLineDetail></Line>";

        static string AccountLine(string account, decimal amount, string customer) =>
            $"<Line><Amount>{amount}</Amount><DetailType>AccountBasedExpenseLineDetail</DetailType><AccountBasedExpenseLineDetail><CustomerRef name=\"{customer}\" /><AccountRef name=\"{account}\" /><TaxCodeRef name=\"20.0% S\" /></AccountBasedExpenseLineDetail></Line>";

        static string Ref(JToken line, string detail, string reference) => (string)line[detail][reference]["value"];

        [Fact]
        public void ImportInvoicesResolvesItemsCustomersAndCustomFieldsOnceAndExportWritesTheirPrices()
        {
            var company = Company();
            var courier = company.Add("ShipMethod", new { Name = "Courier" });
            var input = new[]
            {
                "INV-A|<DocNumber>INV-1</DocNumber><TxnDate>2024-03-01</TxnDate><DueDate>2024-03-31</DueDate><CustomField><Name>Crew #</Name><StringValue>Blue</StringValue></CustomField>" + SalesLine("MUG-1", 2, 4.5m) + "<CustomerRef name=\"Ann's Cafe\" /><ShipMethodRef name=\"Courier\" />",
                $"<AutoDocNumber>true</AutoDocNumber>{SalesLine("Teapot", 1, 20m)}<CustomerRef>{_ann["Id"]}</CustomerRef>",
                "<DocNumber>INV-0000000000000000003</DocNumber>" + SalesLine("MUG-1", 1, 4.5m) + "<CustomerRef name=\"Ann's Cafe\" />",
                "<DocNumber>INV-4</DocNumber><CustomField><Name>Colour</Name><StringValue>Red</StringValue></CustomField>" + SalesLine("MUG-1", 1, 4.5m) + "<CustomerRef name=\"Ann's Cafe\" />"
            };
            var import = new UploadInvoices();

            var run = Import(import, SignedIn(), input);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var invoices = company.Store["Invoice"];
            Assert.Equal(new[] { "INV-1", "1001" }, invoices.Select(i => (string)i["DocNumber"]));
            Assert.Equal(new[] { (string)_ann["Id"], (string)_ann["Id"] }, invoices.Select(i => (string)i["CustomerRef"]["value"]));
            Assert.Equal(new[] { (string)_mug["Id"], (string)_teapot["Id"] }, invoices.Select(i => Ref(i["Line"][0], "SalesItemLineDetail", "ItemRef")));
            Assert.Equal((string)_vat["Id"], Ref(invoices[0]["Line"][0], "SalesItemLineDetail", "TaxCodeRef"));
            Assert.Equal((string)courier["Id"], (string)invoices[0]["ShipMethodRef"]["value"]);
            Assert.Equal("1", (string)invoices[0]["CustomField"][0]["DefinitionId"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(new[] { "4.5", "20" }, imported.Select(i => i.Field("Line/SalesItemLineDetail/UnitPrice")));
            var failed = Records(import.FailFile);
            Assert.Equal("DocNumber has a maximum length of 21 characters.", failed[0].Errors().Single());
            Assert.Equal("The custom field 'Colour' does not exist in QuickBooks.", failed[1].Errors().Single());

            // Run again, the workflow does not send the invoice with the external id twice.
            run = WorkflowHost.Run(Path.Combine(RunTime.WorkflowDirectory, "qbo-Import Invoices.wkf"));
            Assert.Equal(new[] { "INV-1", "1001", "1002" }, invoices.Select(i => (string)i["DocNumber"]));
            Assert.Equal("The invoice with ExternalId 'INV-A' has already been processed.", Records(import.FailFile)[0].Errors().Single());

            var export = new DownloadInvoices();
            run = Export(export, SignedIn());
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Records(export.OutputFile);
            Assert.Equal(new[] { "INV-1", "1001", "1002" }, exported.Select(i => i.Field("DocNumber")));
            Assert.Equal(new[] { "4.5", "20", "20" }, exported.Select(i => i.Field("Line/SalesItemLineDetail/UnitPrice")));
            Assert.Equal(new[] { "2024-03-01", "2024-03-31" }, new[] { "TxnDate", "DueDate" }.Select(f => exported[0].Field(f)));
            // QuickBooks works each invoice's total out from its lines.
            Assert.Equal(new[] { "9", "20", "20" }, exported.Select(i => i.Field("TotalAmt")));

            run = Export(export, WrongToken());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your auth token for QuickBooks is no longer valid"));
        }

        [Fact]
        public void ImportCreditMemosAndSalesReceiptsChecksTheirLinesAndExportsThem()
        {
            var company = Company();
            var cash = company.Add("PaymentMethod", new { Name = "Cash" });
            var memos = new UploadCreditMemos();

            var run = Import(memos, SignedIn(),
                "<DocNumber>CM-1</DocNumber>" + SalesLine("MUG-1", 1, 4.5m) + "<CustomerRef name=\"Ann's Cafe\" /><PaymentMethodRef name=\"Cash\" />",
                "<DocNumber>CM-2</DocNumber>" + SalesLine("Teapot", 2, 20m) + "<CustomerRef name=\"Ann's Cafe\" />",
                "<DocNumber>CM-3</DocNumber><Line><DetailType>SalesItemLineDetail</DetailType><SalesItemLineDetail><ItemRef name=\"MUG-1\" /><Qty>1</Qty><TaxCodeRef name=\"20.0% S\" /></SalesItemLineDetail></Line><CustomerRef name=\"Ann's Cafe\" />");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "CM-1", "CM-2" }, company.Store["CreditMemo"].Select(m => (string)m["DocNumber"]));
            Assert.Equal((string)cash["Id"], (string)company.Store["CreditMemo"][0]["PaymentMethodRef"]["value"]);
            Assert.Equal((string)_teapot["Id"], Ref(company.Store["CreditMemo"][1]["Line"][0], "SalesItemLineDetail", "ItemRef"));
            Assert.Equal("Amount is required for Lines.", Records(memos.FailFile).Single().Errors().Single());

            var receipts = new UploadSalesReceipts();
            run = Import(receipts, SignedIn(),
                "<DocNumber>SR-1</DocNumber>" + SalesLine("MUG-1", 3, 4.5m) + "<CustomerRef name=\"Ann's Cafe\" />",
                "<DocNumber>SR-2</DocNumber>" + SalesLine("Teapot", 1, 20m) + $"<CustomerRef>{_ann["Id"]}</CustomerRef>",
                "<DocNumber>SR-3</DocNumber>" + SalesLine("MUG-1", 1, 4.5m));

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "SR-1", "SR-2" }, company.Store["SalesReceipt"].Select(r => (string)r["DocNumber"]));
            Assert.Equal((string)_mug["Id"], Ref(company.Store["SalesReceipt"][0]["Line"][0], "SalesItemLineDetail", "ItemRef"));
            Assert.Equal("Either CustomerRef must be provided with the customer id, or CustomerRef name attribute must be provided for lookup.", Records(receipts.FailFile).Single().Errors().Single());

            var memoExport = new DownloadCreditMemos();
            var receiptExport = new DownloadSalesReceipts();
            Assert.Equal(ResultCode.Success, Export(memoExport, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Success, Export(receiptExport, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "4.5", "20" }, Records(memoExport.OutputFile).Select(m => m.Field("Line/SalesItemLineDetail/UnitPrice")));
            Assert.Equal(new[] { "SR-1", "SR-2" }, Records(receiptExport.OutputFile).Select(r => r.Field("DocNumber")));

            run = Export(memoExport, SignInExpired());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your refresh token for QuickBooks has expired"));
            run = Export(receiptExport, SignedIn(), filter: "DocNumber = SR-1");
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Error parsing query"));
        }

        [Fact]
        public void ImportBillsAndPurchaseOrdersResolvesVendorsAccountsAndItemsAndExportsThem()
        {
            var company = Company();
            var bolt = company.Add("Vendor", new { DisplayName = "Bolt Co" });
            var office = company.Add("Account", new { Name = "Office Supplies" });
            var bills = new UploadBills();

            var run = Import(bills, SignedIn(),
                "<DocNumber>B-1</DocNumber>" + AccountLine("Office Supplies", 30m, "Ann's Cafe") + "<VendorRef name=\"Bolt Co\" />",
                "<DocNumber>B-2</DocNumber>" + ItemLine("MUG-1", 3, 2m) + $"<VendorRef>{bolt["Id"]}</VendorRef>",
                "<DocNumber>B-3</DocNumber>" + SalesLine("MUG-1", 1, 2m) + "<VendorRef name=\"Bolt Co\" />",
                "<DocNumber>B-4</DocNumber>" + AccountLine("Office Supplies", 5m, "Ann's Cafe") + "<VendorRef name=\"Nobody\" />");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var stored = company.Store["Bill"];
            Assert.Equal(new[] { "B-1", "B-2" }, stored.Select(b => (string)b["DocNumber"]));
            Assert.Equal(new[] { (string)bolt["Id"], (string)bolt["Id"] }, stored.Select(b => (string)b["VendorRef"]["value"]));
            Assert.Equal(new[] { (string)office["Id"], (string)_ann["Id"] }, new[] { Ref(stored[0]["Line"][0], "AccountBasedExpenseLineDetail", "AccountRef"), Ref(stored[0]["Line"][0], "AccountBasedExpenseLineDetail", "CustomerRef") });
            Assert.Equal((string)_mug["Id"], Ref(stored[1]["Line"][0], "ItemBasedExpenseLineDetail", "ItemRef"));
            Assert.Equal(new[] { null, "2" }, Records(bills.SuccessFile).Select(b => b.Field("Line/ItemBasedExpenseLineDetail/UnitPrice")));
            var failed = Records(bills.FailFile);
            Assert.Equal("Unsupported line type: SalesItemLineDetail", failed[0].Errors().Single());
            Assert.Contains("'Nobody' was not found in QuickBooks", failed[1].Errors().Single());

            var orders = new UploadPurchaseOrders();
            run = Import(orders, SignedIn(),
                "<DocNumber>PO-1</DocNumber><CustomField><Name>Site</Name><StringValue>Leeds</StringValue></CustomField>" + ItemLine("Teapot", 2, 12.5m) + "<VendorRef name=\"Bolt Co\" />",
                "<DocNumber>PO-2</DocNumber>" + AccountLine("Office Supplies", 8m, "Ann's Cafe") + "<VendorRef name=\"Bolt Co\" />",
                "<DocNumber>PO-3</DocNumber>" + ItemLine("MUG-1", 1, 2m));

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PO-1", "PO-2" }, company.Store["PurchaseOrder"].Select(o => (string)o["DocNumber"]));
            Assert.Equal("2", (string)company.Store["PurchaseOrder"][0]["CustomField"][0]["DefinitionId"]);
            Assert.Equal((string)_teapot["Id"], Ref(company.Store["PurchaseOrder"][0]["Line"][0], "ItemBasedExpenseLineDetail", "ItemRef"));
            Assert.Equal("Either VendorRef must be provided with the vendor id, or VendorRef name attribute must be provided for lookup.", Records(orders.FailFile).Single().Errors().Single());

            var billExport = new DownloadBills();
            var orderExport = new DownloadPurchaseOrders();
            Assert.Equal(ResultCode.Success, Export(billExport, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Success, Export(orderExport, SignedIn()).Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "B-1", "B-2" }, Records(billExport.OutputFile).Select(b => b.Field("DocNumber")));
            Assert.Equal(new[] { "12.5", null }, Records(orderExport.OutputFile).Select(o => o.Field("Line/ItemBasedExpenseLineDetail/UnitPrice")));

            run = Export(billExport, WrongToken());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your auth token for QuickBooks is no longer valid"));
            run = Export(orderExport, OtherCompany());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("ApplicationAuthorizationFailed"));
        }

        [Fact]
        public void ImportBillsAndPurchaseOrdersWithoutANumberAreRefusedOnlyWhenCustomTransactionNumbersAreOn()
        {
            var company = Company();
            company.Add("Vendor", new { DisplayName = "Bolt Co" });
            company.Add("Account", new { Name = "Office Supplies" });
            var record = AccountLine("Office Supplies", 8m, "Ann's Cafe") + "<VendorRef name=\"Bolt Co\" />";
            var bills = new UploadBills();
            var orders = new UploadPurchaseOrders();

            Import(bills, SignedIn(), record);
            Import(orders, SignedIn(), record);
            Assert.Equal("DocNumber is required when Custom Transaction Numbers is switched on in QuickBooks.", Records(bills.FailFile).Single().Errors().Single());
            Assert.Equal("DocNumber is required when Custom Transaction Numbers is switched on in QuickBooks.", Records(orders.FailFile).Single().Errors().Single());

            company.Preferences["SalesFormsPrefs"]["CustomTxnNumbers"] = false;
            Import(bills, SignedIn(), record);
            Import(orders, SignedIn(), record);
            Assert.Single(company.Store["Bill"]);
            Assert.Single(company.Store["PurchaseOrder"]);
        }

        [Fact]
        public void ImportPaymentsResolvesCustomersAndAccountsAndKeepsTheRefusedOnesThenExportsThem()
        {
            var company = Company();
            var undeposited = company.Add("Account", new { Name = "Undeposited Funds" });
            var cash = company.Add("PaymentMethod", new { Name = "Cash" });
            var import = new UploadPayments();

            var run = Import(import, SignedIn(),
                "<CustomerRef name=\"Ann's Cafe\" /><DepositToAccountRef name=\"Undeposited Funds\" /><PaymentMethodRef name=\"Cash\" /><TotalAmt>20</TotalAmt>",
                $"<CustomerRef>{_ann["Id"]}</CustomerRef><TotalAmt>5.25</TotalAmt>",
                "<TotalAmt>7</TotalAmt>",
                "<CustomerRef name=\"Ann's Cafe\" />");

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var payments = company.Store["Payment"];
            Assert.Equal(new[] { 20m, 5.25m }, payments.Select(p => (decimal)p["TotalAmt"]));
            Assert.Equal(new[] { (string)_ann["Id"], (string)_ann["Id"] }, payments.Select(p => (string)p["CustomerRef"]["value"]));
            Assert.Equal(new[] { (string)undeposited["Id"], (string)cash["Id"] }, new[] { (string)payments[0]["DepositToAccountRef"]["value"], (string)payments[0]["PaymentMethodRef"]["value"] });
            var failed = Records(import.FailFile);
            Assert.Equal("Either CustomerRef must be provided with the customer id, or CustomerRef name attribute must contain the customer's display name for lookup.", failed[0].Errors().Single());
            Assert.StartsWith("Required param missing, need to supply the required value for the API: Required parameter TotalAmt is missing in the request Element: TotalAmt", failed[1].Errors().Single());

            var export = new DownloadPayments();
            run = Export(export, SignedIn());
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "20", "5.25" }, Records(export.OutputFile).Select(p => p.Field("TotalAmt")));

            run = Export(export, WrongToken());
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Your auth token for QuickBooks is no longer valid"));
        }
    }
}
