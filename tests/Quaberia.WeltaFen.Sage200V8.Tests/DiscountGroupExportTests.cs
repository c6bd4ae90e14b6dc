using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using Sage200SqlServer;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V8.Tests
{
    /// <summary>
    /// Export Discount Groups reads the company's database through SqlClient, here from the SQL Server
    /// stand-in over the company's store (SAGE200_SQLSERVER points the SDK's connection string at it).
    /// </summary>
    public class DiscountGroupExportTests
    {
        static readonly Lazy<SqlServerStandIn> Server = new Lazy<SqlServerStandIn>(() =>
        {
            var server = new SqlServerStandIn(TestCompany.Root, Path.Combine(WorkflowHost.ProgramFolder, "libsage200sqlodbc.so")).Start();
            Environment.SetEnvironmentVariable("SAGE200_SQLSERVER", server.Address);
            return server;
        });

        /// <summary>Adds a row with its own OpLock, as the database's row version gives every row one.</summary>
        static long Row(string table, long opLock, params (string Name, object Value)[] values) =>
            TestCompany.AddKey(table, values.Concat(new[] { ("OpLock", (object)opLock) }).ToArray());

        static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();

        [Fact]
        public void ExportDiscountGroupsWritesEachGroupWithItsProductGroupAndStockItemDiscounts()
        {
            var server = Server.Value;
            string id = Unique();
            long each = Row("Unit", 4, ("Name", "Each"));
            long fixedPrice = TestCompany.AddKey("DiscountType", ("Name", "Fixed price"));

            // Trade: 5% off the widgets group, and a fixed price by quantity for a bolt.
            long trade = Row("CustomerDiscountGroup", 10, ("Name", "TRADE-" + id), ("Description", "Trade customers"));
            long widgets = Row("ProductGroup", 11, ("Code", "WID-" + id), ("Description", "Widgets"));
            long widgetDiscount = Row("ProductGroupDiscount", 12, ("ProductGroupID", widgets), ("Name", "Widget discount"));
            Row("CustProdGroupDiscount", 13, ("CustomerDiscountGroupID", trade), ("ProductGroupDiscountID", widgetDiscount));
            Row("ProdGroupQtyDiscBreak", 14, ("ProductGroupDiscountID", widgetDiscount), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 5m));
            var store = TestCompany.Store;
            StoreRow band = store.Table("PriceBand").Single(b => Convert.ToInt64(b["PriceBandID"]) == TestCompany.StandardBand);
            if (!band.ContainsKey("OpLock")) band["OpLock"] = 3L;
            StoreRow bolt = store.Insert("StockItem", new StoreRow(new Dictionary<string, object> { { "Code", "BOLT-" + id }, { "Name", "Bolt" }, { "ProductGroupID", widgets }, { "OpLock", 15L } }));
            bolt["ItemID"] = bolt["StockItemID"];
            store.Save();
            long boltUnit = Row("StockItemUnit", 16, ("UnitID", each));
            Row("StockItemPrice", 17, ("ItemID", bolt["ItemID"]), ("StockItemID", bolt["ItemID"]), ("PriceBandID", TestCompany.StandardBand), ("Price", 2.5m));
            long boltDiscount = Row("StockItemDiscount", 18, ("StockItemID", bolt["ItemID"]), ("StockItemUnitID", boltUnit), ("DiscountTypeID", fixedPrice), ("Name", "Bolt price"));
            Row("CustStockItemDiscount", 19, ("CustomerDiscountGroupID", trade), ("StockItemDiscountID", boltDiscount));
            Row("StockItemQtyDiscBreak", 20, ("StockItemDiscountID", boltDiscount), ("QuantityMoreThan", 10m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 2.25m));
            Row("StockItemQtyDiscBreak", 21, ("StockItemDiscountID", boltDiscount), ("QuantityMoreThan", 50m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 2m));

            // Retail: 2.5% off gadgets above 5, 7.5% above 20.
            long retail = Row("CustomerDiscountGroup", 30, ("Name", "RETAIL-" + id), ("Description", "Retail customers"));
            long gadgets = Row("ProductGroup", 31, ("Code", "GAD-" + id), ("Description", "Gadgets"));
            long gadgetDiscount = Row("ProductGroupDiscount", 32, ("ProductGroupID", gadgets), ("Name", "Gadget breaks"));
            Row("CustProdGroupDiscount", 33, ("CustomerDiscountGroupID", retail), ("ProductGroupDiscountID", gadgetDiscount));
            Row("ProdGroupQtyDiscBreak", 34, ("ProductGroupDiscountID", gadgetDiscount), ("QuantityMoreThan", 5m), ("DiscountPercentValue", 2.5m));
            Row("ProdGroupQtyDiscBreak", 35, ("ProductGroupDiscountID", gadgetDiscount), ("QuantityMoreThan", 20m), ("DiscountPercentValue", 7.5m));

            var output = Path.Combine(WorkflowHost.NewFolder("discounts"), "groups.xml");
            // Not all records: those changed since the last OpLock exported (none yet).
            var task = new ExportDiscountGroups { ConnectionPointer = TestCompany.Connection(), OutputFile = FileValue(output) };
            var (workflow, log) = WorkflowHost.SaveAndRun("export-discount-groups", null, task);

            var ran = (ExportDiscountGroups)workflow.Tasks.Single();
            Assert.True(ran.LastResult == ResultCode.Success, string.Join("\n", log.All));
            Assert.Equal(0, ran.ErrorCount);
            Assert.True(ran.OpLock >= 35);
            WeltaFen.Objects.Company company;
            using (var stream = File.OpenRead(output))
            {
                company = Quaberia.Common.Serialization.SerializeStreamHelper.Deserialize<WeltaFen.Objects.Company>(stream);
            }

            DiscountGroup tradeGroup = company.DiscountGroups.Single(g => g.Reference == "TRADE-" + id);
            Assert.Equal("Trade customers", tradeGroup.Description);
            Assert.Equal(2, tradeGroup.Discounts.Count);
            Discount widget = tradeGroup.Discounts.Single(d => d.Type == DiscountGroupTypeEnum.ProductGroup);
            Assert.Equal(("WID-" + id, "Widget discount", DiscountTypeEnum.FlatRate, 5d), (widget.Code, widget.Name, widget.DiscountType, widget.Value));
            Discount boltPrice = tradeGroup.Discounts.Single(d => d.Type == DiscountGroupTypeEnum.StockItem);
            Assert.Equal(("BOLT-" + id, "Bolt", DiscountTypeEnum.QtyBreak, AdjustmentTypeEnum.Fixedprice), (boltPrice.Code, boltPrice.Description, boltPrice.DiscountType, boltPrice.AdjustmentType));
            Assert.Equal(("WID-" + id, "Each", 2.5d), (boltPrice.ProductGroup, boltPrice.Unit, boltPrice.StandardPrice));
            Assert.Equal(new[] { (10d, 2.25d, ModifierTypeEnum.Fixed), (50d, 2d, ModifierTypeEnum.Fixed) },
                boltPrice.ProductQtyBreaks.Select(b => (b.Quantity.Value, b.Value.Value, b.ModifierType)).OrderBy(b => b.Item1));

            DiscountGroup retailGroup = company.DiscountGroups.Single(g => g.Reference == "RETAIL-" + id);
            Discount gadget = retailGroup.Discounts.Single();
            Assert.Equal(("GAD-" + id, DiscountTypeEnum.QtyBreak), (gadget.Code, gadget.DiscountType));
            Assert.Equal(new[] { (5d, 2.5d), (20d, 7.5d) }, gadget.ProductQtyBreaks.Select(b => (b.Quantity.Value, b.Value.Value)).OrderBy(b => b.Item1));
            Assert.Contains(server.Queries, q => q.StartsWith("WITH Prices AS ("));
        }

        [Fact]
        public void ExportDiscountGroupsMarksANegativeBreakAsMinus()
        {
            Server.Value.ToString();
            string id = Unique();
            long group = Row("CustomerDiscountGroup", 40, ("Name", "NEG-" + id), ("Description", "Negative"));
            long widgets = Row("ProductGroup", 41, ("Code", "NEG-" + id), ("Description", "Widgets"));
            long discount = Row("ProductGroupDiscount", 42, ("ProductGroupID", widgets), ("Name", "Breaks"));
            Row("CustProdGroupDiscount", 43, ("CustomerDiscountGroupID", group), ("ProductGroupDiscountID", discount));
            Row("ProdGroupQtyDiscBreak", 44, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 5m), ("DiscountPercentValue", -2.5m));
            Row("ProdGroupQtyDiscBreak", 45, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 20m), ("DiscountPercentValue", 7.5m));
            // The tables that the stock item half of the query reads, with no discount of the group.
            var store = TestCompany.Store;
            StoreRow band = store.Table("PriceBand").Single(b => Convert.ToInt64(b["PriceBandID"]) == TestCompany.StandardBand);
            if (!band.ContainsKey("OpLock")) band["OpLock"] = 3L;
            store.Save();
            Row("CustStockItemDiscount", 46, ("CustomerDiscountGroupID", 0L), ("StockItemDiscountID", 0L));
            Row("StockItemDiscount", 46, ("Name", "None"), ("DiscountTypeID", 0L), ("StockItemID", 0L), ("StockItemUnitID", 0L));
            Row("DiscountType", 46, ("Name", "Percentage"));
            Row("StockItem", 46, ("ItemID", 0L), ("Code", "NEG-" + id), ("Name", "None"), ("ProductGroupID", 0L));
            Row("StockItemQtyDiscBreak", 46, ("StockItemDiscountID", 0L), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 0m));
            Row("StockItemUnit", 46, ("UnitID", 0L));
            Row("Unit", 46, ("Name", "Each"));
            Row("StockItemPrice", 46, ("ItemID", 0L), ("StockItemID", 0L), ("PriceBandID", 0L), ("Price", 0m));

            var output = Path.Combine(WorkflowHost.NewFolder("discounts-negative"), "groups.xml");
            var task = new ExportDiscountGroups { ConnectionPointer = TestCompany.Connection(), OutputFile = FileValue(output) };
            var (workflow, log) = WorkflowHost.SaveAndRun("export-discount-groups-negative", null, task);

            // A negative percent (-2.5) is exported as its size with the Minus modifier.
            Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, string.Join("\n", log.All));
            var breaks = TestCompany.Output(output).DiscountGroups.Single(g => g.Reference == "NEG-" + id).Discounts.Single().ProductQtyBreaks;
            Assert.Equal(new[] { (5d, 2.5d, ModifierTypeEnum.Minus), (20d, 7.5d, ModifierTypeEnum.Surcharge) },
                breaks.Select(b => (b.Quantity.Value, b.Value.Value, b.ModifierType)).OrderBy(b => b.Item1));
        }

        [Fact]
        public void WarehouseOptionsAreReadFromTheCompanyNamedAfterAChange()
        {
            Server.Value.ToString();
            string other = "Other " + Unique();
            var store = CompanyStore.Open(Path.Combine(TestCompany.Root, other));
            store.Insert("Warehouse", new StoreRow(new Dictionary<string, object> { { "Name", "AWAY" }, { "Description", "Away" } }));
            store.Save();
            var company = new Helpers.Sage200Company { Username = "manager", Password = "secret", CompanyName = TestCompany.Name };
            var warehouses = new OptionProviders.WarehouseOptionProvider();
            Assert.Contains("HOME", warehouses.GetOptions(company).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));

            // The designer's list, opened again once the connection names another company, lists that company's warehouses.
            company.CompanyName = other;
            Assert.Equal(new[] { "AWAY" }, warehouses.GetOptions(company).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));
            company.Close();
        }

        [Fact]
        public void ExportDiscountGroupsCancelledKeepsTheLastRunsOpLock()
        {
            Server.Value.ToString();
            string id = Unique();
            long group = Row("CustomerDiscountGroup", 60, ("Name", "CAN-" + id), ("Description", "Cancelled"));
            long widgets = Row("ProductGroup", 61, ("Code", "CAN-" + id), ("Description", "Widgets"));
            long discount = Row("ProductGroupDiscount", 62, ("ProductGroupID", widgets), ("Name", "Breaks"));
            Row("CustProdGroupDiscount", 63, ("CustomerDiscountGroupID", group), ("ProductGroupDiscountID", discount));
            Row("ProdGroupQtyDiscBreak", 64, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 5m), ("DiscountPercentValue", 2.5m));
            Row("ProdGroupQtyDiscBreak", 65, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 20m), ("DiscountPercentValue", 7.5m));
            // The tables that the stock item half of the query reads, unchanged since the last run.
            var store = TestCompany.Store;
            StoreRow band = store.Table("PriceBand").Single(b => Convert.ToInt64(b["PriceBandID"]) == TestCompany.StandardBand);
            if (!band.ContainsKey("OpLock")) band["OpLock"] = 3L;
            store.Save();
            Row("CustStockItemDiscount", 1, ("CustomerDiscountGroupID", 0L), ("StockItemDiscountID", 0L));
            Row("StockItemDiscount", 1, ("Name", "None"), ("DiscountTypeID", 0L), ("StockItemID", 0L), ("StockItemUnitID", 0L));
            Row("DiscountType", 1, ("Name", "Percentage"));
            Row("StockItem", 1, ("ItemID", 0L), ("Code", "CAN-" + id), ("Name", "None"), ("ProductGroupID", 0L));
            Row("StockItemQtyDiscBreak", 1, ("StockItemDiscountID", 0L), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 0m));
            Row("StockItemUnit", 1, ("UnitID", 0L));
            Row("Unit", 1, ("Name", "Each"));
            Row("StockItemPrice", 1, ("ItemID", 0L), ("StockItemID", 0L), ("PriceBandID", 0L), ("Price", 0m));

            var output = Path.Combine(WorkflowHost.NewFolder("discounts-cancelled"), "groups.xml");
            // Changed since the last run, which stored OpLock 59: the two rows of the group.
            var task = new ExportDiscountGroups { ConnectionPointer = TestCompany.Connection(), OutputFile = FileValue(output), OpLock = 59 };
            var log = new MemoryLog();
            Quaberia.Core.RunTime.RunWorkflow(WorkflowHost.Save("export-discount-groups-cancelled", task), new CancelAfterFirstRow(), log);

            // Cancelled after the first row, the run keeps the OpLock of the last run, so the next one reads the unread row.
            var ran = (ExportDiscountGroups)Quaberia.Core.RunTime.ActiveWorkflow.Tasks.Single();
            Assert.True(ran.LastResult == ResultCode.Cancelled, log.All);
            Assert.Equal(59, ran.OpLock);
        }
    }
}
