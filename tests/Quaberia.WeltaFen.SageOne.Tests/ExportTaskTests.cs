using System;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using WeltaFen.SageOne;
using WeltaFen.SageOne.Objects;
using WeltaFen.SageOne.Tasks;
using Xunit;
using static Quaberia.WeltaFen.SageOne.Tests.SageOneBusiness;

namespace Quaberia.WeltaFen.SageOne.Tests
{
    public class ExportTaskTests
    {
        /// <summary>Each export task with the API resource it reads (and the list of the company file it writes).</summary>
        static readonly (Func<Task> Task, string Resource)[] Exports =
        {
            (() => new ExportArtefactStatuses(), "artefact_statuses"), (() => new ExportBankAccounts(), "bank_accounts"),
            (() => new ExportContactPayments(), "contact_payments"), (() => new ExportLedgerAccounts(), "ledger_accounts"),
            (() => new ExportProducts(), "products"), (() => new ExportPurchaseCreditNotes(), "purchase_credit_notes"),
            (() => new ExportPurchaseInvoices(), "purchase_invoices"), (() => new ExportPurchaseQuickEntries(), "purchase_quick_entries"),
            (() => new ExportSalesCreditNotes(), "sales_credit_notes"), (() => new ExportSalesEstimates(), "sales_estimates"),
            (() => new ExportSalesInvoices(), "sales_invoices"), (() => new ExportSalesQuickEntries(), "sales_quick_entries"),
            (() => new ExportSalesQuotes(), "sales_quotes"), (() => new ExportServiceRateTypes(), "service_rate_types"),
            (() => new ExportServices(), "services"), (() => new ExportStockItems(), "stock_items"), (() => new ExportTaxRates(), "tax_rates")
        };

        static Task Configure(Task task, SageOneConnection connection, string file, int itemsPerPage)
        {
            var type = task.GetType();
            type.GetProperty("ConnectionPointer").SetValue(task, connection.Pointer());
            type.GetProperty("OutputFile").SetValue(task, NewFile(type.Name, file));
            type.GetProperty("ItemsPerPage").SetValue(task, itemsPerPage);
            type.GetProperty("ExportAll")?.SetValue(task, true);
            return task;
        }

        [Fact]
        public void EachExportPagesThroughItsResourceAndWritesEveryRecordAndFailsForABusinessTheUserLacks()
        {
            var business = Start();
            var connection = business.SignedIn();
            var other = Save(new SageOneConnection { BusinessId = "business-0", AccessTokenResponse = connection.AccessTokenResponse });
            foreach (var export in Exports)
            {
                var ids = Enumerable.Range(1, 3).Select(i => (string)business.Add(export.Resource, new { name = $"{export.Resource} {i}", reference = $"R{i}" })["id"]).ToList();
                var task = Configure(export.Task(), connection, export.Resource + ".xml", 2);

                var run = Run("sageone-" + task.GetType().Name, task);

                Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                var records = Records((QuaberiaObject)task.GetType().GetProperty("OutputFile").GetValue(task), export.Resource);
                Assert.Equal(ids, records.Select(r => r.Value("id")));
                Assert.Equal($"{export.Resource} 1", records[0].Value("displayed_as"));
                Assert.Contains(business.Requests, r => r.Path == "/v3.1/" + export.Resource && r.Query["page"] == "2" && r.Query["items_per_page"] == "2");

                task.GetType().GetProperty("ConnectionPointer").SetValue(task, other.Pointer());
                run = Run("sageone-" + task.GetType().Name + "-other-business", task);
                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("BusinessNotFound - X-Business - The business given in X-Business is not one of the user's."));
            }
        }

        [Fact]
        public void ExportsFilterByChangeDateStatusAndTransactionType()
        {
            var business = Start();
            var connection = business.SignedIn();
            business.Add("bank_accounts", new { name = "Old", updated_at = "2024-01-01T09:00:00Z" });
            business.Add("bank_accounts", new { name = "Current", updated_at = "2024-03-01T10:00:00Z" });
            business.Add("bank_accounts", new { name = "Savings", updated_at = "2024-03-02T11:30:00Z" });
            business.Add("sales_invoices", new { invoice_number = "SI-1", status = new { id = "PAID" } });
            business.Add("sales_invoices", new { invoice_number = "SI-2", status = new { id = "UNPAID" } });
            business.Add("contact_payments", new { reference = "P-1", transaction_type = new { id = "CUSTOMER_RECEIPT" } });
            business.Add("contact_payments", new { reference = "P-2", transaction_type = new { id = "VENDOR_PAYMENT" } });

            var banks = new ExportBankAccounts { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportBankAccounts", "banks.xml"), ExportFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime() };
            var run = Run("sageone-export-bank-accounts-since", banks);
            Assert.Equal(new[] { "Current", "Savings" }, Records(banks.OutputFile, "bank_accounts").Select(r => r.Value("displayed_as")));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((ExportBankAccounts)run.Workflow.Tasks[0]).ExportFrom.ToUniversalTime());

            var invoices = new ExportSalesInvoices { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportSalesInvoices", "paid.xml"), ExportAll = true, StatusID = SalesInvoiceStatusEnum.PAID };
            Run("sageone-export-sales-invoices-paid", invoices);
            Assert.Equal(new[] { "SI-1" }, Records(invoices.OutputFile, "sales_invoices").Select(r => r.Value("invoice_number")));

            var payments = new ExportContactPayments { ConnectionPointer = connection.Pointer(), OutputFile = NewFile("ExportContactPayments", "vendor.xml"), ExportAll = true, TransactionType = TransactionTypeIdEnum.VENDOR_PAYMENT };
            Run("sageone-export-contact-payments-vendor", payments);
            Assert.Equal(new[] { "P-2" }, Records(payments.OutputFile, "contact_payments").Select(r => r.Value("reference")));

        }

        [Fact]
        public void ASalesInvoiceExportWritesTheLinksOfItsQuoteEstimateAsLinksOfLink()
        {
            var business = Start();
            business.Add("sales_invoices", new { invoice_number = "SI-1", original_quote_estimate = new { links = new[] { new { href = "https://example.com/q1.pdf", rel = "alternate" } } } });
            var invoices = new ExportSalesInvoices { ConnectionPointer = business.SignedIn().Pointer(), OutputFile = NewFile("ExportSalesInvoices", "quote.xml"), ExportAll = true };
            Run("sageone-export-sales-invoice-quote-links", invoices);
            Assert.Equal("https://example.com/q1.pdf", Records(invoices.OutputFile, "sales_invoices")[0].Value("original_quote_estimate/links/link/href"));
        }

        [Fact]
        public void ExportQueryWritesEveryPageOfAResourceAsXmlAndFailsOnARefusedToken()
        {
            var business = Start();
            foreach (var i in Enumerable.Range(1, 23)) business.Add("products", new { item_code = $"P{i}", description = $"Product {i}" });
            var query = new ExportQuery { ConnectionPointer = business.SignedIn().Pointer(), OutputFile = NewFile("ExportQuery", "products.xml") };
            query.Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "products");

            var run = Run("sageone-export-query", query);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var root = XElement.Load((string)query.OutputFile.Value);
            Assert.Equal("23", (string)root.Element("_x0024_total"));
            Assert.Equal(business.Store["products"].Select(p => (string)p["id"]), root.Elements("_x0024_items").Select(p => (string)p.Element("id")));
            Assert.Equal(23, run.Workflow.Tasks[0].OutCount);

            business.ExpireAccessTokens();
            run = Run("sageone-export-query-refused", query);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("AuthenticationFailed"));
        }
    }
}
