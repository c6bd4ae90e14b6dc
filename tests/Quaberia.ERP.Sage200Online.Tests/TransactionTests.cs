using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage200Online.Tests.Sage200Company;

namespace Quaberia.ERP.Sage200Online.Tests
{
    public class TransactionTests
    {
        [Fact]
        public void InvoicesAndCreditNotesArePostedToTheirLedgerWithTheHeaderTaxOfSeveralTaxCodes()
        {
            var company = Start();
            var tests = new (Func<BaseSage200OnlineTask> Task, string Type, string Trader, string Resource, int Sign, string Unknown)[]
            {
                (() => new UploadSalesInvoices(), "SalesInvoice", "customer", "sales_invoices", 1, "No Customer was found in Sage 200 with the criteria reference eq 'NOPE'."),
                (() => new UploadSalesCreditNotes(), "SalesCreditNote", "customer", "sales_credit_notes", -1, "No Customer was found in Sage 200 with the criteria reference eq 'NOPE'."),
                (() => new UploadPurchaseInvoices(), "PurchaseInvoice", "supplier", "purchase_invoices", 1, "The supplier_id field is required."),
                (() => new UploadPurchaseCreditNotes(), "PurchaseCreditNote", "supplier", "purchase_credit_notes", -1, "The supplier_id field is required.")
            };
            foreach (var test in tests)
            {
                company.Reset();
                var acme = company.Add(test.Trader + "s", new { reference = "ACME", name = "Acme Ltd" });
                var beta = company.Add(test.Trader + "s", new { reference = "BETA", name = "Beta Ltd" });
                company.Add("tax_codes", new { code = 1, name = "Standard", tax_rate = 20 });
                company.Add("tax_codes", new { code = 2, name = "Reduced", tax_rate = 5 });
                var tax = "<tax_analysis_item><tax_code><code>{0}</code></tax_code><goods_amount>{1}</goods_amount>{2}</tax_analysis_item>";
                var (imported, failed) = Import(test.Task(), test.Type,
                    $"<{test.Type}><reference>D1</reference><transaction_date>2024-03-01T00:00:00</transaction_date><document_goods_value>100</document_goods_value><document_tax_value>20</document_tax_value><{test.Trader}><reference>ACME</reference></{test.Trader}><tax_analysis_items>{string.Format(tax, 1, 100, "<tax_amount>20</tax_amount>")}</tax_analysis_items></{test.Type}>" +
                    $"<{test.Type}><reference>D2</reference><transaction_date>2024-03-02T00:00:00</transaction_date><document_goods_value>90</document_goods_value><{test.Trader}><reference>BETA</reference></{test.Trader}><tax_analysis_items>{string.Format(tax, 1, 50, "")}{string.Format(tax, 2, 40, "")}</tax_analysis_items></{test.Type}>" +
                    $"<{test.Type}><reference>D3</reference><document_goods_value>10</document_goods_value><{test.Trader}><reference>NOPE</reference></{test.Trader}><tax_analysis_items>{string.Format(tax, 1, 10, "")}</tax_analysis_items></{test.Type}>" +
                    $"<{test.Type}><reference>D4</reference><document_goods_value>10</document_goods_value><tax_analysis_items /></{test.Type}>");

                Assert.Equal(new[] { acme["id"], beta["id"] }.Select(i => (int)i), company.Store[test.Resource].Select(d => (int)d[test.Trader + "_id"]));
                // The second document's tax is worked out from its two tax codes: 50 at 20% and 40 at 5%.
                Assert.Equal(12m, (decimal)company.Store[test.Resource][1]["document_tax_value"]);
                var ledger = company.Store[test.Resource.Split('_')[0] + "_posted_transactions"];
                Assert.Equal(new[] { 120m * test.Sign, 102m * test.Sign }, ledger.Select(t => (decimal)t["document_outstanding_value"]));
                Assert.Equal(new[] { "D1", "D2" }, imported.Select(r => r.Value("reference")));
                Assert.Equal(ledger.Select(t => (string)t["urn"]), imported.Select(r => r.Value("urn")));
                Assert.Equal(12m, decimal.Parse(imported[1].Value("document_tax_value")));
                Assert.Equal(new[] { "D3", "D4" }, failed.Select(r => r.Value("reference")));
                Assert.Equal(test.Unknown, Error(failed[0]));
                Assert.Equal($"A {test.Trader}_id or {test.Trader}/reference must be provided for the {string.Join(" ", System.Text.RegularExpressions.Regex.Split(test.Type, "(?<!^)(?=[A-Z])")).ToLower()}.", Error(failed[1]));
            }
        }

        [Fact]
        public void ReceiptsAndPaymentsArePostedToTheTraderAndTheBankInTheirCurrency()
        {
            var company = Start();
            var tests = new (Func<BaseSage200OnlineTask> Task, string Type, string Trader, string Resource, int Sign, string Bank, string UnknownBank)[]
            {
                (() => new UploadSalesReceipts(), "SalesReceipt", "customer", "sales_receipts", -1, "Receipt", "The bank_id field is required."),
                (() => new UploadSalesPayments(), "SalesPayment", "customer", "sales_payments", 1, "Payment", "No Bank was found in Sage 200 with the criteria code eq '9999'."),
                (() => new UploadPurchasePayments(), "PurchasePayment", "supplier", "purchase_payments", -1, "Payment", "No Bank was found in Sage 200 with the criteria code eq '9999'."),
                (() => new UploadPurchaseReceipts(), "PurchaseReceipt", "supplier", "purchase_receipts", 1, "Receipt", "No Bank was found in Sage 200 with the criteria code eq '9999'.")
            };
            foreach (var test in tests)
            {
                company.Reset();
                var acme = company.Add(test.Trader + "s", new { reference = "ACME", name = "Acme Ltd" });
                var bank = company.Add("banks", new { code = "1200", account_name = "Current" });
                var euro = company.Add("currencies", new { name = "Euro", currency_iso_code_id = company.Add("currency_iso_codes", new { code = "EUR" })["id"] });
                var trader = $"<{test.Trader}><reference>ACME</reference></{test.Trader}>";
                var (imported, failed) = Import(test.Task(), test.Type,
                    $"<{test.Type}><reference>R1</reference>{trader}<bank><code>1200</code></bank><cheque_value>50</cheque_value><cheque_currency><currency_iso_code><code>EUR</code></currency_iso_code></cheque_currency></{test.Type}>" +
                    $"<{test.Type}><reference>R2</reference>{trader}<bank><code>1200</code></bank><cheque_value>25</cheque_value></{test.Type}>" +
                    $"<{test.Type}><reference>R3</reference>{trader}<bank><code>9999</code></bank><cheque_value>10</cheque_value></{test.Type}>" +
                    $"<{test.Type}><reference>R4</reference>{trader}<bank><code>1200</code></bank></{test.Type}>");

                var posted = company.Store[test.Resource];
                Assert.Equal(new[] { (int)acme["id"], (int)acme["id"] }, posted.Select(d => (int)d[test.Trader + "_id"]));
                Assert.Equal((int)euro["id"], (int)posted[0]["cheque_currency_id"]);
                Assert.Equal(new[] { -50m * test.Sign, -25m * test.Sign }.Select(v => -v), company.Store[test.Resource.Split('_')[0] + "_posted_transactions"].Select(t => (decimal)t["document_outstanding_value"]));
                var banked = company.Store["bank_posted_transactions"];
                Assert.Equal(new[] { test.Bank, test.Bank }, banked.Select(t => (string)t["bank_transaction_type"]));
                Assert.All(banked, t => Assert.Equal((int)bank["id"], (int)t["bank_id"]));
                Assert.Equal(posted.Select(d => (string)d["urn"]), imported.Select(r => r.Value("urn")));
                Assert.Equal(new[] { "R3", "R4" }, failed.Select(r => r.Value("reference")));
                Assert.Equal(test.UnknownBank, Error(failed[0]));
                Assert.StartsWith("The cheque_value must be provided for the ", Error(failed[1]));
            }
        }

        [Fact]
        public void BankPaymentsReceiptsAndTransfersArePostedToTheirBanks()
        {
            var company = Start();
            var current = company.Add("banks", new { code = "1200", account_name = "Current" });
            var savings = company.Add("banks", new { code = "1210", account_name = "Savings" });
            var vat = company.Add("tax_codes", new { code = 1, tax_rate = 20 });
            var items = "<nominal_analysis_items><nominal_analysis_item><code>7500</code><narrative>Stationery</narrative><goods_value>{0}</goods_value></nominal_analysis_item></nominal_analysis_items>";
            foreach (var (task, type, resource, sign) in new (BaseSage200OnlineTask, string, string, int)[] { (new UploadBankPayments(), "BankPayment", "bank_payment", -1), (new UploadBankReceipts(), "BankReceipt", "bank_receipt", 1) })
            {
                company.Store["bank_posted_transactions"].Clear();
                var (imported, failed) = Import(task, type,
                    $"<{type}><reference>B1</reference><bank><code>1200</code></bank><tax_code><code>1</code></tax_code><cheque_value>120</cheque_value>{string.Format(items, 100)}</{type}>" +
                    $"<{type}><reference>B2</reference><bank><code>1210</code></bank><cheque_value>30</cheque_value>{string.Format(items, 30)}</{type}>" +
                    $"<{type}><reference>B3</reference><bank><code>9999</code></bank><cheque_value>5</cheque_value>{string.Format(items, 5)}</{type}>" +
                    $"<{type}><reference>B4</reference><bank><code>1200</code></bank><cheque_value>5</cheque_value></{type}>");

                Assert.Equal(new[] { (int)current["id"], (int)savings["id"] }, company.Store[resource].Select(p => (int)p["bank_id"]));
                Assert.Equal((int)vat["id"], (int)company.Store[resource][0]["tax_code_id"]);
                var banked = company.Store["bank_posted_transactions"];
                Assert.Equal(new[] { 120m * sign, 30m * sign }, banked.Select(t => (decimal)t["cheque_value"]));
                Assert.Equal(new[] { "B1", "B2" }, imported.Select(r => r.Value("reference")));
                Assert.Equal(new[] { 120m, 30m }, imported.Select(r => decimal.Parse(r.Value("cheque_value"))));
                Assert.Equal("7500", imported[0].Value("nominal_analysis_items/nominal_analysis_item/code"));
                Assert.Equal(new[] { "B3", "B4" }, failed.Select(r => r.Value("reference")));
                Assert.Equal("The bank_id field is required.", Error(failed[0]));
                Assert.StartsWith("A list of nominal_analysis_items must be provided", Error(failed[1]));
            }

            company.Store["bank_posted_transactions"].Clear();
            var transfers = Import(new UploadBankTransfers(), "BankTransfer",
                "<BankTransfer><reference>T1</reference><bank_from><code>1200</code></bank_from><bank_to><code>1210</code></bank_to><payment_value>500</payment_value></BankTransfer>" +
                "<BankTransfer><reference>T2</reference><bank_from><code>1210</code></bank_from><bank_to><code>1200</code></bank_to><payment_value>75</payment_value></BankTransfer>" +
                "<BankTransfer><reference>T3</reference><bank_from><code>1200</code></bank_from><bank_to><code>9999</code></bank_to><payment_value>1</payment_value></BankTransfer>" +
                "<BankTransfer><reference>T4</reference><bank_from><code>1200</code></bank_from><payment_value>1</payment_value></BankTransfer>");
            Assert.Equal(new[] { -500m, 500m, -75m, 75m }, company.Store["bank_posted_transactions"].Select(t => (decimal)t["cheque_value"]));
            Assert.Equal(new[] { (int)current["id"], (int)savings["id"] }, transfers.Imported.Select(r => int.Parse(r.Value("bank_from_id"))));
            Assert.Equal(new[] { "1210", "1200" }, transfers.Imported.Select(r => r.Value("bank_to/code")));
            Assert.Equal("The bank_to_id field is required.", Error(transfers.Failed[0]));
            Assert.Equal("A bank_to_id or bank_to/code must be provided for the bank transfer.", Error(transfers.Failed[1]));
        }

        [Fact]
        public void SalesAllocationsSettleTheTransactionsTheyNameUpToWhatIsOutstanding()
        {
            var company = Start();
            var acme = company.Add("customers", new { reference = "ACME", name = "Acme Ltd" });
            var other = company.Add("customers", new { reference = "OTHER", name = "Other Ltd" });
            object Posted(string reference, decimal outstanding, object customer) => company.Add("sales_posted_transactions", new { reference, urn = company.Store.NextId(), customer_id = customer, document_outstanding_value = outstanding })["urn"];
            Posted("INV1", 120, acme["id"]);
            Posted("REC1", -120, acme["id"]);
            var inv2 = Posted("INV2", 30, acme["id"]);
            Posted("REC2", -30, acme["id"]);
            Posted("INV9", 10, other["id"]);
            string Line(string tran, decimal value) => $"<allocation_line><posted_tran>{tran}</posted_tran><value_to_allocate>{value}</value_to_allocate></allocation_line>";
            string Allocation(params string[] lines) => $"<SalesAllocation><customer><reference>ACME</reference></customer><allocation_lines>{string.Concat(lines)}</allocation_lines></SalesAllocation>";

            var (imported, failed) = Import(new UploadSalesAllocations(), "SalesAllocation",
                Allocation(Line("<reference>INV1</reference>", 100), Line("<reference>REC1</reference>", -100)) +
                Allocation(Line($"<urn>{inv2}</urn>", 30), Line("<reference>REC2</reference>", -30)) +
                Allocation(Line("<reference>INV1</reference>", 50), Line("<reference>REC1</reference>", -50)) +
                Allocation(Line("<reference>INV9</reference>", 10), Line("<reference>REC1</reference>", -10)) +
                Allocation(Line("<reference>INV1</reference>", 10), Line("<reference>REC1</reference>", -5)));

            Assert.Equal(new[] { 20m, -20m, 0m, 0m, 10m }, company.Store["sales_posted_transactions"].Select(t => (decimal)t["document_outstanding_value"]));
            Assert.Equal(2, company.Store["sales_allocations"].Count);
            Assert.Equal(2, imported.Length);
            Assert.Equal(3, failed.Length);
            Assert.Matches("^The value_to_allocate to the transaction with urn [0-9]+ is invalid. It must be between 0 and 20", Error(failed[0]));
            Assert.Matches("^The transaction with urn [0-9]+ belongs to a different customer", Error(failed[1]));
            Assert.Equal("The sum of the value_to_allocate across all allocation_lines must be 0.", Error(failed[2]));
        }
    }
}
