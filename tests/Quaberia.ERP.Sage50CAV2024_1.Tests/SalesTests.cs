using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Tasks;
using Xunit;
using static Quaberia.ERP.Sage50CAV2024_1.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50CAV2024_1.Tests
{
    public class SalesTests
    {
        public SalesTests()
        {
            Connection.ToString();
        }

        internal static LineItem Line(string item, double? quantity = null, double? ordered = null, double? backOrdered = null, double? price = null)
        {
            return new LineItem { ItemNumber = item, Quantity = quantity, Ordered = ordered, BackOrdered = backOrdered, Price = price };
        }

        static double Stock(string item, string column) => (double)Scalar($"select b.{column} from tInvByLn b join tInvent i on i.lId = b.lInventId where i.sPartCode = '{item}'");

        [Fact]
        public void ImportSalesOrdersEntersOrdersAtTheCustomersPricesAndFailsAnUnknownItem()
        {
            var (widget, gadget) = (Stock("WIDGET", "dQOnSalOrd"), Stock("GADGET", "dQOnSalOrd"));
            var folder = Input("import-sales-orders", "SalesOrders",
                new SalesOrder { ExternalId = "so-1", Customer = new Customer { Name = "Maple Foods" }, Date = new DateTime(2026, 12, 1), LineItems = { Line("WIDGET", ordered: 3), Line("GADGET", ordered: 2, backOrdered: 1) } },
                new SalesOrder { ExternalId = "so-2", Customer = new Customer { Name = "Birch Bakery" }, Salesperson = "Sam Seller", LineItems = { Line("WIDGET", ordered: 2) } },
                new SalesOrder { ExternalId = "so-3", Customer = new Customer { Name = "Birch Bakery" }, LineItems = { Line("NOSUCH", ordered: 1) } });
            var task = new ImportSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-sales-orders", task);

            var ok = Output<SalesOrder>(Path.Combine(folder, "ok.xml"), "SalesOrders");
            Assert.Equal(new[] { "so-1", "so-2" }, ok.Select(o => o.ExternalId));
            Assert.Equal("1 Maple Road", ok[0].CustomerAddress.Address1);
            Assert.Equal(12.5, ok[0].LineItems[0].Price);
            Assert.Equal(11.0, ok[1].LineItems[0].Price);
            var orders = Query("select sNum, sTrader, dtDate, sSalesman, dTotal from tJourDoc where nLedger = 0 and nType = 1").ToDictionary(r => (string)r["sNum"]);
            Assert.Equal(2, orders.Count);
            Assert.Equal("Maple Foods", orders[ok[0].SalesOrderNumber]["sTrader"]);
            Assert.Equal(new DateTime(2026, 12, 1), orders[ok[0].SalesOrderNumber]["dtDate"]);
            Assert.Equal(117.5, orders[ok[0].SalesOrderNumber]["dTotal"]);
            Assert.Equal(22.0, orders[ok[1].SalesOrderNumber]["dTotal"]);
            Assert.Equal("Sam Seller", orders[ok[1].SalesOrderNumber]["sSalesman"]);
            Assert.Equal(widget + 5, Stock("WIDGET", "dQOnSalOrd"));
            Assert.Equal(gadget + 1, Stock("GADGET", "dQOnSalOrd"));
            var failed = Output<SalesOrder>(Path.Combine(folder, "fail.xml"), "SalesOrders").Single();
            Assert.Equal("so-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("NOSUCH"));
        }

        [Fact]
        public void ImportSalesInvoicesPostsInvoicesAndFailsOneSellingMoreThanIsOnHand()
        {
            var (widget, gadget) = (Stock("WIDGET", "dInStock"), Stock("GADGET", "dInStock"));
            var folder = Input("import-sales-invoices", "SalesInvoices",
                new SalesInvoice { ExternalId = "si-1", Customer = new Customer { Name = "Maple Foods" }, LineItems = { Line("WIDGET", quantity: 4) }, Payment = new DocumentPayment { Method = "Cash", Account = "1060" } },
                new SalesInvoice { ExternalId = "si-2", Customer = new Customer { Name = "Birch Bakery" }, LineItems = { Line("GADGET", quantity: 1, price: 40) }, Freight = new Freight { Amount = 10 } },
                new SalesInvoice { ExternalId = "si-3", Customer = new Customer { Name = "Birch Bakery" }, LineItems = { Line("WIDGET", quantity: 100000) } });
            var task = new ImportSalesInvoices { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-sales-invoices", task);

            var ok = Output<SalesInvoice>(Path.Combine(folder, "ok.xml"), "SalesInvoices");
            Assert.Equal(new[] { "si-1", "si-2" }, ok.Select(o => o.ExternalId));
            var invoices = Query("select d.sNum, d.sTrader, d.sPaidBy, d.dTotal, t.dAmtOwg from tJourDoc d join tCusTrDt t on t.sSource = d.sNum and t.nTranType = 0 where d.nLedger = 0 and d.nType = 0").ToDictionary(r => (string)r["sNum"]);
            Assert.Equal(2, invoices.Count);
            Assert.Equal(50.0, invoices[ok[0].InvoiceNumber]["dTotal"]);
            Assert.Equal(0.0, invoices[ok[0].InvoiceNumber]["dAmtOwg"]);
            Assert.Equal("Birch Bakery", invoices[ok[1].InvoiceNumber]["sTrader"]);
            Assert.Equal(50.0, invoices[ok[1].InvoiceNumber]["dAmtOwg"]);
            Assert.Equal(widget - 4, Stock("WIDGET", "dInStock"));
            Assert.Equal(gadget - 1, Stock("GADGET", "dInStock"));
            var failed = Output<SalesInvoice>(Path.Combine(folder, "fail.xml"), "SalesInvoices").Single();
            Assert.Equal("si-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("more than is on hand"));
        }

        [Fact]
        public void ExportReceiptsWritesReceiptsWithTheInvoicesTheyPayAndLeavesOutReversedAndUpfrontOnes()
        {
            Execute(@"
insert into tRcptHdr values (501, 'R-501', 14, 1, '555', 'Maple Foods', '1 Maple Road', '', 'Toronto', 'ON M5V 2T6', 'Canada', '2026-12-02', 150, 1, 'Thank you', 0, '2026-12-02', '1899-12-30 10:00:00');
insert into tRcptHdr values (502, 'R-502', 14, 0, '', 'Birch Bakery', '', '', '', '', '', '2026-12-03', 30, 1, '', 0, '2026-12-03', '1899-12-30 10:00:00');
insert into tRcptHdr values (503, 'R-503', 14, 0, '', 'Birch Bakery', '', '', '', '', '', '2026-12-03', 30, 1, '', 1, '2026-12-03', '1899-12-30 11:00:00');
insert into tRcptHdr values (504, 'INV-9', 9, 0, '', 'Birch Bakery', '', '', '', '', '', '2026-12-04', 20, 1, '', 0, '2026-12-04', '1899-12-30 11:00:00');
insert into tCusTrDt values (901, 0, 0, '2026-11-20', 'INV-901', 100, 100, null), (901, 501, 1, '2026-12-02', 'R-501', -100, 100, 10600000);
insert into tCusTrDt values (902, 0, 0, '2026-11-21', 'INV-902', 60, 60, null), (902, 501, 1, '2026-12-02', 'R-501', -50, 60, 10600000), (902, 501, 2, '2026-12-02', 'R-501', -10, 10, null);
insert into tCusTrDt values (903, 0, 0, '2026-11-22', 'INV-903', 30, 30, null), (903, 502, 1, '2026-12-03', 'R-502', -30, 30, 10600000), (903, 503, 1, '2026-12-03', 'R-503', -30, 30, 10600000);");
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-receipts");
            var task = new ExportReceipts { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "receipts.xml")) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            Run("export-receipts", task);

            var receipts = Output<Receipt>(Path.Combine(folder, "receipts.xml"), "Receipts");
            Assert.Equal(new[] { "R-501", "R-502" }, receipts.Select(r => r.ReceiptNo));
            var first = receipts[0];
            Assert.Equal("Cheque", first.PaidBy);
            Assert.Equal("1060", first.DepositTo);
            Assert.Equal(150.0, first.Amount);
            Assert.Equal("Toronto", first.Address.Address3);
            Assert.Equal(new[] { ("INV-901", 100.0, (double?)null, 100.0), ("INV-902", 60.0, (double?)10.0, 50.0) }, first.Lines.Select(l => (l.InvoiceNumber, l.OriginalAmount.Value, l.DiscountTaken, l.AmountReceived.Value)));
            Assert.Equal("Cash", receipts[1].PaidBy);
            Assert.Equal(30.0, receipts[1].Lines.Single().AmountReceived);
        }
    }
}
