using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks;
using Quaberia.Microsoft.Dynamics365BusinessCentral.UI;
using Quaberia.Tests.Shared;
using Xunit;
using static BusinessCentralApi.BusinessCentralStandIn;
using static Quaberia.Microsoft.Dynamics365BusinessCentral.Tests.BusinessCentralCompany;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tests
{
    public class ExportTests
    {
        [Fact]
        public void ExportCustomersVendorsAndItemsTakeThoseChangedSinceTheLastRunOrAllPageByPageWithWhatTheyReferToAfterRenewingTheTokenAndABadFilterOrExpiredTokenIsRefused()
        {
            var company = Start();
            var net30 = company.Add("paymentTerms", new { code = "30D", displayName = "Net 30 days" });
            var mugs = company.Add("itemCategories", new { code = "MUGS", displayName = "Mugs" });
            Modified(company.Add("customers", new { number = "C0001", displayName = "Old Co" }), "2024-01-01T09:00:00.000Z");
            Modified(company.Add("customers", new { number = "C0002", displayName = "Acme Trading", email = "buy@acme.test", paymentTermsId = (string)net30["id"] }), "2024-03-01T10:00:00.000Z");
            Modified(company.Add("customers", new { number = "C0003", displayName = "Bolt Supplies" }), "2024-03-02T11:30:00.000Z");
            company.Add("vendors", new { number = "V0001", displayName = "Clay Works" });
            company.Add("vendors", new { number = "V0002", displayName = "Glaze Ltd" });
            var mug = company.Add("items", new { number = "1000", displayName = "Blue mug", itemCategoryId = (string)mugs["id"] });
            company.Add("defaultDimensions", new { dimensionCode = "AREA", dimensionValueCode = "NORTH" }, mug, "items");
            company.Add("items", new { number = "1001", displayName = "Teapot" });
            var pointer = SignedIn(accessTokenLapsed: true);
            var signedInWith = Saved(pointer).RefreshToken;
            var customers = new ExportCustomers { ConnectionPointer = pointer, OutputFile = NewFile("ExportCustomers", "customers.xml"), ExportPaymentTerms = true };
            customers.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            var vendors = new ExportVendors { ConnectionPointer = pointer, OutputFile = NewFile("ExportVendors", "vendors.xml"), PageSize = 1 };
            vendors.ExportSettings.ExportType = Objects.ExportTypeEnum.All;
            var items = new ExportItems { ConnectionPointer = pointer, OutputFile = NewFile("ExportItems", "items.xml"), ExportItemCategories = true, ExportDefaultDimensions = true };

            var run = WorkflowHost.SaveAndRun("bc-export-customers-vendors-items", null, customers, vendors, items);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "C0002 Acme Trading 30D", "C0003 Bolt Supplies " }, Records(customers.OutputFile).Select(c => $"{c.Value("Number")} {c.Value("DisplayName")} {c.Value("PaymentTerm/Code")}"));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            Assert.Equal(new[] { "V0001", "V0002" }, Records(vendors.OutputFile).Select(v => v.Value("Number")));
            Assert.Contains(company.Requests, r => r.Path.EndsWith("/vendors") && r.Query["$skip"] == "1" && r.Query["$top"] == "1");
            Assert.Equal(new[] { "1000 MUGS AREA", "1001  " }, Records(items.OutputFile).Select(i => $"{i.Value("Number")} {i.Value("ItemCategory/Code")} {i.Value("DefaultDimensions/DefaultDimension/DimensionCode")}"));
            // The lapsed token was renewed once, and the new pair kept with the connection.
            Assert.Single(company.Requests, r => r.Path == "/common/oauth2/token");
            Assert.NotEqual(signedInWith, Saved(pointer).RefreshToken);
            Assert.True(Saved(pointer).AccessTokenExpiry > DateTime.Now.AddMinutes(55));

            customers.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "colour eq 'red'");
            vendors.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "number eq");
            run = WorkflowHost.SaveAndRun("bc-export-bad-filters", null, customers, vendors);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("Could not find a property named 'colour'."));
            Assert.Contains(run.Log.Errors, e => e.Contains("Syntax error: the expression ends too early."));

            company.ExpireAccessTokens();
            items.ConnectionPointer = SignedIn();
            company.ExpireAccessTokens();
            run = WorkflowHost.SaveAndRun("bc-export-expired-token", null, items);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unauthorized: The credentials provided are incorrect"));

            items.ConnectionPointer = SignedIn(accessTokenLapsed: true, otherRefreshToken: "refresh-of-another-sign-in");
            run = WorkflowHost.SaveAndRun("bc-export-wrong-refresh-token", null, items);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to get a token from Dynamics 365 Business Central: invalid_grant"));
        }

        [Fact]
        public void ExportCodeListsAndAccountsTakeThoseTheFilterSelectsAndAnUnknownFieldIsRefused()
        {
            var company = Start();
            company.Add("itemCategories", new { code = "MUGS", displayName = "Mugs" });
            company.Add("itemCategories", new { code = "POTS", displayName = "Teapots" });
            company.Add("paymentMethods", new { code = "BANK", displayName = "Bank transfer" });
            company.Add("paymentMethods", new { code = "CASH", displayName = "Cash" });
            company.Add("paymentTerms", new { code = "14D", displayName = "Net 14 days" });
            company.Add("paymentTerms", new { code = "30D", displayName = "Net 30 days" });
            company.Add("shipmentMethods", new { code = "COLLECT", displayName = "Collected" });
            company.Add("shipmentMethods", new { code = "POST", displayName = "By post" });
            company.Add("taxGroups", new { code = "STANDARD", displayName = "Standard rate" });
            company.Add("taxGroups", new { code = "ZERO", displayName = "Zero rate" });
            company.Add("accounts", new { number = "1100", displayName = "Bank", category = "Assets" });
            company.Add("accounts", new { number = "4000", displayName = "Sales", category = "Income" });
            company.Add("accounts", new { number = "5000", displayName = "Purchases", category = "CostOfGoodsSold" });
            var pointer = SignedIn();
            var tasks = new BaseDynamics365BusinessCentralTask[]
            {
                new ExportItemCategories { ConnectionPointer = pointer, OutputFile = NewFile("ExportItemCategories", "item-categories.xml") },
                new ExportPaymentMethods { ConnectionPointer = pointer, OutputFile = NewFile("ExportPaymentMethods", "payment-methods.xml") },
                new ExportPaymentTerms { ConnectionPointer = pointer, OutputFile = NewFile("ExportPaymentTerms", "payment-terms.xml"), Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "code ne '14D'") },
                new ExportShipmentMethods { ConnectionPointer = pointer, OutputFile = NewFile("ExportShipmentMethods", "shipment-methods.xml") },
                new ExportTaxGroups { ConnectionPointer = pointer, OutputFile = NewFile("ExportTaxGroups", "tax-groups.xml"), Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "startswith(displayName,'zero') or code eq 'STANDARD'") },
                new ExportAccounts { ConnectionPointer = pointer, OutputFile = NewFile("ExportAccounts", "accounts.xml"), Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "category eq 'Income' or number ge '5000'") }
            };

            var run = WorkflowHost.SaveAndRun("bc-export-code-lists", null, tasks);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "MUGS Mugs", "POTS Teapots" }, Records(((ExportItemCategories)tasks[0]).OutputFile).Select(c => $"{c.Value("Code")} {c.Value("DisplayName")}"));
            Assert.Equal(new[] { "BANK", "CASH" }, Records(((ExportPaymentMethods)tasks[1]).OutputFile).Select(c => c.Value("Code")));
            Assert.Equal(new[] { "30D Net 30 days" }, Records(((ExportPaymentTerms)tasks[2]).OutputFile).Select(c => $"{c.Value("Code")} {c.Value("DisplayName")}"));
            Assert.Equal(new[] { "COLLECT", "POST" }, Records(((ExportShipmentMethods)tasks[3]).OutputFile).Select(c => c.Value("Code")));
            Assert.Equal(new[] { "STANDARD", "ZERO" }, Records(((ExportTaxGroups)tasks[4]).OutputFile).Select(c => c.Value("Code")));
            Assert.Equal(new[] { "4000 Sales", "5000 Purchases" }, Records(((ExportAccounts)tasks[5]).OutputFile).Select(c => $"{c.Value("Number")} {c.Value("DisplayName")}"));

            foreach (dynamic task in tasks)
            {
                task.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "blocked eq false");
            }
            run = WorkflowHost.SaveAndRun("bc-export-code-lists-unknown-field", null, tasks);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Equal(6, run.Log.Errors.Count(e => e.Contains("BadRequest: Could not find a property named 'blocked'.")));
        }

        [Fact]
        public void ExportDocumentsPaymentsAndJournalsWithTheirLinesAndTheirCustomersOrVendorsAndAMalformedFilterIsRefused()
        {
            var company = Start();
            company.Add("customers", new { number = "C0001", displayName = "Acme Trading" });
            company.Add("customers", new { number = "C0002", displayName = "Bolt Supplies" });
            company.Add("vendors", new { number = "V0001", displayName = "Clay Works" });
            company.Add("items", new { number = "1000", displayName = "Blue mug" });
            company.Add("items", new { number = "1001", displayName = "Teapot" });
            company.Add("accounts", new { number = "1100", displayName = "Bank" });
            company.Add("accounts", new { number = "4000", displayName = "Sales" });
            foreach (var (list, lines, customer) in new[] { ("salesOrders", "salesOrderLines", "C0001"), ("salesOrders", "salesOrderLines", "C0002"), ("salesInvoices", "salesInvoiceLines", "C0001"), ("salesInvoices", "salesInvoiceLines", "C0002"),
                ("salesQuotes", "salesQuoteLines", "C0001"), ("salesQuotes", "salesQuoteLines", "C0002"), ("salesCreditMemos", "salesCreditMemoLines", "C0001"), ("salesCreditMemos", "salesCreditMemoLines", "C0002"), ("salesShipments", "salesShipmentLines", "C0001"), ("salesShipments", "salesShipmentLines", "C0002") })
            {
                var document = company.Add(list, new { customerNumber = customer });
                company.Add(lines, new { lineObjectNumber = "1000", quantity = 2m, unitPrice = 5m }, document, list);
                company.Add(lines, new { lineObjectNumber = "1001", quantity = 1m, unitPrice = 20m }, document, list);
            }
            foreach (var (list, lines) in new[] { ("purchaseOrders", "purchaseOrderLines"), ("purchaseInvoices", "purchaseInvoiceLines"), ("purchaseReceipts", "purchaseReceiptLines") })
            {
                for (var i = 0; i < 2; i++)
                {
                    var document = company.Add(list, new { vendorNumber = "V0001" });
                    company.Add(lines, new { lineObjectNumber = "1000", quantity = 12m, directUnitCost = 2m }, document, list);
                }
            }
            company.Add("customerPayments", new { customerNumber = "C0001", amount = 30m });
            company.Add("customerPayments", new { customerNumber = "C0002", amount = 45m });
            company.Add("vendorPayments", new { vendorNumber = "V0001", amount = 24m });
            company.Add("vendorPayments", new { vendorNumber = "V0001", amount = 12m });
            var general = company.Add("journals", new { code = "GENERAL", displayName = "General" });
            company.Add("journalLines", new { accountNumber = "1100", amount = 100m, description = "Takings" }, general, "journals");
            company.Add("journalLines", new { accountNumber = "4000", amount = -100m, description = "Takings" }, general, "journals");
            company.Add("journals", new { code = "CASH", displayName = "Cash" });
            var pointer = SignedIn();
            var tasks = new BaseDynamics365BusinessCentralTask[]
            {
                new ExportSalesOrders { ConnectionPointer = pointer, OutputFile = NewFile("ExportSalesOrders", "orders.xml"), ExportCustomers = true },
                new ExportSalesInvoices { ConnectionPointer = pointer, OutputFile = NewFile("ExportSalesInvoices", "invoices.xml") },
                new ExportSalesQuotes { ConnectionPointer = pointer, OutputFile = NewFile("ExportSalesQuotes", "quotes.xml") },
                new ExportSalesCreditMemos { ConnectionPointer = pointer, OutputFile = NewFile("ExportSalesCreditMemos", "credit-memos.xml") },
                new ExportSalesShipments { ConnectionPointer = pointer, OutputFile = NewFile("ExportSalesShipments", "shipments.xml"), ExportCustomers = true },
                new ExportPurchaseOrders { ConnectionPointer = pointer, OutputFile = NewFile("ExportPurchaseOrders", "purchase-orders.xml"), ExportVendors = true },
                new ExportPurchaseInvoices { ConnectionPointer = pointer, OutputFile = NewFile("ExportPurchaseInvoices", "purchase-invoices.xml") },
                new ExportPurchaseReceipts { ConnectionPointer = pointer, OutputFile = NewFile("ExportPurchaseReceipts", "receipts.xml") },
                new ExportCustomerPayments { ConnectionPointer = pointer, OutputFile = NewFile("ExportCustomerPayments", "customer-payments.xml"), ExportCustomers = true },
                new ExportVendorPayments { ConnectionPointer = pointer, OutputFile = NewFile("ExportVendorPayments", "vendor-payments.xml"), ExportVendors = true },
                new ExportJournals { ConnectionPointer = pointer, OutputFile = NewFile("ExportJournals", "journals.xml") }
            };

            var run = WorkflowHost.SaveAndRun("bc-export-documents", null, tasks);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            string File(int task) => (string)((dynamic)tasks[task]).OutputFile.Value;
            System.Xml.Linq.XElement[] Out(int task) => Records(new QuaberiaObject(QuaberiaObjectType.FileValue, File(task)));
            Assert.Equal(new[] { "S-ORD1001 C0001 Acme Trading 30 1000:2,1001:1", "S-ORD1002 C0002 Bolt Supplies 30 1000:2,1001:1" }, Out(0).Select(d => $"{d.Value("Number")} {d.Value("Customer/Number")} {d.Value("CustomerName")} {decimal.Parse(d.Value("TotalAmountExcludingTax")):0} {Lines(d, "SalesOrderLines")}"));
            Assert.Equal(new[] { "S-INV1001 C0001 1000:2,1001:1", "S-INV1002 C0002 1000:2,1001:1" }, Out(1).Select(d => $"{d.Value("Number")} {d.Value("CustomerNumber")} {Lines(d, "SalesInvoiceLines")}"));
            Assert.Equal(new[] { "S-QUO1001 1000:2,1001:1", "S-QUO1002 1000:2,1001:1" }, Out(2).Select(d => $"{d.Value("Number")} {Lines(d, "SalesQuoteLines")}"));
            Assert.Equal(new[] { "S-CR1001 1000:2,1001:1", "S-CR1002 1000:2,1001:1" }, Out(3).Select(d => $"{d.Value("Number")} {Lines(d, "SalesCreditMemoLines")}"));
            Assert.Equal(new[] { "S-SHPT1001 Acme Trading 1000:2,1001:1", "S-SHPT1002 Bolt Supplies 1000:2,1001:1" }, Out(4).Select(d => $"{d.Value("Number")} {d.Value("Customer/DisplayName")} {Lines(d, "SalesShipmentLines")}"));
            Assert.Equal(new[] { "P-ORD1001 Clay Works 1000:12", "P-ORD1002 Clay Works 1000:12" }, Out(5).Select(d => $"{d.Value("Number")} {d.Value("Vendor/DisplayName")} {Lines(d, "PurchaseOrderLines")}"));
            Assert.Equal(new[] { "P-INV1001 V0001 1000:12", "P-INV1002 V0001 1000:12" }, Out(6).Select(d => $"{d.Value("Number")} {d.Value("VendorNumber")} {Lines(d, "PurchaseInvoiceLines")}"));
            Assert.Equal(new[] { "P-RCPT1001 1000:12", "P-RCPT1002 1000:12" }, Out(7).Select(d => $"{d.Value("Number")} {Lines(d, "PurchaseReceiptLines")}"));
            Assert.Equal(new[] { "Acme Trading 30", "Bolt Supplies 45" }, Out(8).Select(p => $"{p.Value("Customer/DisplayName")} {decimal.Parse(p.Value("Amount")):0}"));
            Assert.Equal(new[] { "Clay Works 24", "Clay Works 12" }, Out(9).Select(p => $"{p.Value("Vendor/DisplayName")} {decimal.Parse(p.Value("Amount")):0}"));
            Assert.Equal(new[] { "GENERAL 1100:100,4000:-100", "CASH " }, Out(10).Select(j => $"{j.Value("Code")} {string.Join(",", j.Element("JournalLines").Elements().Select(l => $"{l.Value("AccountNumber")}:{decimal.Parse(l.Value("Amount")):0}"))}"));

            foreach (dynamic task in tasks)
            {
                task.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue, "(number eq 'X'");
            }
            run = WorkflowHost.SaveAndRun("bc-export-documents-malformed-filter", null, tasks);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Equal(11, run.Log.Errors.Count(e => e.Contains("Syntax error: ')' expected, not 'the end'.")));
        }

        [Fact]
        public void TheEditorsGenerateSignsInOnTheSignInPageListsTheEnvironmentAndCompanyAndItsTokensExportCustomers()
        {
            var company = Start();
            company.Add("customers", new { number = "C0001", displayName = "Acme Trading" });
            Dynamics365BusinessCentralConnection connection;
            using (var form = new Form())
            {
                var editor = new Dynamics365BusinessCentralConnectionEditor();
                form.Controls.Add(editor);
                form.Show();
                editor.Connection = new Dynamics365BusinessCentralConnection { Title = "Business Central " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                SignInBrowser.Play(() => ((Button)editor.Controls.Find("btnGenerateToken", true)[0]).PerformClick());
                connection = (Dynamics365BusinessCentralConnection)editor.Connection;
            }
            Assert.Equal(new[] { "Production", CompanyId, "CRONUS UK Ltd." }, new[] { connection.Environment, connection.CompanyId, connection.CompanyName });
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            var customers = new ExportCustomers { ConnectionPointer = new ConnectionPointer<Dynamics365BusinessCentralConnection>(connection), OutputFile = NewFile("ExportCustomers", "customers.xml") };
            customers.ExportSettings.ExportType = Objects.ExportTypeEnum.All;

            var run = WorkflowHost.SaveAndRun("bc-signed-in", null, customers);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("Acme Trading", Records(customers.OutputFile).Single().Value("DisplayName"));
            Assert.Contains(company.Requests, r => r.Path.EndsWith("/customers") && r.Headers["Authorization"] == "Bearer " + connection.AccessToken);
        }

        /// <summary>A document's lines, as item number:quantity.</summary>
        static string Lines(System.Xml.Linq.XElement document, string element) => string.Join(",", document.Element(element).Elements().Select(l => $"{l.Value("LineObjectNumber")}:{decimal.Parse(l.Value("Quantity")):0}"));
    }
}
