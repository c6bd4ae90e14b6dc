using System.IO;
using System.Linq;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Tasks;
using Xunit;
using static Quaberia.ERP.Sage50CAV2024_1.Tests.SalesTests;
using static Quaberia.ERP.Sage50CAV2024_1.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50CAV2024_1.Tests
{
    public class PurchaseTests
    {
        public PurchaseTests()
        {
            Connection.ToString();
        }

        static double Stock(string item, string column) => (double)Scalar($"select b.{column} from tInvByLn b join tInvent i on i.lId = b.lInventId where i.sPartCode = '{item}'");

        static T Task<T>(string folder) where T : ImportPurchaseDocuments, new()
        {
            return new T { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };
        }

        static System.Collections.Generic.Dictionary<string, System.Data.DataRow> Documents(int type) =>
            Query($"select sNum, sTrader, dTotal, sShipAddr1 from tJourDoc where nLedger = 1 and nType = {type}").ToDictionary(r => (string)r["sNum"] + "/" + (string)r["sTrader"]);

        [Fact]
        public void ImportPurchaseInvoicesPostsInvoicesIntoStockAndFailsAnUnknownVendor()
        {
            var (widget, gadget) = (Stock("WIDGET", "dInStock"), Stock("GADGET", "dInStock"));
            var folder = Input("import-purchase-invoices", "PurchaseInvoices",
                new PurchaseInvoice { ExternalId = "pi-1", Vendor = new Vendor { Name = "Pine Supplies" }, InvoiceNumber = "P-100", LineItems = { Line("WIDGET", quantity: 10, price: 5), Line("GADGET", quantity: 2, price: 20) } },
                new PurchaseInvoice { ExternalId = "pi-2", Vendor = new Vendor { Name = "Cedar Wholesale" }, InvoiceNumber = "C-7", LineItems = { new LineItem { Description = "Consulting", Quantity = 1, Price = 100, Account = "5020" } } },
                new PurchaseInvoice { ExternalId = "pi-3", Vendor = new Vendor { Name = "Nobody Ltd" }, InvoiceNumber = "N-1", LineItems = { Line("WIDGET", quantity: 1, price: 5) } });

            Run("import-purchase-invoices", Task<ImportPurchaseInvoices>(folder));

            Assert.Equal(new[] { "pi-1", "pi-2" }, Output<PurchaseInvoice>(Path.Combine(folder, "ok.xml"), "PurchaseInvoices").Select(o => o.ExternalId));
            var invoices = Documents(0);
            Assert.Equal(90.0, invoices["P-100/Pine Supplies"]["dTotal"]);
            Assert.Equal(100.0, invoices["C-7/Cedar Wholesale"]["dTotal"]);
            Assert.Equal(widget + 10, Stock("WIDGET", "dInStock"));
            Assert.Equal(gadget + 2, Stock("GADGET", "dInStock"));
            Assert.Equal(5.0, Stock("WIDGET", "dLastPPrce"));
            var failed = Output<PurchaseInvoice>(Path.Combine(folder, "fail.xml"), "PurchaseInvoices").Single();
            Assert.Equal("pi-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("Nobody Ltd"));
        }

        [Fact]
        public void ImportPurchaseOrdersEntersOrdersOnOrderAndFailsAQuantityOnAnOrder()
        {
            var (widget, gadget) = (Stock("WIDGET", "dQtyOnOrd"), Stock("GADGET", "dQtyOnOrd"));
            var folder = Input("import-purchase-orders", "PurchaseOrders",
                new PurchaseOrder { ExternalId = "po-1", Vendor = new Vendor { Name = "Pine Supplies" }, LineItems = { Line("WIDGET", ordered: 20, price: 5) } },
                new PurchaseOrder { ExternalId = "po-2", Vendor = new Vendor { Name = "Cedar Wholesale" }, ShippingDate = new System.DateTime(2026, 12, 20), ShippingAddress = new ShippingAddress { Address1 = "9 Dock Road" }, LineItems = { Line("GADGET", ordered: 5, price: 18) } },
                new PurchaseOrder { ExternalId = "po-3", Vendor = new Vendor { Name = "Pine Supplies" }, LineItems = { Line("WIDGET", quantity: 1) } });

            Run("import-purchase-orders", Task<ImportPurchaseOrders>(folder));

            var ok = Output<PurchaseOrder>(Path.Combine(folder, "ok.xml"), "PurchaseOrders");
            Assert.Equal(new[] { "po-1", "po-2" }, ok.Select(o => o.ExternalId));
            var orders = Documents(1);
            Assert.Equal(100.0, orders[ok[0].PurchaseOrderNumber + "/Pine Supplies"]["dTotal"]);
            Assert.Equal("9 Dock Road", orders[ok[1].PurchaseOrderNumber + "/Cedar Wholesale"]["sShipAddr1"]);
            Assert.Equal(widget + 20, Stock("WIDGET", "dQtyOnOrd"));
            Assert.Equal(gadget + 5, Stock("GADGET", "dQtyOnOrd"));
            var failed = Output<PurchaseOrder>(Path.Combine(folder, "fail.xml"), "PurchaseOrders").Single();
            Assert.Equal("po-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("quantity field is not enabled"));
        }

        [Fact]
        public void ImportPurchaseQuotesEntersQuotesAndFailsLineJobSites()
        {
            var onOrder = Stock("WIDGET", "dQtyOnOrd");
            var folder = Input("import-purchase-quotes", "PurchaseQuotes",
                new PurchaseQuote { ExternalId = "pq-1", Vendor = new Vendor { Name = "Pine Supplies" }, LineItems = { Line("WIDGET", ordered: 100, price: 4.5) } },
                new PurchaseQuote { ExternalId = "pq-2", Vendor = new Vendor { Name = "Cedar Wholesale" }, LineItems = { Line("GADGET", ordered: 10) } },
                new PurchaseQuote { ExternalId = "pq-3", Vendor = new Vendor { Name = "Pine Supplies" }, LineItems = { new LineItem { ItemNumber = "WIDGET", Ordered = 1, JobSites = new System.Collections.Generic.List<JobSite> { new JobSite { Site = "North Site", Percentage = 100 } } } } });

            Run("import-purchase-quotes", Task<ImportPurchaseQuotes>(folder));

            var ok = Output<PurchaseQuote>(Path.Combine(folder, "ok.xml"), "PurchaseQuotes");
            Assert.Equal(new[] { "pq-1", "pq-2" }, ok.Select(o => o.ExternalId));
            var quotes = Documents(2);
            Assert.Equal(450.0, quotes[ok[0].PurchaseQuoteNumber + "/Pine Supplies"]["dTotal"]);
            Assert.Equal(200.0, quotes[ok[1].PurchaseQuoteNumber + "/Cedar Wholesale"]["dTotal"]);
            Assert.Equal(onOrder, Stock("WIDGET", "dQtyOnOrd"));
            var failed = Output<PurchaseQuote>(Path.Combine(folder, "fail.xml"), "PurchaseQuotes").Single();
            Assert.Equal("pq-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("JobSites can't be specified"));
        }
    }
}
