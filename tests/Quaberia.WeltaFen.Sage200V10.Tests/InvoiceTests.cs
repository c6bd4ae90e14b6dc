using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using SOPDocumentTypeEnum = Sage.Accounting.SOP.SOPDocumentTypeEnum;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// Print Invoices and Post Invoice, each in a company of its own: printing writes an invoice for
    /// the despatched, not yet invoiced quantities of each order and runs its layout's report;
    /// posting writes the printed invoice to the customer's account.
    /// </summary>
    public class InvoiceTests
    {
        private string _folder;
        private Sage200Company _company;
        private long _customer, _orderType, _rate;

        private long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private StoreRow[] Rows(string table) => CompanyStore.Open(_folder).Table(table).ToArray();

        /// <summary>A company with one customer, the standard tax rate and an invoice layout.</summary>
        private void NewCompany(string name)
        {
            TestCompany.Connection.ToString();
            _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), name);
            Directory.CreateDirectory(_folder);
            _company = new Sage200Company { CompanyName = name, Title = "Sage 200 v10 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(_company);
            }
            _rate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
            Add("SOPLedger", ("SettingID", Add("SOPSetting", ("AllocateStkOnOrderEntry", false))));
            Add("SYSDocumentLayoutVersion", ("Name", "Invoice"), ("Layout", "SOP Invoice.layout"));
            _customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "INV10"), ("CustomerAccountName", "Invoice Customer"), ("DefaultTaxCodeID", _rate), ("AccountBalance", 0m));
            _orderType = Add("DocumentType", ("SOPOrderReturnTypeName", "Sales Order"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
        }

        /// <summary>An order with lines of (quantity ordered, despatched, unit price).</summary>
        private long Order(string number, params (decimal Ordered, decimal Despatched, decimal Price)[] lines)
        {
            var order = Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", _orderType),
                ("SLCustomerAccountID", _customer), ("DocumentDate", DateTime.Today.AddDays(-3)), ("CustomerDocumentNo", "PO-" + number));
            foreach (var line in lines)
            {
                Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineKind", "StandardItem"), ("ItemCode", "WIDGET"), ("LineQuantity", line.Ordered),
                    ("DespatchReceiptQuantity", line.Despatched), ("InvoiceCreditQuantity", 0m), ("UnitSellingPrice", line.Price), ("UnitDiscountValue", 0m), ("TaxCodeID", _rate));
            }
            return order;
        }

        private PrintInvoices Print(string folder, params string[] numbers)
        {
            var input = new Company();
            foreach (var number in numbers)
            {
                input.SalesOrders.Add(new SalesOrder { SalesOrderNumber = number });
            }
            return new PrintInvoices
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(_company),
                InputFile = FileValue(TestCompany.Input("print-invoices", input)),
                SuccessFile = FileValue(Path.Combine(folder, "success.xml")),
                FailFile = FileValue(Path.Combine(folder, "fail.xml"))
            };
        }

        [Fact]
        public void PrintInvoices()
        {
            NewCompany("V10 Invoice Print Ltd");
            var first = Order("0000000801", (4m, 4m, 2.5m), (3m, 2m, 10m));
            var second = Order("0000000802", (1m, 1m, 100m));
            var unsent = Order("0000000803", (5m, 0m, 1m));
            var folder = WorkflowHost.NewFolder("v10-print-invoices");

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-print-invoices", null, Print(folder, "0000000801", "0000000802", "0000000803", "0000009999"));

            // One invoice each for the despatched quantities: 4 x 2.50 + 2 x 10.00, and 1 x 100.00, with 20% tax.
            var invoices = Rows("SOPInvoiceCredit").ToDictionary(i => (string)i["DocumentNo"]);
            Assert.True(invoices.Count == 2, log.All);
            Assert.Equal(30m, invoices["0000000801"]["NetValue"]);
            Assert.Equal(6m, invoices["0000000801"]["TaxValue"]);
            Assert.Equal(100m, invoices["0000000802"]["NetValue"]);
            Assert.All(invoices.Values, i => Assert.Equal(false, i["Posted"]));
            Assert.All(invoices.Values, i => Assert.Equal(DateTime.Today, i["InvoiceCreditDate"]));
            Assert.Equal(new[] { 4m, 2m, 1m, 0m }, Rows("SOPOrderReturnLine").OrderBy(l => l["SOPOrderReturnLineID"]).Select(l => Convert.ToDecimal(l["InvoiceCreditQuantity"])));
            // Each invoice's layout was run as a report.
            var reports = Rows("ReportRun");
            Assert.Equal(2, reports.Length);
            Assert.All(reports, r => Assert.Equal("#SOP Invoice.layout", r["FileName"]));
            Assert.Equal(invoices.Values.Select(i => "Key_SOPInvoiceCredits_SOPInvoiceCreditID=" + i["SOPInvoiceCreditID"]).OrderBy(c => c),
                reports.Select(r => ((string)r["Criteria"]).Split(';').Last()).OrderBy(c => c));

            Assert.Equal(4, workflow.Tasks[0].InCount);
            Assert.Equal(2, workflow.Tasks[0].OutCount);
            var printed = TestCompany.Output(Path.Combine(folder, "success.xml")).SalesOrders;
            Assert.Equal(new[] { "0000000801", "0000000802" }, printed.Select(o => o.SalesOrderNumber));
            Assert.All(printed, o => Assert.Equal("INV10", o.AccountReference));
            var failed = TestCompany.Output(Path.Combine(folder, "fail.xml")).SalesOrders.ToDictionary(o => o.SalesOrderNumber);
            Assert.Equal(new[] { "0000000803", "0000009999" }, failed.Keys.OrderBy(k => k));
            Assert.Contains(failed["0000009999"].Errors, e => e.Description == "No matching sales order was found in Sage");
            Assert.Contains("An invoice is not required to be printed for sales order 0000000803", log.All);
        }

        [Fact]
        public void PostInvoice()
        {
            NewCompany("V10 Invoice Post Ltd");
            Order("0000000811", (2m, 2m, 50m));
            Order("0000000812", (1m, 1m, 20m), (1m, 1m, 5m));
            Order("0000000813", (1m, 0m, 10m));
            var folder = WorkflowHost.NewFolder("v10-post-invoices");
            var (printing, printLog) = WorkflowHost.SaveAndRun("sage200v10-print-for-post", null, Print(folder, "0000000811", "0000000812"));
            Assert.True(printing.Tasks[0].OutCount == 2, printLog.All);
            PostInvoice Post(string number) => new PostInvoice
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(_company),
                DocumentNumber = new QuaberiaObject(QuaberiaObjectType.StaticValue, number),
                SuccessFile = FileValue(Path.Combine(folder, number + "-success.xml")),
                FailFile = FileValue(Path.Combine(folder, number + "-fail.xml"))
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-post-invoices", null, Post("0000000811"), Post("0000000812"), Post("0000000813"));

            // The two printed invoices are posted to the customer's account (net + 20% tax); the unprinted order has nothing to post.
            var entries = Rows("SLPostedCustomerTran").OrderBy(e => e["SecondReference"]).ToArray();
            Assert.True(entries.Length == 2, log.All);
            Assert.Equal(new[] { "0000000811", "0000000812" }, entries.Select(e => (string)e["SecondReference"]));
            Assert.Equal(new[] { 120m, 30m }, entries.Select(e => Convert.ToDecimal(e["GoodsValueInAccountCurrency"])));
            Assert.Equal(new[] { 20m, 5m }, entries.Select(e => Convert.ToDecimal(e["TaxValue"])));
            Assert.All(Rows("SOPInvoiceCredit"), i => Assert.Equal(true, i["Posted"]));
            Assert.Equal(150m, Rows("SLCustomerAccount").Single()["AccountBalance"]);

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail }, workflow.Tasks.Select(t => t.LastResult).ToArray());
            Assert.Equal("PO-0000000811", TestCompany.Output(Path.Combine(folder, "0000000811-success.xml")).SalesOrders.Single().CustomerOrderNumber);
            Assert.Empty(TestCompany.Output(Path.Combine(folder, "0000000812-fail.xml")).SalesOrders);
            var failed = TestCompany.Output(Path.Combine(folder, "0000000813-fail.xml")).SalesOrders.Single();
            Assert.Equal("0000000813", failed.SalesOrderNumber);
            Assert.Contains(failed.Errors, e => e.Description == "No items to post for order #0000000813");
        }
    }
}
