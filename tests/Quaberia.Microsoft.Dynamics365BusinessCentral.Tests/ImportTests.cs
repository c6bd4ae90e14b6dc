using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Microsoft.Dynamics365BusinessCentral.Tests.BusinessCentralCompany;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportCustomersVendorsAndItemsUpdateThoseFoundCreateTheRestWithWhatTheyReferToAndRefuseUnknownCodesAndTooLongNumbers()
        {
            var company = Start();
            var net30 = company.Add("paymentTerms", new { code = "30D", displayName = "Net 30 days" });
            var bank = company.Add("paymentMethods", new { code = "BANK", displayName = "Bank transfer" });
            var mugs = company.Add("itemCategories", new { code = "MUGS", displayName = "Mugs" });
            var acme = company.Add("customers", new { number = "C0001", displayName = "Acme", email = "buy@acme.test" });
            var clay = company.Add("vendors", new { number = "V0001", displayName = "Clay Works" });
            var mug = company.Add("items", new { number = "1000", displayName = "Mug" });
            var pointer = SignedIn();
            var customers = new ImportCustomers
            {
                ConnectionPointer = pointer,
                MatchFields = new List<TraderMatchFieldsEnum> { TraderMatchFieldsEnum.Email },
                InputFile = NewFile("ImportCustomers", "customers.xml", "<Customers>" +
                    "<Customer><DisplayName>Acme Trading</DisplayName><Email>buy@acme.test</Email><PaymentTerm><Code>30D</Code></PaymentTerm></Customer>" +
                    "<Customer><DisplayName>Bolt Supplies</DisplayName><Email>bolt@shop.test</Email></Customer>" +
                    "<Customer><DisplayName>Cup Co</DisplayName><PaymentTerm><Code>90D</Code></PaymentTerm></Customer>" +
                    "<Customer><Number>C000000000000000000000001</Number><DisplayName>Long Number Ltd</DisplayName></Customer></Customers>"),
                SuccessFile = NewFile("ImportCustomers", "success.xml"),
                FailFile = NewFile("ImportCustomers", "fail.xml")
            };
            var vendors = new ImportVendors
            {
                ConnectionPointer = pointer,
                InputFile = NewFile("ImportVendors", "vendors.xml", "<Vendors>" +
                    "<Vendor><Number>V0001</Number><DisplayName>Clay Works Ltd</DisplayName><PaymentMethod><Code>BANK</Code></PaymentMethod></Vendor>" +
                    "<Vendor><Number>V0002</Number><DisplayName>Glaze Ltd</DisplayName></Vendor>" +
                    "<Vendor><Number>V0003</Number><DisplayName>Kiln Ltd</DisplayName><PaymentMethod><Code>CHEQUE</Code></PaymentMethod></Vendor></Vendors>"),
                SuccessFile = NewFile("ImportVendors", "success.xml"),
                FailFile = NewFile("ImportVendors", "fail.xml")
            };
            var items = new ImportItems
            {
                ConnectionPointer = pointer,
                AutoCreateItemCategories = true,
                InputFile = NewFile("ImportItems", "items.xml", "<Items>" +
                    "<Item><Number>1000</Number><DisplayName>Blue mug</DisplayName><ItemCategory><Code>MUGS</Code></ItemCategory>" +
                    "<DefaultDimensions><DefaultDimension><DimensionCode>AREA</DimensionCode><DimensionValueCode>NORTH</DimensionValueCode></DefaultDimension></DefaultDimensions></Item>" +
                    "<Item><Number>1001</Number><DisplayName>Teapot</DisplayName><ItemCategory><Code>POTS</Code><DisplayName>Teapots</DisplayName></ItemCategory></Item>" +
                    "<Item><Number>1002</Number><DisplayName>Saucer</DisplayName><ItemCategoryCode>PLATES</ItemCategoryCode></Item></Items>"),
                SuccessFile = NewFile("ImportItems", "success.xml"),
                FailFile = NewFile("ImportItems", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bc-import-customers-vendors-items", null, customers, vendors, items);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "C0001 Acme Trading " + net30["id"], "C1001 Bolt Supplies " }, company.Store["customers"].Select(c => $"{c["number"]} {c["displayName"]} {c["paymentTermsId"]}"));
            Assert.Equal(new[] { "C0001", "C1001" }, Records(customers.SuccessFile).Select(c => c.Value("Number")));
            Assert.Equal((string)acme["id"], Records(customers.SuccessFile)[0].Value("Id"));
            Assert.Equal(new[] { "No payment term was found where (code eq '90D')", "The length of the number 'C000000000000000000000001' is 25, but it must be less than or equal to 20 characters." },
                Records(customers.FailFile).Select(c => c.Value("Errors/Error/Message")));
            Assert.Equal(new[] { "V0001 Clay Works Ltd " + bank["id"], "V0002 Glaze Ltd " }, company.Store["vendors"].Select(v => $"{v["number"]} {v["displayName"]} {v["paymentMethodId"]}"));
            Assert.Equal("No payment method was found where (code eq 'CHEQUE')", Records(vendors.FailFile).Single().Value("Errors/Error/Message"));
            var pots = company.Store["itemCategories"].Single(c => (string)c["code"] == "POTS");
            Assert.Equal(new[] { $"1000 Blue mug {mugs["id"]} MUGS", $"1001 Teapot {pots["id"]} POTS" }, company.Store["items"].Select(i => $"{i["number"]} {i["displayName"]} {i["itemCategoryId"]} {i["itemCategoryCode"]}"));
            Assert.Equal("AREA NORTH", company.LinesOf("items", mug).Select(d => $"{d["dimensionCode"]} {d["dimensionValueCode"]}").Single());
            Assert.Equal(new[] { "1000 AREA", "1001 " }, Records(items.SuccessFile).Select(i => $"{i.Value("Number")} {i.Value("DefaultDimensions/DefaultDimension/DimensionCode")}"));
            Assert.Equal("The itemCategory 'PLATES' does not exist.", Records(items.FailFile).Single().Value("Errors/Error/Message"));
        }

        [Fact]
        public void ImportItemsSendsADefaultDimensionValueGivenOnlyAsANestedValue()
        {
            var company = Start();
            var mug = company.Add("items", new { number = "1000", displayName = "Mug" });
            var items = new ImportItems
            {
                ConnectionPointer = SignedIn(),
                InputFile = NewFile("ImportItemsNestedValue", "items.xml", "<Items><Item><Number>1000</Number><DisplayName>Mug</DisplayName>" +
                    "<DefaultDimensions><DefaultDimension><Dimension><Code>AREA</Code></Dimension><DimensionValue><Code>SOUTH</Code></DimensionValue></DefaultDimension></DefaultDimensions></Item></Items>"),
                SuccessFile = NewFile("ImportItemsNestedValue", "success.xml"),
                FailFile = NewFile("ImportItemsNestedValue", "fail.xml")
            };

            WorkflowHost.SaveAndRun("bc-import-items-nested-value", null, items);

            Assert.Equal("AREA SOUTH", company.LinesOf("items", mug).Select(d => $"{d["dimensionCode"]} {d["dimensionValueCode"]}").Single());
        }

        [Fact]
        public void ImportSalesDocumentsMatchOrCreateTheirCustomersAndItemsThenShipInvoicePostOrSendThemAndRefuseUnknownOnesAndRepeats()
        {
            var company = Start();
            company.Add("customers", new { number = "C0001", displayName = "Acme Trading", email = "buy@acme.test" });
            company.Add("items", new { number = "1000", displayName = "Blue mug" });
            company.Add("items", new { number = "1001", displayName = "Teapot" });
            company.Add("accounts", new { number = "4000", displayName = "Sales" });
            var order = company.Add("salesOrders", new { customerNumber = "C0001" });
            company.Add("salesOrderLines", new { lineObjectNumber = "1000", quantity = 1m, unitPrice = 5m }, order, "salesOrders");
            var pointer = SignedIn();
            var orders = new ImportSalesOrders
            {
                ConnectionPointer = pointer, AutoShipAndInvoice = true, AutoCreateCustomers = true, MatchFields = new List<TraderMatchFieldsEnum> { TraderMatchFieldsEnum.Email },
                InputFile = NewFile("ImportSalesOrders", "orders.xml", "<SalesOrders>" +
                    "<SalesOrder><Number>S-ORD1001</Number><SalesOrderLines><SalesOrderLine><Item><Number>1000</Number></Item><Quantity>3</Quantity><UnitPrice>5</UnitPrice></SalesOrderLine></SalesOrderLines></SalesOrder>" +
                    "<SalesOrder><ExternalDocumentNumber>WEB-2</ExternalDocumentNumber><Customer><DisplayName>Dot Cafe</DisplayName><Email>hi@dot.test</Email></Customer>" +
                    "<SalesOrderLines><SalesOrderLine><LineType>Item</LineType><LineObjectNumber>1001</LineObjectNumber><Quantity>2</Quantity><UnitPrice>20</UnitPrice></SalesOrderLine></SalesOrderLines></SalesOrder>" +
                    "<SalesOrder><CustomerNumber>C0001</CustomerNumber><SalesOrderLines><SalesOrderLine><Item><Number>9999</Number></Item><Quantity>1</Quantity></SalesOrderLine></SalesOrderLines></SalesOrder></SalesOrders>"),
                SuccessFile = NewFile("ImportSalesOrders", "success.xml"),
                FailFile = NewFile("ImportSalesOrders", "fail.xml")
            };
            var invoices = new ImportSalesInvoices
            {
                ConnectionPointer = pointer, AutoPost = true,
                InputFile = NewFile("ImportSalesInvoices", "invoices.xml", "<SalesInvoices>" +
                    "<SalesInvoice><CustomerNumber>C0001</CustomerNumber><SalesInvoiceLines><SalesInvoiceLine><Item><Number>1000</Number></Item><Quantity>4</Quantity><UnitPrice>5</UnitPrice></SalesInvoiceLine></SalesInvoiceLines></SalesInvoice>" +
                    "<SalesInvoice><CustomerNumber>C0001</CustomerNumber><ExternalDocumentNumber>EMPTY</ExternalDocumentNumber></SalesInvoice>" +
                    "<SalesInvoice><CustomerNumber>C9999</CustomerNumber></SalesInvoice></SalesInvoices>"),
                SuccessFile = NewFile("ImportSalesInvoices", "success.xml"),
                FailFile = NewFile("ImportSalesInvoices", "fail.xml")
            };
            var quotes = new ImportSalesQuotes
            {
                ConnectionPointer = pointer, AutoSend = true,
                InputFile = NewFile("ImportSalesQuotes", "quotes.xml", "<SalesQuotes>" +
                    "<SalesQuote><ExternalId>Q-1</ExternalId><CustomerNumber>C0001</CustomerNumber><SalesQuoteLines><SalesQuoteLine><Item><Number>1001</Number></Item><Quantity>1</Quantity><UnitPrice>20</UnitPrice></SalesQuoteLine></SalesQuoteLines></SalesQuote>" +
                    "<SalesQuote><ExternalId>Q-2</ExternalId><Customer><Email>buy@acme.test</Email></Customer></SalesQuote></SalesQuotes>"),
                SuccessFile = NewFile("ImportSalesQuotes", "success.xml"),
                FailFile = NewFile("ImportSalesQuotes", "fail.xml")
            };
            var creditMemos = new ImportSalesCreditMemos
            {
                ConnectionPointer = pointer, AutoPost = true, AutoSend = true,
                InputFile = NewFile("ImportSalesCreditMemos", "credit-memos.xml", "<SalesCreditMemos>" +
                    "<SalesCreditMemo><CustomerNumber>C0001</CustomerNumber><SalesCreditMemoLines><SalesCreditMemoLine><Account><Number>4000</Number></Account><Quantity>1</Quantity><UnitPrice>10</UnitPrice></SalesCreditMemoLine></SalesCreditMemoLines></SalesCreditMemo>" +
                    "<SalesCreditMemo><CustomerNumber>C0001</CustomerNumber><SalesCreditMemoLines><SalesCreditMemoLine><Account><Number>9999</Number></Account></SalesCreditMemoLine></SalesCreditMemoLines></SalesCreditMemo></SalesCreditMemos>"),
                SuccessFile = NewFile("ImportSalesCreditMemos", "success.xml"),
                FailFile = NewFile("ImportSalesCreditMemos", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bc-import-sales-documents", null, orders, invoices, creditMemos);
            var quotesWorkflow = WorkflowHost.Save("bc-import-sales-quotes", quotes);
            var quotesRun = WorkflowHost.Run(quotesWorkflow);

            Assert.All(run.Workflow.Tasks.Concat(quotesRun.Workflow.Tasks), t => Assert.Equal(ResultCode.Success, t.LastResult));
            // Both orders were shipped and invoiced in full, the first after its line was raised to 3.
            Assert.Empty(company.Store["salesOrders"]);
            Assert.Equal(new[] { "S-SHPT1001 C0001 S-ORD1001 1000:3", "S-SHPT1002 C1001 S-ORD1002 1001:2" }, company.Store["salesShipments"].Select(s => $"{s["number"]} {s["customerNumber"]} {s["orderNumber"]} {Lines(company, "salesShipments", s)}"));
            Assert.Equal("Dot Cafe hi@dot.test", company.Store["customers"].Where(c => (string)c["number"] == "C1001").Select(c => $"{c["displayName"]} {c["email"]}").Single());
            Assert.Equal("No item was found where (number eq '9999')", Records(orders.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal(new[] { "S-INV1001 Open 15", "S-INV1002 Open 40", "S-INV1003 Open 20", "S-INV1004 Draft 0" }, company.Store["salesInvoices"].Select(i => $"{i["number"]} {i["status"]} {(decimal?)i["totalAmountExcludingTax"] ?? 0:0}"));
            Assert.Contains(run.Log.Warnings, w => w == "The sales invoice with Number 'S-INV1004' could not be posted: Application_DialogException: There is nothing to post.");
            Assert.Equal("The customer 'C9999' does not exist.", Records(invoices.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal(new[] { "S-QUO1001 Sent 1001:1" }, company.Store["salesQuotes"].Select(q => $"{q["number"]} {q["status"]} {Lines(company, "salesQuotes", q)}"));
            Assert.Equal(new[] { "S-CR1001 Open 10" }, company.Store["salesCreditMemos"].Select(c => $"{c["number"]} {c["status"]} {(decimal)c["totalAmountExcludingTax"]:0}"));
            Assert.Equal("No account was found where (number eq '9999')", Records(creditMemos.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal("Unable to look up the customer, please ensure at least one key field is specified.", Records(quotes.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal(new[] { "salesCreditMemos S-CR1001", "salesQuotes S-QUO1001" }, company.Store["sentDocuments"].Select(d => $"{d["list"]} {d["number"]}"));

            // The same workflow run again takes the quote it made as done already.
            run = WorkflowHost.Run(quotesWorkflow);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "The sales quote with ExternalId 'Q-1' has already been processed.", "Unable to look up the customer, please ensure at least one key field is specified." }, Records(quotes.FailFile).Select(q => q.Value("Errors/Error/Message")));
            Assert.Single(company.Store["salesQuotes"]);
        }

        [Fact]
        public void ImportPurchaseDocumentsMatchOrCreateTheirVendorsThenReceiveInvoiceOrPostThemAndRefuseUnknownVendorsAndItems()
        {
            var company = Start();
            company.Add("vendors", new { number = "V0001", displayName = "Clay Works", email = "sales@clay.test" });
            company.Add("items", new { number = "1000", displayName = "Blue mug" });
            company.Add("accounts", new { number = "5000", displayName = "Purchases" });
            company.Add("paymentTerms", new { code = "30D", displayName = "Net 30 days" });
            var pointer = SignedIn();
            var orders = new ImportPurchaseOrders
            {
                ConnectionPointer = pointer, AutoReceiveAndInvoice = true, AutoCreateVendors = true, AutoCreateItems = true, MatchFields = new List<TraderMatchFieldsEnum> { TraderMatchFieldsEnum.Email },
                InputFile = NewFile("ImportPurchaseOrders", "orders.xml", "<PurchaseOrders>" +
                    "<PurchaseOrder><Vendor><Email>sales@clay.test</Email></Vendor><PaymentTerm><Code>30D</Code></PaymentTerm>" +
                    "<PurchaseOrderLines><PurchaseOrderLine><Item><Number>1000</Number></Item><Quantity>12</Quantity><DirectUnitCost>2</DirectUnitCost></PurchaseOrderLine></PurchaseOrderLines></PurchaseOrder>" +
                    "<PurchaseOrder><Vendor><DisplayName>Glaze Ltd</DisplayName><Email>hello@glaze.test</Email></Vendor>" +
                    "<PurchaseOrderLines><PurchaseOrderLine><Item><Number>2000</Number><DisplayName>Glaze pot</DisplayName></Item><Quantity>3</Quantity><DirectUnitCost>7</DirectUnitCost></PurchaseOrderLine></PurchaseOrderLines></PurchaseOrder>" +
                    "<PurchaseOrder><VendorNumber>V0001</VendorNumber><ShipmentMethod><Code>SHIP</Code></ShipmentMethod></PurchaseOrder></PurchaseOrders>"),
                SuccessFile = NewFile("ImportPurchaseOrders", "success.xml"),
                FailFile = NewFile("ImportPurchaseOrders", "fail.xml")
            };
            var invoices = new ImportPurchaseInvoices
            {
                ConnectionPointer = pointer, AutoPost = true,
                InputFile = NewFile("ImportPurchaseInvoices", "invoices.xml", "<PurchaseInvoices>" +
                    "<PurchaseInvoice><VendorNumber>V0001</VendorNumber><PurchaseInvoiceLines><PurchaseInvoiceLine><Account><Number>5000</Number></Account><Quantity>1</Quantity><UnitCost>40</UnitCost></PurchaseInvoiceLine></PurchaseInvoiceLines></PurchaseInvoice>" +
                    "<PurchaseInvoice><VendorNumber>V0001</VendorNumber><PurchaseInvoiceLines><PurchaseInvoiceLine><LineObjectNumber>1000</LineObjectNumber><Quantity>2</Quantity><UnitCost>2</UnitCost></PurchaseInvoiceLine></PurchaseInvoiceLines></PurchaseInvoice>" +
                    "<PurchaseInvoice><VendorNumber>V0009</VendorNumber></PurchaseInvoice></PurchaseInvoices>"),
                SuccessFile = NewFile("ImportPurchaseInvoices", "success.xml"),
                FailFile = NewFile("ImportPurchaseInvoices", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bc-import-purchase-documents", null, orders, invoices);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Empty(company.Store["purchaseOrders"]);
            Assert.Equal(new[] { "P-RCPT1001 V0001 1000:12", "P-RCPT1002 V1001 2000:3" }, company.Store["purchaseReceipts"].Select(r => $"{r["number"]} {r["vendorNumber"]} {Lines(company, "purchaseReceipts", r)}"));
            Assert.Equal("Glaze Ltd Glaze pot", $"{company.Store["vendors"].Single(v => (string)v["number"] == "V1001")["displayName"]} {company.Store["items"].Single(i => (string)i["number"] == "2000")["displayName"]}");
            Assert.Equal("No shipment method was found where (code eq 'SHIP')", Records(orders.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal(new[] { "P-INV1001 Open 24", "P-INV1002 Open 21", "P-INV1003 Open 40", "P-INV1004 Open 4" }, company.Store["purchaseInvoices"].Select(i => $"{i["number"]} {i["status"]} {(decimal)i["totalAmountExcludingTax"]:0}"));
            Assert.Equal("The vendor 'V0009' does not exist.", Records(invoices.FailFile).Single().Value("Errors/Error/Message"));
            Assert.Equal(new[] { "P-INV1003", "P-INV1004" }, Records(invoices.SuccessFile).Select(i => i.Value("Number")));
        }

        [Fact]
        public void ImportJournalsAddOrUpdateTheirLinesAndPostThoseThatBalanceAndRefuseUnknownAccounts()
        {
            var company = Start();
            company.Add("accounts", new { number = "1100", displayName = "Bank" });
            company.Add("accounts", new { number = "4000", displayName = "Sales" });
            var general = company.Add("journals", new { code = "GENERAL", displayName = "General" });
            company.Add("journalLines", new { lineNumber = 10000, accountNumber = "1100", amount = 50m, description = "Takings" }, general, "journals");
            var import = new ImportJournals
            {
                ConnectionPointer = SignedIn(), AutoPost = true,
                InputFile = NewFile("ImportJournals", "journals.xml", "<Journals>" +
                    "<Journal><Code>GENERAL</Code><JournalLines>" +
                    "<JournalLine><LineNumber>10000</LineNumber><Amount>80</Amount><PostingDate>2024-03-01T00:00:00</PostingDate><DocumentNumber>G1</DocumentNumber></JournalLine>" +
                    "<JournalLine><Account><Number>4000</Number></Account><Amount>-80</Amount><PostingDate>2024-03-01T00:00:00</PostingDate><DocumentNumber>G1</DocumentNumber><Description>Takings</Description></JournalLine></JournalLines></Journal>" +
                    "<Journal><Code>CASH</Code><DisplayName>Cash</DisplayName><JournalLines><JournalLine><AccountNumber>1100</AccountNumber><Amount>15</Amount></JournalLine></JournalLines></Journal>" +
                    "<Journal><Code>SUNDRY</Code><JournalLines><JournalLine><Account><Number>9999</Number></Account><Amount>5</Amount></JournalLine></JournalLines></Journal></Journals>"),
                SuccessFile = NewFile("ImportJournals", "success.xml"),
                FailFile = NewFile("ImportJournals", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bc-import-journals", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            // GENERAL balanced and was posted; CASH does not balance, so its line waits in the journal.
            Assert.Equal(new[] { "1100 80 G1", "4000 -80 G1" }, company.Store["generalLedgerEntries"].Select(e => $"{e["accountNumber"]} {(decimal)e["amount"]:0} {e["documentNumber"]}"));
            Assert.Equal(new[] { "CASH 1100 15" }, company.Store["journalLines"].Select(l => $"{company.Find("journals", (string)l["_parent"])["code"]} {l["accountNumber"]} {(decimal)l["amount"]:0}"));
            Assert.Contains(run.Log.Warnings, w => w == "Failed to post the journal with Code 'CASH': Application_DialogException: The journal lines do not balance: they add up to 15.");
            Assert.Equal(new[] { "GENERAL", "CASH" }, Records(import.SuccessFile).Select(j => j.Value("Code")));
            Assert.Equal("SUNDRY No account was found where (number eq '9999')", Records(import.FailFile).Select(j => $"{j.Value("Code")} {j.Value("Errors/Error/Message")}").Single());
            Assert.DoesNotContain(company.Store["journals"], j => (string)j["code"] == "SUNDRY");
        }

        /// <summary>A document's lines in the stand-in, as item or account number:quantity.</summary>
        static string Lines(BusinessCentralApi.BusinessCentralStandIn company, string list, Newtonsoft.Json.Linq.JObject document) => string.Join(",", company.LinesOf(list, document).Select(l => $"{l["lineObjectNumber"]}:{(decimal)l["quantity"]:0}"));
    }
}
