using System;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>
    /// Exports through the company's ODBC data source of what the imports posted: each runs the
    /// import first, then the export of All records, and reads the records back from its file.
    /// </summary>
    public class ExportTests
    {
        public ExportTests()
        {
            new OrderTests();
        }

        static Company Export<T>(string name, T task, ExportTypeEnum type = ExportTypeEnum.All) where T : Task
        {
            var file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            dynamic export = task;
            export.ConnectionPointer = Connection;
            export.OutputFile = FileValue(file);
            export.ExportSettings.ExportType = type;
            var (workflow, log) = WorkflowHost.SaveAndRun(name, null, task);
            Assert.True(workflow.Tasks[0].Success, log.All);
            return Output(file);
        }

        [Fact]
        public void ExportInvoicesWritesTheImportedInvoicesWithTheirLines()
        {
            new OrderTests().ImportInvoicesAddsInvoicesWithTheirLinesAndFailsAnUnknownAccount();
            // An invoice with no carriage tax code is exported whole, with its totals.
            Sql("UPDATE INVOICE SET CARR_TAX_CODE = '', INVOICE_NET = 25 WHERE CUST_ORDER_NUMBER LIKE 'PO-1-%'");
            var invoices = Export("export-invoices", new ExportInvoices()).Invoices.Cast<Invoice>().Where(i => i.CustomerOrderNumber.StartsWith("PO-1-")).ToList();
            Assert.NotEmpty(invoices);
            Assert.All(invoices, i => Assert.Equal(25, i.TotalNet));
            Assert.All(invoices, i => Assert.Equal("SHOP01", i.AccountReference));
            Assert.Equal(new[] { "GADGET", "WIDGET" }, invoices[0].InvoiceItems.Cast<Item>().Select(l => l.Sku).OrderBy(s => s));
            // Modified since today (the default) and filtered to one invoice: a record modified after midnight, its number alone in the IN list.
            var one = new ExportInvoices();
            one.QuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "INVOICE.CUST_ORDER_NUMBER", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.Equals, Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, invoices[0].CustomerOrderNumber) });
            Assert.Equal(invoices[0].InvoiceNumber, Export("export-modified-invoices", one, ExportTypeEnum.Modified).Invoices.Cast<Invoice>().Single().InvoiceNumber);
        }

        [Fact]
        public void ExportSalesOrdersWritesTheImportedOrders()
        {
            new OrderTests().ImportSalesOrdersAddsOrdersAndFailsAnOrderWithoutLines();
            var orders = Export("export-sales-orders", new ExportSalesOrders()).SalesOrders.Cast<SalesOrder>().Where(o => o.CustomerOrderNumber.StartsWith("WEB-2-")).ToList();
            Assert.NotEmpty(orders);
            Assert.Equal(new[] { 2.0, 2.0 }, orders[0].SalesOrderItems.Cast<Item>().Select(l => l.QtyOrdered.Value));
        }

        [Fact]
        public void ExportPurchaseOrdersWritesTheImportedOrders()
        {
            new OrderTests().ImportPurchaseOrdersAddsOrdersAndFailsAnUnknownSupplier();
            // An order with no carriage tax code is exported whole, with its totals.
            Sql("UPDATE PURCHASE_ORDER SET CARR_TAX_CODE = '', INVOICE_NET = 25 WHERE RECORD_NUMBER = (SELECT MAX(RECORD_NUMBER) FROM PURCHASE_ORDER)");
            var orders = Export("export-purchase-orders", new ExportPurchaseOrders()).PurchaseOrders.Cast<PurchaseOrder>().Where(o => o.AccountReference == "SUPP01").ToList();
            Assert.True(orders.Count(o => o.PurchaseOrderItems.Cast<Item>().Any(l => l.Sku == "WIDGET" && l.QtyOrdered == 10)) >= 2);
            Assert.Contains(orders, o => o.TotalNet == 25);
        }

        [Fact]
        public void ExportTransactionsWritesThePostedTransactions()
        {
            new LedgerTests().ImportTransactionsPostsInvoicesToTheAuditTrailAndFailsAnUnknownAccount();
            // A split charged to two projects comes back from the joins as two rows.
            string tran = Records("SplitData").Last(s => s.Text("INV_REF") == "TX-1").Text("TRAN_NUMBER");
            Sql("INSERT INTO PROJECT_TRAN (AUDIT_TRAIL_ID, PROJECT_ID) VALUES (" + tran + ", 1), (" + tran + ", 2)");
            var all = Export("export-transactions", new ExportTransactions()).Transactions.Cast<Transaction>().ToList();
            Assert.Single(all, t => t.TransactionNumber == tran);
            Assert.DoesNotContain(all, t => t.TransactionNumber == null);
            var transactions = all.Where(t => t.Reference == "TX-1").ToList();
            Assert.NotEmpty(transactions);
            Assert.Equal(100.0, transactions[0].NetAmount);
            Assert.Equal(TransactionType.SalesInvoice, transactions[0].TransactionType);
        }

        [Fact]
        public void ExportSuppliersWritesTheSuppliers()
        {
            var suppliers = Export("export-suppliers", new ExportSuppliers()).Suppliers.Cast<Supplier>().ToList();
            Assert.Contains(suppliers, s => s.AccountReference == "SUPP01" && s.CompanyName == "Wholesale Ltd");
        }
    }
}
