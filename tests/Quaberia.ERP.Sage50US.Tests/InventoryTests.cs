using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Objects.COM;
using Quaberia.ERP.Sage50US.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50US.Tests
{
    /// <summary>Inventory items through the COM import and export, and their prices through the SDK.</summary>
    public class InventoryTests
    {
        public InventoryTests()
        {
            Connection.ToString();
        }

        static Inventory Item(string id, InventoryTypeEnum type, string description, decimal price, string salesAccount) => new Inventory
        {
            Id = id,
            Type = type,
            Description = description,
            SalesAccountReference = salesAccount,
            PriceLevels = new BaseObjectList<PriceLevel> { new PriceLevel { Level = 1, UnitPrice = price }, new PriceLevel { Level = 2, UnitPrice = price - 1 } },
            CustomFields = new BaseObjectList<CustomField> { new CustomField { Name = "Field 2", Value = "blue" } }
        };

        [Fact]
        public void ImportInventoryAddsItemsAndFailsOneWithAnUnknownAccount()
        {
            var folder = Input("import-inventory", Item("BOLT", InventoryTypeEnum.StockItem, "Steel bolt", 0.75m, "40000"), Item("SETUP", InventoryTypeEnum.ServiceItem, "Setup service", 90m, "40000"),
                Item("NUT", InventoryTypeEnum.StockItem, "Steel nut", 0.25m, "99999"));

            Run("import-inventory", new ImportInventory { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });

            var items = All(c => c.Factories.InventoryItemFactory.List()).ToDictionary(i => i.ID);
            Assert.IsType<Sage.Peachtree.API.StockItem>(items["BOLT"]);
            Assert.IsType<Sage.Peachtree.API.ServiceItem>(items["SETUP"]);
            Assert.Equal(0.75m, items["BOLT"].PriceLevels[0].UnitPrice);
            Assert.Equal(89m, items["SETUP"].PriceLevels[1].UnitPrice);
            Assert.Equal("blue", items["BOLT"].CustomFieldValues[1].Value);
            Assert.False(items.ContainsKey("NUT"));
            var ok = Output<Inventory>(Path.Combine(folder, "ok.xml"));
            Assert.Equal(items["BOLT"].Key.Guid.ToString(), ok.Single(i => i.Id == "BOLT").Key);
            Assert.Contains("99999", Output<Inventory>(Path.Combine(folder, "fail.xml")).Single().ImportMessages.Single().Message);
        }

        [Fact]
        public void ExportInventoryWritesTheItemsTheFilterChooses()
        {
            var file = Path.Combine(WorkflowHost.NewFolder("export-inventory"), "inventory.xml");
            var task = new ExportInventoryV3 { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All };
            task.Filters = new List<ComExportFilter<PAWItemFilterFieldEnum>> { new ComExportFilter<PAWItemFilterFieldEnum> { Field = PAWItemFilterFieldEnum.ItemId, Operation = FilterOperationEnum.Mask, ValueFrom = new QuaberiaObject("*DGET"), ValueTo = new QuaberiaObject(string.Empty) } };

            Run("export-inventory", task);

            var exported = Output<Inventory>(file).ToDictionary(i => i.Id);
            Assert.Equal(new[] { "GADGET", "WIDGET" }, exported.Keys.OrderBy(k => k));
            Assert.Equal(InventoryTypeEnum.StockItem, exported["WIDGET"].Type);
            Assert.Equal(12.5m, exported["WIDGET"].SalePrice);
            Assert.Equal("Red gadget", exported["GADGET"].Description);
            Assert.Equal("40000", exported["GADGET"].SalesAccountReference);
        }

        [Fact]
        public void ExportPricesWritesEveryPriceLevel()
        {
            var file = Path.Combine(WorkflowHost.NewFolder("export-prices"), "prices.xml");

            Run("export-prices", new ExportPrices { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });

            var exported = Output<Prices>(file).ToDictionary(p => p.InventoryItemReference);
            Assert.Equal(12.5m, exported["WIDGET"].PriceLevels.First(l => l.Level == 1).UnitPrice);
            Assert.Equal(40m, exported["GADGET"].PriceLevels.First(l => l.Level == 1).UnitPrice);
            Assert.Equal(10, exported["GADGET"].PriceLevels.Count);
            Assert.Equal("Price Level 2", exported["WIDGET"].PriceLevels[1].Name);
        }
    }
}
