using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// Export Discount Groups reads a company of its own (so that its discount tables hold only this test's rows)
    /// through the SQL Server stand-in that the return note tests start.
    /// </summary>
    public class DiscountGroupExportTests
    {
        [Fact]
        public void ExportDiscountGroupsMarksANegativeBreakAsMinus()
        {
            ReturnNoteExportTests.Server.Value.ToString();
            string name = "V10 Discounts " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string folder = Path.Combine(Path.GetDirectoryName(Folder), name);
            Directory.CreateDirectory(folder);
            var company = new Sage200Company { CompanyName = name, Title = name };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(company);
            }
            long Row(string table, params (string, object)[] values) => AddTo(folder, table, values.Concat(new[] { ("OpLock", (object)5L) }).ToArray());
            long group = Row("CustomerDiscountGroup", ("Name", "TRADE"), ("Description", "Trade"));
            long widgets = Row("ProductGroup", ("Code", "WID"), ("Description", "Widgets"));
            long discount = Row("ProductGroupDiscount", ("ProductGroupID", widgets), ("Name", "Widget breaks"));
            Row("CustProdGroupDiscount", ("CustomerDiscountGroupID", group), ("ProductGroupDiscountID", discount));
            Row("ProdGroupQtyDiscBreak", ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 5m), ("DiscountPercentValue", -2.5m));
            Row("ProdGroupQtyDiscBreak", ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 20m), ("DiscountPercentValue", 7.5m));
            // The tables that the stock item half of the query reads, with no discount of the group.
            Row("CustStockItemDiscount", ("CustomerDiscountGroupID", 0L), ("StockItemDiscountID", 0L));
            Row("StockItemDiscount", ("Name", "None"), ("DiscountTypeID", 0L), ("StockItemID", 0L), ("StockItemUnitID", 0L));
            Row("DiscountType", ("Name", "Percentage"));
            Row("StockItem", ("ItemID", 0L), ("Code", "NONE"), ("Name", "None"), ("ProductGroupID", 0L));
            Row("StockItemQtyDiscBreak", ("StockItemDiscountID", 0L), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 0m));
            Row("StockItemUnit", ("UnitID", 0L));
            Row("Unit", ("Name", "Each"));
            Row("StockItemPrice", ("ItemID", 0L), ("PriceBandID", 0L), ("Price", 0m));
            Row("PriceBand", ("ThisIsTheStandardBand", true));

            var output = Path.Combine(WorkflowHost.NewFolder("v10-discounts"), "groups.xml");
            var task = new ExportDiscountGroups { ConnectionPointer = new ConnectionPointer<Sage200Company>(company), OutputFile = FileValue(output), ExportAll = true };
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-discount-groups", null, task);

            // A negative percent (-2.5) is exported as its size with the Minus modifier.
            Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
            var breaks = Output(output).DiscountGroups.Single().Discounts.Single().ProductQtyBreaks;
            Assert.Equal(new[] { (5d, 2.5d, ModifierTypeEnum.Minus), (20d, 7.5d, ModifierTypeEnum.Surcharge) },
                breaks.Select(b => (b.Quantity.Value, b.Value.Value, b.ModifierType)).OrderBy(b => b.Item1));
        }

        [Fact]
        public void PriceBandOptionsAreReadFromTheCompanyNamedAfterAChange()
        {
            ReturnNoteExportTests.Server.Value.ToString();
            string Company(string band)
            {
                string name = "V10 Bands " + Guid.NewGuid().ToString("N").Substring(0, 6);
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Folder), name));
                AddTo(Path.Combine(Path.GetDirectoryName(Folder), name), "PriceBand", ("Name", band), ("Description", band));
                return name;
            }
            var company = new Sage200Company { CompanyName = Company("TRADE") };
            var bands = new OptionProviders.PriceBandOptionProvider();
            Assert.Equal(new[] { "TRADE" }, bands.GetOptions(company).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));

            // The designer's list, opened again once the connection names another company, lists that company's bands.
            company.CompanyName = Company("RETAIL");
            Assert.Equal(new[] { "RETAIL" }, bands.GetOptions(company).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]));
            company.Close();
        }

        [Fact]
        public void ExportDiscountGroupsCancelledKeepsTheLastRunsOpLock()
        {
            ReturnNoteExportTests.Server.Value.ToString();
            string name = "V10 Discounts " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string folder = Path.Combine(Path.GetDirectoryName(Folder), name);
            Directory.CreateDirectory(folder);
            var company = new Sage200Company { CompanyName = name, Title = name };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(company);
            }
            long Row(string table, long opLock, params (string, object)[] values) => AddTo(folder, table, values.Concat(new[] { ("OpLock", (object)opLock) }).ToArray());
            long group = Row("CustomerDiscountGroup", 60, ("Name", "TRADE"), ("Description", "Trade"));
            long widgets = Row("ProductGroup", 61, ("Code", "WID"), ("Description", "Widgets"));
            long discount = Row("ProductGroupDiscount", 62, ("ProductGroupID", widgets), ("Name", "Widget breaks"));
            Row("CustProdGroupDiscount", 63, ("CustomerDiscountGroupID", group), ("ProductGroupDiscountID", discount));
            Row("ProdGroupQtyDiscBreak", 64, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 5m), ("DiscountPercentValue", 2.5m));
            Row("ProdGroupQtyDiscBreak", 65, ("ProductGroupDiscountID", discount), ("QuantityMoreThan", 20m), ("DiscountPercentValue", 7.5m));
            // The tables that the stock item half of the query reads, unchanged since the last run.
            Row("CustStockItemDiscount", 1, ("CustomerDiscountGroupID", 0L), ("StockItemDiscountID", 0L));
            Row("StockItemDiscount", 1, ("Name", "None"), ("DiscountTypeID", 0L), ("StockItemID", 0L), ("StockItemUnitID", 0L));
            Row("DiscountType", 1, ("Name", "Percentage"));
            Row("StockItem", 1, ("ItemID", 0L), ("Code", "NONE"), ("Name", "None"), ("ProductGroupID", 0L));
            Row("StockItemQtyDiscBreak", 1, ("StockItemDiscountID", 0L), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 0m), ("DiscountAmountValue", 0m));
            Row("StockItemUnit", 1, ("UnitID", 0L));
            Row("Unit", 1, ("Name", "Each"));
            Row("StockItemPrice", 1, ("ItemID", 0L), ("PriceBandID", 0L), ("Price", 0m));
            Row("PriceBand", 1, ("ThisIsTheStandardBand", true));

            var output = Path.Combine(WorkflowHost.NewFolder("v10-discounts-cancelled"), "groups.xml");
            // Changed since the last run, which stored OpLock 59: the two rows of the group.
            var task = new ExportDiscountGroups { ConnectionPointer = new ConnectionPointer<Sage200Company>(company), OutputFile = FileValue(output), OpLock = 59 };
            var log = new MemoryLog();
            Quaberia.Core.RunTime.RunWorkflow(WorkflowHost.Save("sage200v10-discount-groups-cancelled", task), new CancelAfterFirstRow(), log);

            // Cancelled after the first row, the run keeps the OpLock of the last run, so the next one reads the unread row.
            var ran = (ExportDiscountGroups)Quaberia.Core.RunTime.ActiveWorkflow.Tasks.Single();
            Assert.True(ran.LastResult == ResultCode.Cancelled, log.All);
            Assert.Equal(59, ran.OpLock);
        }
    }
}
