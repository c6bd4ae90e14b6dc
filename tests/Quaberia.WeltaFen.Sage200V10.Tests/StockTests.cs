using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The stock record import creates and updates stock items in the default product group and
    /// links their suppliers; a product without a SKU goes to the fail file with its message.
    /// </summary>
    public class StockTests
    {
        [Fact]
        public void ImportStockRecords()
        {
            var group = Add("ProductGroup", ("Code", "GEN"), ("Description", "General"));
            var existing = Add("StockItem", ("Code", "BOLT-10"), ("Name", "Old bolt"), ("ProductGroupID", group));
            Add("StockItemPrice", ("StockItemID", existing), ("PriceBandID", StandardBand), ("Price", 2m), ("UseStandard", false));
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "STEEL01"), ("SupplierAccountName", "Steel Co"), ("DefaultTaxCodeID", StandardRate));
            var input = new WeltaFen.Objects.Company();
            input.Products.Add(new Product { Sku = "BOLT-10", Name = "Bolt 10mm", Manufacturer = "Boltworks", TaxCode = 1 });
            var nut = new Product { Sku = "NUT-10", Name = "Nut 10mm", ManufacturerPartNo = "N10", TaxCode = 1 };
            nut.ProductSuppliers.Add(new ProductSupplier { AccountReference = "STEEL01", SupplierStockCode = "S-N10", Preferred = true });
            input.Products.Add(nut);
            input.Products.Add(new Product { Name = "No code" });

            var folder = Path.GetDirectoryName(Input("stock", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportStockRecords();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "stock.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            t.DefaultCategory = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "GEN");
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock", null, task);

            var items = Rows("StockItem").ToDictionary(r => (string)r["Code"]);
            Assert.True(items.ContainsKey("NUT-10"), log.All);
            Assert.Equal(existing, items["BOLT-10"]["StockItemID"]);
            Assert.Equal("Bolt 10mm", items["BOLT-10"]["Name"]);
            Assert.Equal("Boltworks", items["BOLT-10"]["Manufacturer"]);
            Assert.Equal("N10", items["NUT-10"]["PartNumber"]);
            Assert.Contains(Rows("StockItemPrice"), r => r["StockItemID"].Equals(items["NUT-10"]["StockItemID"]) && r["PriceBandID"].Equals(StandardBand));
            var link = Rows("StockItemSupplier").Single();
            Assert.Equal(items["NUT-10"]["StockItemID"], link["ItemDbKey"]);
            Assert.Equal(supplier, link["SupplierDbKey"]);
            Assert.Equal("S-N10", link["SupplierStockCode"]);
            Assert.Equal(new[] { "BOLT-10", "NUT-10" }, Output(success).Products.Select(p => p.Sku));
            var failed = Output(fail).Products.Single();
            Assert.Equal("No code", failed.Name);
            Assert.Contains(failed.Errors, e => e.Description == "No SKU specified");

            // Exported from the same company, the imported products (the new one too) have their names and group.
            var file = Path.Combine(WorkflowHost.NewFolder("stock-export"), "stock.xml");
            var export = new ExportStockRecordsV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "StockItem.ProductGroupID", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, Value = group.ToString(), LiteralValue = true });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock-export", null, export);
            var products = XDocument.Load(file).Root.Element("Products").Elements().ToDictionary(p => (string)p.Element("Sku"));
            Assert.True(products.Count == 2, log.All);
            Assert.Equal("Bolt 10mm", (string)products["BOLT-10"].Element("Name"));
            Assert.Equal("Boltworks", (string)products["BOLT-10"].Element("Manufacturer"));
            Assert.Equal("N10", (string)products["NUT-10"].Element("ManufacturerPartNo"));
            Assert.All(products.Values, p => Assert.Equal("GEN", (string)p.Element("GroupCode")));
        }

        /// <summary>
        /// A bin named as a bin of the item in another warehouse is made in the warehouse it is
        /// imported for; the other warehouse's bin keeps its priority.
        /// </summary>
        [Fact]
        public void ImportStockRecordsMakesABinOfTheSameNameInAnotherWarehouse()
        {
            var item = Add("StockItem", ("Code", "RACK-1"), ("Name", "Rack"), ("ProductGroupID", Add("ProductGroup", ("Code", "RCK"), ("Description", "Racks"))));
            Add("StockItemPrice", ("StockItemID", item), ("PriceBandID", StandardBand), ("Price", 1m), ("UseStandard", false));
            var west = Add("Warehouse", ("Name", "WEST"), ("Description", "West store"));
            Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse));
            Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", west));
            Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", west), ("BinName", "A1"), ("AllocationPriority", 1L));
            var input = new WeltaFen.Objects.Company();
            var rack = new Product { Sku = "RACK-1" };
            rack.Locations.Add(new Location { Name = "HOME", Bins = new BinCollection { new Bin { Name = "A1", AllocationPriority = 5 } } });
            input.Products.Add(rack);

            var folder = Path.GetDirectoryName(Input("stock-bins", input));
            var task = new ImportStockRecords();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "stock-bins.xml"));
            t.SuccessFile = FileValue(Path.Combine(folder, "success.xml"));
            t.FailFile = FileValue(Path.Combine(folder, "fail.xml"));
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock-bins", null, task);

            var bins = Rows("BinItem").Where(r => item.Equals(r["ItemID"])).ToDictionary(r => (long)r["WarehouseID"], r => r["AllocationPriority"]);
            Assert.True(bins.Count == 2, log.All);
            Assert.Equal(5L, bins[HomeWarehouse]);
            Assert.Equal(1L, bins[west]);
        }

        /// <summary>
        /// The stock transaction import posts adjustments in and out, a write-off and goods out to
        /// a customer against the item's warehouse, and a transfer between bins of two warehouses;
        /// too little stock, an unknown product and an unknown write-off reason go to the fail file.
        /// </summary>
        [Fact]
        public void ImportStockTransactions()
        {
            var group = Add("ProductGroup", ("Code", "TRN"), ("Description", "Moved stock"));
            var itemHolding = Add("Holding", ("QuantityInStock", 10m), ("FreeStockAvailable", 10m));
            var item = Add("StockItem", ("Code", "WIDGET-1"), ("Name", "Widget"), ("ProductGroupID", group), ("HoldingID", itemHolding),
                ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.Inventory), ("AverageBuyingPrice", 4m));
            var homeHolding = Add("Holding", ("QuantityInStock", 10m), ("FreeStockAvailable", 10m));
            Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("HoldingID", homeHolding));
            var north = Add("Warehouse", ("Name", "NORTH"), ("Description", "North store"));
            var northHolding = Add("Holding", ("QuantityInStock", 0m), ("FreeStockAvailable", 0m));
            Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", north), ("HoldingID", northHolding));
            var homeBin = Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("BinName", "A1"), ("HoldingID", Add("Holding", ("QuantityInStock", 10m), ("FreeStockAvailable", 10m))));
            var northBin = Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", north), ("BinName", "N1"), ("HoldingID", Add("Holding", ("QuantityInStock", 0m), ("FreeStockAvailable", 0m))));
            var damaged = Add("WriteOffCategory", ("Name", "DAMAGED"));
            Add("SLCustomerAccount", ("CustomerAccountNumber", "STK01"), ("CustomerAccountName", "Stock Customer"), ("DefaultTaxCodeID", StandardRate));
            var input = new WeltaFen.Objects.Company();
            input.StockTransactions.Add(new StockTransaction { Id = "S1", StockTransactionType = StockTransactionType.StockAdjustmentIncrease, StockCode = "WIDGET-1", Qty = 5, Location = "HOME", Reference = "ADJ-IN" });
            input.StockTransactions.Add(new StockTransaction { Id = "S2", StockTransactionType = StockTransactionType.StockAdjustmentDecrease, StockCode = "WIDGET-1", Qty = 3, Reference = "ADJ-OUT" });
            input.StockTransactions.Add(new StockTransaction { Id = "S3", StockTransactionType = StockTransactionType.WriteOff, StockCode = "WIDGET-1", Qty = 2, ReasonCode = "DAMAGED" });
            input.StockTransactions.Add(new StockTransaction { Id = "S4", StockTransactionType = StockTransactionType.GoodsOut, StockCode = "WIDGET-1", Qty = 4, SalesPrice = 9.5, SourceAreaReference = "STK01" });
            input.StockTransactions.Add(new StockTransaction { Id = "S5", StockTransactionType = StockTransactionType.StockAdjustmentDecrease, StockCode = "WIDGET-1", Qty = 50 });
            input.StockTransactions.Add(new StockTransaction { Id = "S6", StockTransactionType = StockTransactionType.StockAdjustmentIncrease, StockCode = "NOPE-1", Qty = 1 });
            input.StockTransactions.Add(new StockTransaction { Id = "S7", StockTransactionType = StockTransactionType.WriteOff, StockCode = "WIDGET-1", Qty = 1, ReasonCode = "LOST" });
            StockItemLocation At(string warehouse, string bin) => new StockItemLocation { Warehouse = warehouse, Bin = bin };
            input.StockTransactions.Add(new StockTransaction { Id = "S8", StockTransactionType = StockTransactionType.StockTransfer, StockCode = "WIDGET-1", Qty = 3, Reference = "MOVE-1", TransferFrom = At("HOME", "A1"), TransferTo = At("NORTH", "N1") });
            input.StockTransactions.Add(new StockTransaction { Id = "S9", StockTransactionType = StockTransactionType.StockTransfer, StockCode = "WIDGET-1", Qty = 50, TransferFrom = At("HOME", "A1"), TransferTo = At("NORTH", "N1") });

            var folder = Path.GetDirectoryName(Input("stocktrans", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportStockTransactions();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "stocktrans.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stocktrans", null, task);

            var moved = Rows("StockMovementActivity");
            Assert.True(moved.Length == 4, log.All);
            Assert.Equal(new[] { 5m, 3m, 2m, 4m }, moved.Select(r => (decimal)r["Quantity"]));
            Assert.Equal("WriteOffCategory", moved[2]["SourceTable"]);
            Assert.Equal(damaged, moved[2]["SourceID"]);
            Assert.Equal("SLCustomerAccount", moved[3]["SourceTable"]);
            decimal InStock(long holding) => (decimal)Rows("Holding").Single(r => r["HoldingID"].Equals(holding))["QuantityInStock"];
            decimal InBin(long bin) => InStock((long)Rows("BinItem").Single(r => r["BinItemID"].Equals(bin))["HoldingID"]);
            Assert.Equal(new[] { 3m, 3m, 6m }, new[] { InStock(homeHolding), InStock(northHolding), InStock(itemHolding) });
            Assert.Equal(new[] { 7m, 3m }, new[] { InBin(homeBin), InBin(northBin) });
            var transfer = Rows("StockTransferOutMovementActivity").Single();
            Assert.Equal(new object[] { homeBin, northBin, 3m, "MOVE-1" }, new[] { transfer["LocationFromID"], transfer["LocationToID"], transfer["Quantity"], transfer["Reference"] });
            var posted = Output(success).StockTransactions;
            Assert.Equal(new[] { "S1", "S2", "S3", "S4", "S8" }, posted.Select(s => s.Id));
            Assert.Equal(moved.Select(r => r["StockMovementActivityID"].ToString()).Concat(new[] { transfer["HistoryEntryID"].ToString() }), posted.Select(s => s.UniqueId));
            var failed = Output(fail).StockTransactions.ToDictionary(s => s.Id);
            Assert.Equal(new[] { "S5", "S6", "S7", "S9" }, failed.Keys);
            Assert.Contains(failed["S9"].Errors, e => e.Description == "Not enough stock in the transfer from warehouse / bin.");
            Assert.Contains(failed["S5"].Errors, e => e.Name == "StockLevelBelowZeroException");
            Assert.Contains(failed["S6"].Errors, e => e.Description == "a stock record with product code NOPE-1 does not exist.");
            Assert.Contains(failed["S7"].Errors, e => e.Description == "a write off reason with code 'LOST' could not be found in Sage 200");
        }
    }
}
