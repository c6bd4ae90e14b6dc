using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Tasks;
using Xunit;
using static Quaberia.ERP.Sage50CAV2024_1.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50CAV2024_1.Tests
{
    public class ItemTests
    {
        public ItemTests()
        {
            Connection.ToString();
        }

        [Fact]
        public void ImportItemsCreatesStockAndServiceItemsAndFailsAnUnknownAccount()
        {
            var folder = Input("import-items", "Items",
                new Item { ExternalId = "i-1", Number = "SPROCKET", Description = "Steel sprocket", Type = ItemTypeEnum.Inventory, Accounts = new ItemAccounts { Asset = "1200", Cogs = "5020", Revenue = "4020" }, Units = new ItemUnits { StockingUnitOfMeasure = "Box" } },
                new Item { ExternalId = "i-2", Number = "REPAIR", Description = "Repair hour", Type = ItemTypeEnum.Service, Accounts = new ItemAccounts { Revenue = "4020" } },
                new Item { ExternalId = "i-3", Number = "BOLT", Description = "Bolt", Type = ItemTypeEnum.Inventory, Accounts = new ItemAccounts { Asset = "9999", Cogs = "5020" } });
            var task = new ImportItems { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-items", task);

            var items = Query("select i.sPartCode, i.sName, i.bService, i.lAcNAsset, i.lAcNRev, i.sStockUnit, (select count(*) from tInvByLn b where b.lInventId = i.lId) Locations, (select dPrice from tInvPrc p where p.lInventId = i.lId and p.lPrcListId = 1) Regular from tInvent i").ToDictionary(r => (string)r["sPartCode"]);
            Assert.Equal("Steel sprocket", items["SPROCKET"]["sName"]);
            Assert.Equal(12000000L, items["SPROCKET"]["lAcNAsset"]);
            Assert.Equal("Box", items["SPROCKET"]["sStockUnit"]);
            Assert.Equal(1L, items["SPROCKET"]["Locations"]);
            Assert.Equal((byte)1, items["REPAIR"]["bService"]);
            Assert.Equal(40200000L, items["REPAIR"]["lAcNRev"]);
            Assert.False(items.ContainsKey("BOLT"));
            Assert.Equal(new[] { "SPROCKET", "REPAIR" }, Output<Item>(Path.Combine(folder, "ok.xml"), "Items").Select(i => i.Number));
            var failed = Output<Item>(Path.Combine(folder, "fail.xml"), "Items").Single();
            Assert.Equal("i-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("9999"));
        }

        [Fact]
        public void ExportItemsWritesPricesQuantitiesAndTaxesOfEveryItem()
        {
            Execute("insert into tTaxAuth values (1, 'GST'), (2, 'PST'); insert into tInvTxDt values (1, 1, 0, '2026-01-05', '1899-12-30 09:00:00'), (1, 2, 1, '2026-01-05', '1899-12-30 09:00:00')");
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-items");
            var task = new ExportItems { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "items.xml")), ExportPrices = true, ExportQuantities = true, ExportTaxes = true, PageSize = 1 };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            Run("export-items", task);

            var items = Output<Item>(Path.Combine(folder, "items.xml"), "Items").ToDictionary(i => i.Number);
            var widget = items["WIDGET"];
            Assert.Equal("Blue widget", widget.Description);
            Assert.Equal(ItemTypeEnum.Inventory, widget.Type);
            Assert.Equal("1200", widget.Accounts.Asset);
            Assert.Equal("4020", widget.Accounts.Revenue);
            Assert.Equal(new[] { ("Preferred", 11m), ("Regular", 12.5m) }, widget.Prices.Select(p => (p.PriceList, p.Price.Value)).OrderBy(p => p.PriceList));
            Assert.Equal("Primary", widget.Locations.Single().LocationCode);
            Assert.True(widget.Locations.Single().QuantityOnHand > 0);
            Assert.Equal(new[] { ("GST", false), ("PST", true) }, widget.Taxes.Taxes.Select(t => (t.TaxAuthority, t.TaxExempt.Value)).OrderBy(t => t.TaxAuthority));
            Assert.Equal(ItemTypeEnum.Service, items["INSTALL"].Type);
            Assert.Empty(items["INSTALL"].Locations);
            Assert.Equal(80m, items["INSTALL"].Prices.Single().Price);
        }
    }
}
