using System.IO;
using System.Linq;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    public class PriceListTests
    {
        public PriceListTests()
        {
            new OrderTests();
        }

        [Fact]
        public void ImportPriceListsAddsTheListAndItsPricesFailingAnUnknownProductThenExportPriceListsWritesThem()
        {
            var list = new PriceList { Id = "pl", Reference = "TRADE", Name = "Trade prices", Currency = "GBP", Type = PriceListType.Product };
            list.Prices.Add(new Price { Id = "p1", StockCode = "WIDGET", DiscountType = PriceListDiscountType.Fixed, Value = 2.0 });
            list.Prices.Add(new Price { Id = "p2", StockCode = "GADGET", DiscountType = PriceListDiscountType.Fixed, Value = 8.0 });
            list.Prices.Add(new Price { Id = "p3", StockCode = "NOSUCH", DiscountType = PriceListDiscountType.Fixed, Value = 1.0 });
            var company = new Company();
            company.PriceLists.Add(list);
            var file = Input("price-lists", company);
            var folder = Path.GetDirectoryName(file);
            var import = new ImportPriceLists { ConnectionPointer = Connection, InputFile = FileValue(file), SuccessFile = FileValue(file + ".ok"), FailFile = FileValue(file + ".fail") };
            var export = new ExportPriceLists { ConnectionPointer = Connection, ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "export.xml")) };

            var (workflow, log) = WorkflowHost.SaveAndRun("price-lists", null, import, export);

            Assert.Equal("Trade prices", Records("PriceListRecord").Single(r => r.Text("REFERENCE") == "TRADE").Text("NAME"));
            var prices = Records("PriceRecord").Where(p => p.Text("EXT_REF") == "TRADE").ToDictionary(p => p.Text("STOCK_CODE"), p => (double)p["STORED_PRICE"]);
            Assert.Equal(2.0, prices["WIDGET"]);
            Assert.Equal(8.0, prices["GADGET"]);
            Assert.False(prices.ContainsKey("NOSUCH"));
            Assert.Equal("p3", Output(file + ".fail").PriceLists.Cast<PriceList>().Single().Prices.Cast<Price>().Single().Id);
            Assert.True(workflow.Tasks[1].Success, log.All);
            var exported = Output(Path.Combine(folder, "export.xml")).PriceLists.Cast<PriceList>().Single(l => l.Reference == "TRADE");
            Assert.Equal(new[] { "GADGET", "WIDGET" }, exported.Prices.Cast<Price>().Select(p => p.StockCode).OrderBy(c => c));
        }

        [Fact]
        public void ImportPriceListsAddsTheListOfACustomerWithItsPrices()
        {
            var list = new PriceList { Id = "pl-shop", Reference = "SHOP01", Type = PriceListType.Customer };
            list.Prices.Add(new Price { Id = "p4", StockCode = "WIDGET", DiscountType = PriceListDiscountType.Fixed, Value = 2.2 });
            var company = new Company();
            company.PriceLists.Add(list);
            var file = Input("customer-price-list", company);
            var import = new ImportPriceLists { ConnectionPointer = Connection, InputFile = FileValue(file), SuccessFile = FileValue(file + ".ok"), FailFile = FileValue(file + ".fail") };

            var (workflow, log) = WorkflowHost.SaveAndRun("customer-price-list", null, import);

            Assert.Equal("Corner Shop", Records("PriceListRecord").Single(r => r.Text("REFERENCE") == "SHOP01").Text("NAME"));
            Assert.Equal(2.2, Records("PriceRecord").Where(p => p.Text("EXT_REF") == "SHOP01").Select(p => (double)p["STORED_PRICE"]).Single());
        }
    }
}
