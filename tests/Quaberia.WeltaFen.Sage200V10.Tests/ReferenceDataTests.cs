using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The reference-data imports write the company's currencies, warehouses and price bands
    /// through the business objects; records the code rejects go to the fail file with its message.
    /// </summary>
    public class ReferenceDataTests
    {
        private static T Import<T>(T task, string name, WeltaFen.Objects.Company records, out string success, out string fail) where T : Quaberia.Core.Task
        {
            var folder = Path.GetDirectoryName(Input(name, records));
            success = Path.Combine(folder, "success.xml");
            fail = Path.Combine(folder, "fail.xml");
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, name + ".xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            return task;
        }

        [Fact]
        public void ImportCurrencies()
        {
            var usd = Add("SYSCurrencyISOCode", ("Code", "USD"), ("Name", "US Dollar"));
            var eur = Add("SYSCurrencyISOCode", ("Code", "EUR"), ("Name", "Euro"));
            var amendable = Add("SYSExchangeRateAmendType", ("Name", "Amendable - all transactions"));
            var input = new WeltaFen.Objects.Company();
            input.Currencies.Add(new Currency { Code = "USD", Name = "US Dollar", ExchangeRate = 1.23456789 });
            input.Currencies.Add(new Currency { Code = "EUR", Name = "Euro", ExchangeRate = 1.15 });
            input.Currencies.Add(new Currency { Code = "XYZ", Name = "Unknown", ExchangeRate = 2 });
            input.Currencies.Add(new Currency { Code = "EUR", Name = "No rate" });

            var task = Import(new ImportCurrencies(), "currencies", input, out var success, out var fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-currencies", null, task);

            var currencies = Rows("SYSCurrency").Where(r => r["SYSCurrencyISOCodeID"].Equals(usd) || r["SYSCurrencyISOCodeID"].Equals(eur)).ToDictionary(r => (string)r["Symbol"]);
            Assert.Equal(new[] { "EUR", "USD" }, currencies.Keys.OrderBy(k => k));
            Assert.DoesNotContain(Rows("SYSCurrency"), r => (string)r["Symbol"] == "XYZ");
            Assert.Equal(1.234568m, currencies["USD"]["OneUnitBaseEquals"]);
            Assert.Equal(usd, currencies["USD"]["SYSCurrencyISOCodeID"]);
            Assert.Equal(eur, currencies["EUR"]["SYSCurrencyISOCodeID"]);
            Assert.Equal(amendable, currencies["EUR"]["SYSExchangeRateAmendTypeID"]);
            Assert.Equal(new[] { "EUR", "USD" }, Output(success).Currencies.Select(c => c.Code).OrderBy(c => c));
            var failed = Output(fail).Currencies;
            Assert.Equal(new[] { "XYZ", "EUR" }, failed.Select(c => c.Code));
            Assert.Contains(failed[0].Errors, e => e.Description == "'XYZ' is not a valid code, so this record was not processed.");
            Assert.Contains(failed[1].Errors, e => e.Description == "ExchangeRate is a required field for an import of currencies.");
            Assert.Equal(2, workflow.Tasks[0].OutCount);
            Assert.Equal(2, workflow.Tasks[0].ErrorCount);
        }
    

        [Fact]
        public void ImportLocations()
        {
            var gb = Add("SYSCountryCode", ("Name", "United Kingdom"), ("Code", "GB"), ("EU", false));
            var home = HomeWarehouse;
            var input = new WeltaFen.Objects.Company();
            input.Locations.Add(new Location { Name = "HOME", Description = "Main warehouse", VatCountryCode = "GB",
                Address = new Contact { Company = "Stand-in Ltd", Address1 = "1 Dock Road", Town = "Leeds", Postcode = "LS1 1AA" } });
            input.Locations.Add(new Location { Name = "OVERFLOW", Description = "Overflow store", AllowSalesTrading = false,
                Address = new Contact { Address1 = "2 Mill Lane", Town = "York" } });
            input.Locations.Add(new Location { Description = "No name" });

            var task = Import(new ImportLocations(), "locations", input, out var success, out var fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-locations", null, task);

            var warehouses = Rows("Warehouse").ToDictionary(r => (string)r["Name"]);
            // Other tests add warehouses of their own to the shared company.
            Assert.Contains("OVERFLOW", warehouses.Keys);
            Assert.DoesNotContain(warehouses.Values, r => (string)r["Description"] == "No name");
            Assert.Equal(home, warehouses["HOME"]["WarehouseID"]);
            Assert.Equal("Main warehouse", warehouses["HOME"]["Description"]);
            Assert.Equal("Leeds", warehouses["HOME"]["City"]);
            Assert.Equal("Stand-in Ltd", warehouses["HOME"]["PostalName"]);
            Assert.Equal(gb, warehouses["HOME"]["SYSCountryCodeID"]);
            Assert.Equal(false, warehouses["OVERFLOW"]["UseForSalesTrading"]);
            var imported = Output(success).Locations;
            Assert.Equal(new[] { "HOME", "OVERFLOW" }, imported.Select(l => l.Name));
            Assert.Equal(home.ToString(), imported[0].UniqueId);
            Assert.True(imported[0].AllowSalesTrading);
            Assert.Empty(Output(fail).Locations);
            Assert.Contains(log.Errors, e => e.Contains("A name must be provided for the location"));
            Assert.Equal(2, workflow.Tasks[0].OutCount);
        }
    

        [Fact]
        public void ImportPriceBands()
        {
            var pounds = BaseCurrency;
            var standard = StandardBand;
            var bolt = Add("StockItem", ("Code", "BOLT"), ("Name", "Bolt"));
            var nut = Add("StockItem", ("Code", "NUT"), ("Name", "Nut"));
            Add("StockItemPrice", ("StockItemID", bolt), ("PriceBandID", standard), ("Price", 1.5m), ("UseStandard", false));
            Add("StockItemPrice", ("StockItemID", nut), ("PriceBandID", standard), ("Price", 0.25m), ("UseStandard", false));
            var input = new WeltaFen.Objects.Company();
            var trade = new PriceList { Name = "Trade", Currency = "GBP" };
            trade.Prices.Add(new Price { StockCode = "BOLT", StoredPrice = 1.123456 });
            trade.Prices.Add(new Price { StockCode = "NUT", StoredPrice = 0.2 });
            trade.Prices.Add(new Price { StockCode = "WASHER", StoredPrice = 0.1 });
            input.PriceLists.Add(trade);
            var dollars = new PriceList { Name = "Export", Currency = "USD" };
            dollars.Prices.Add(new Price { StockCode = "BOLT", StoredPrice = 2 });
            input.PriceLists.Add(dollars);

            var task = Import(new ImportPriceBands(), "price-bands", input, out var success, out var fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-price-bands", null, task);

            var bands = Rows("PriceBand").ToDictionary(r => (string)r["Name"]);
            Assert.True(bands.ContainsKey("Trade"), log.All);
            // Other tests keep price bands of their own in the shared company; the dollar band was refused.
            Assert.DoesNotContain("Export", bands.Keys);
            Assert.Equal(pounds, bands["Trade"]["SYSCurrencyID"]);
            var tradeKey = bands["Trade"]["PriceBandID"];
            var tradePrices = Rows("StockItemPrice").Where(r => r["PriceBandID"].Equals(tradeKey)).ToDictionary(r => (long)r["StockItemID"], r => (decimal)r["Price"]);
            Assert.Equal(1.12346m, tradePrices[bolt]);
            Assert.Equal(0.2m, tradePrices[nut]);
            Assert.Equal(new[] { "BOLT", "NUT" }, Output(success).PriceLists.Single().Prices.Select(p => p.StockCode));
            var failed = Output(fail).PriceLists;
            Assert.Equal(new[] { "WASHER", "BOLT" }, failed.SelectMany(l => l.Prices).Select(p => p.StockCode));
            Assert.Contains(failed[0].Errors, e => e.Description == "The product 'WASHER' does not exist in Sage");
            Assert.Contains(failed[1].Errors, e => e.Description == "The currency 'USD' does not exist in Sage.");
            Assert.Equal(2, workflow.Tasks[0].OutCount);
            Assert.Equal(2, workflow.Tasks[0].ErrorCount);
        }
    }
}
