using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// Print Invoices (v12) invoices what is despatched and not yet invoiced on each order: an order of
    /// a customer without consolidated billing is printed alone, those of a consolidated-billing
    /// customer together; an order with nothing despatched, a quote and an unknown order fail. In a
    /// company of its own.
    /// </summary>
    public class InvoiceTests
    {
        private static string _folder;

        private static long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private static StoreRow[] Rows(string table) => CompanyStore.Open(_folder).Table(table).ToArray();

        [Fact]
        public void PrintInvoices()
        {
            TestCompany.Connection.ToString();
            _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), "V12 Invoicing Ltd");
            Directory.CreateDirectory(_folder);
            var company = new Sage200Company { CompanyName = "V12 Invoicing Ltd", Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(company);
            }
            var rate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
            var layout = Add("SYSDocumentLayoutVersion", ("Name", "Invoice"), ("Layout", "SOPInvoice.layout"));
            var single = Add("SLCustomerAccount", ("CustomerAccountNumber", "SINGLE12"), ("CustomerAccountName", "Single Customer"));
            var terms = Add("CustomerDocumentTerms", ("UseConsolidatedBilling", true));
            var consolidated = Add("SLCustomerAccount", ("CustomerAccountNumber", "CONS12"), ("CustomerAccountName", "Consolidated Customer"), ("CustomerDocumentTermsID", terms));
            long Order(string number, long customer, SOPDocumentTypeEnum type)
            {
                var documentType = Add("DocumentType", ("DocumentTypeEnum", (long)type));
                return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)type), ("DocumentTypeID", documentType), ("CustomerDocumentNo", "PO-" + number),
                    ("DocumentStatus", (long)DocumentStatusEnum.EnumDocumentStatusLive), ("SLCustomerAccountID", customer), ("DocumentDate", DateTime.Today.AddDays(-3)));
            }
            long Line(long order, string code, decimal quantity, decimal despatched, decimal price)
            {
                return Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", code), ("LineQuantity", quantity), ("DespatchReceiptQuantity", despatched),
                    ("InvoiceCreditQuantity", 0m), ("UnitSellingPrice", price), ("TaxCodeID", rate));
            }
            var first = Order("INV1201", single, SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder);
            var bolts = Line(first, "BOLT-12", 4m, 4m, 10m);
            var nuts = Line(first, "NUT-12", 3m, 2m, 5m);
            var second = Line(Order("INV1202", consolidated, SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), "BOLT-12", 1m, 1m, 10m);
            var third = Line(Order("INV1203", consolidated, SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), "PIN-12", 6m, 6m, 1m);
            var waiting = Line(Order("INV1204", single, SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), "PIN-12", 2m, 0m, 1m);
            Line(Order("INV1205", single, SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesQuotation), "PIN-12", 2m, 2m, 1m);

            var input = new WeltaFen.Objects.Company();
            var dated = new DateTime(2026, 1, 15);
            input.SalesOrders.Add(new SalesOrder { SalesOrderNumber = "INV1201", SalesOrderType = SalesOrderType.SalesOrder, InvoiceDate = dated });
            foreach (var number in new[] { "INV1202", "INV1203", "INV1204", "INV9999" })
            {
                input.SalesOrders.Add(new SalesOrder { SalesOrderNumber = number, SalesOrderType = SalesOrderType.SalesOrder });
            }
            input.SalesOrders.Add(new SalesOrder { SalesOrderNumber = "INV1205", SalesOrderType = SalesOrderType.SalesQuote });
            var files = TradingCompany.Files("v12-printinvoices", input);
            var task = new PrintInvoices
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(company), ConsolidateInvoices = true,
                InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail)
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-printinvoices", null, task);

            // The despatched quantities are invoiced: one invoice per order, dated as asked, each run through the invoice layout.
            var invoices = Rows("SOPInvoiceCredit").ToDictionary(r => (string)r["DocumentNo"]);
            Assert.True(invoices.Count == 3, log.All);
            Assert.Equal(new[] { "INV1201", "INV1202", "INV1203" }, invoices.Keys.OrderBy(k => k));
            Assert.Equal(dated, invoices["INV1201"]["InvoiceCreditDate"]);
            Assert.Equal(DateTime.Today, invoices["INV1202"]["InvoiceCreditDate"]);
            Assert.Equal(50m, invoices["INV1201"]["NetValue"]);
            var lines = Rows("SOPOrderReturnLine").ToDictionary(r => Convert.ToInt64(r["SOPOrderReturnLineID"]));
            Assert.Equal(4m, lines[bolts]["InvoiceCreditQuantity"]);
            Assert.Equal(2m, lines[nuts]["InvoiceCreditQuantity"]);
            Assert.Equal(6m, lines[third]["InvoiceCreditQuantity"]);
            Assert.Equal(0m, lines[waiting]["InvoiceCreditQuantity"]);
            var runs = Rows("ReportRun");
            Assert.True(runs.Length > 0, log.All);
            Assert.All(runs, r => Assert.Equal("#SOPInvoice.layout", r["FileName"]));
            Assert.Equal(invoices.Values.Select(i => i["SOPInvoiceCreditID"].ToString()).OrderBy(k => k),
                runs.SelectMany(r => ((string)r["Criteria"]).Split(';').Single(c => c.StartsWith("Key_SOPInvoiceCredits_SOPInvoiceCreditID=")).Split('=')[1].Split(',')).OrderBy(k => k));

            Assert.Equal(6, workflow.Tasks[0].InCount);
            var done = TradingCompany.Output(files.Success).SalesOrders;
            Assert.Equal(new[] { "INV1201", "INV1202", "INV1203" }, done.Select(o => o.SalesOrderNumber));
            Assert.Equal("PO-INV1202", done[1].CustomerOrderNumber);
            Assert.Equal("CONS12", done[2].AccountReference);
            var failed = TradingCompany.Output(files.Fail).SalesOrders.ToDictionary(o => o.SalesOrderNumber);
            Assert.Equal(new[] { "INV1204", "INV1205", "INV9999" }, failed.Keys.OrderBy(k => k));
            Assert.Contains(failed["INV9999"].Errors, e => e.Description == "No matching sales order was found in Sage");
            Assert.Contains(failed["INV1205"].Errors, e => e.Description == "Only sales orders and sales returns can have invoices printed");
            Assert.Contains("An invoice is not required to be printed for sales order INV1204", log.All);
        }
    }
}
