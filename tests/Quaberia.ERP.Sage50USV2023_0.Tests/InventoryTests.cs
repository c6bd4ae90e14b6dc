using System.IO;
using System.Linq;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.ERP.Sage50USV2023_0.Tests.SalesTests;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50USV2023_0.Tests
{
    /// <summary>Items imported through the accounts program's importer (one with an unknown account), exported through its exporter, and their prices exported through the SDK.</summary>
    public class InventoryTests
    {
        public InventoryTests()
        {
            Connection.ToString();
        }

        static Inventory Item(string id, string description, string salesAccount) => new Inventory { Id = id, Description = description, Type = InventoryTypeEnum.StockItem, ExternalId = "v23-" + id, SalesAccountReference = salesAccount, InventoryAccountReference = "12000", COGSAccountReference = "50000" };

        [Fact]
        public void InventoryIsImportedThroughTheImporter()
        {
            var files = Files("v2023-import-inventory", Item("V23-BOLT", "Steel bolt", "40000"), Item("V23-NUT", "Steel nut", "40000"), Item("V23-BAD", "No such account", "99999"));

            Run("v2023-import-inventory", new ImportInventory { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var items = All(c => c.Factories.InventoryItemFactory.List()).ToDictionary(i => i.ID);
            Assert.Equal("Steel bolt", items["V23-BOLT"].Description);
            Assert.IsType<Sage.Peachtree.API.StockItem>(items["V23-NUT"]);
            Assert.False(items.ContainsKey("V23-BAD"));
            Assert.Equal(new[] { "V23-BOLT", "V23-NUT" }, Output<Inventory>(Path.Combine(files.Folder, "ok.xml")).Select(i => i.Id));
            Assert.Equal("V23-BAD", Output<Inventory>(Path.Combine(files.Folder, "fail.xml")).Single().Id);
        }

        [Fact]
        public void InventoryIsExportedThroughTheExporter()
        {
            var file = Path.Combine(WorkflowHost.NewFolder("v2023-export-inventory"), "items.xml");
            Run("v2023-export-inventory", new ExportInventoryV3 { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<Inventory>(file).ToDictionary(i => i.Id);
            Assert.Equal("Blue widget", exported["WIDGET"].Description);
            Assert.Equal("40000", exported["GADGET"].SalesAccountReference);
        }

        [Fact]
        public void PricesAreExported()
        {
            var prices = Output<Prices>(Export("v2023-export-prices", () => new ExportPrices { ConnectionPointer = Connection })).ToDictionary(p => p.InventoryItemReference);
            Assert.Equal(12.5m, prices["WIDGET"].PriceLevels.First().UnitPrice);
            Assert.Equal(40m, prices["GADGET"].PriceLevels.First().UnitPrice);
        }
    }
}
