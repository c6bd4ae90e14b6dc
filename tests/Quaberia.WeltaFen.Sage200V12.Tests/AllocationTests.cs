using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// Allocate Sales Orders (v12) reads the live orders and each item's free stock through its two
    /// exports and allocates through the sales order update: a line with enough free stock is
    /// allocated in full, one with too little gets what is free, an item with none (or a line at none
    /// of its item's locations) fails its order although its print step succeeds, and an order on hold
    /// is refused by the update; in a company of its own, so that no other test's orders are allocated.
    /// </summary>
    public class AllocationTests
    {
        private static string _folder;

        private static long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private static StoreRow Row(string table, long key)
        {
            return CompanyStore.Open(_folder).Table(table).Single(r => key.Equals(r[table + "ID"]));
        }

        [Fact]
        public void AllocateSalesOrders()
        {
            TestCompany.Connection.ToString();
            _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), "V12 Allocation Ltd");
            Directory.CreateDirectory(_folder);
            var company = new Sage200Company { CompanyName = "V12 Allocation Ltd", Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(company);
            }
            Add("SystemSetting", ("UseSegmentedAddress", true));
            var gbp = Add("SYSCurrencyISOCode", ("Code", "GBP"), ("Name", "Pound Sterling"));
            var currency = Add("SYSCurrency", ("Symbol", "GBP"), ("Name", "Pound Sterling"), ("SYSCurrencyISOCodeID", gbp), ("ThisIsBaseCurrency", true));
            var home = Add("Warehouse", ("Name", "HOME"), ("UseForSalesTrading", true));
            var rate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
            Add("SOPLedger", ("SettingID", Add("SOPSetting", ("AllocateStkOnOrderEntry", false))));
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "ALLOC12"), ("CustomerAccountName", "Allocation Customer"), ("DefaultTaxCodeID", rate));
            var orderType = Add("DocumentType", ("SOPOrderReturnTypeName", "Sales Order"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));

            // The stock table keys its items by ItemID; a row's OpLock (its row version) is above
            // the export's starting value, as every row the accounts program writes is.
            var holdings = new System.Collections.Generic.Dictionary<string, (long Holding, long WarehouseItem)>();
            foreach (var (code, inStock) in new[] { ("BOLT-A", 20m), ("NUT-A", 3m), ("PIN-A", 0m) })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem), ("OpLock", 1L));
                var store = CompanyStore.Open(_folder);
                store.Table("StockItem").Single(r => item.Equals(r["StockItemID"]))["ItemID"] = item;
                store.Save();
                var holding = Add("Holding", ("QuantityInStock", inStock), ("QuantityAllocated", 0m), ("FreeStockAvailable", inStock));
                var warehouseItem = Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", home), ("HoldingID", holding), ("OpLock", 1L));
                holdings[code] = (holding, warehouseItem);
            }

            long Order(string number, DateTime date, DocumentStatusEnum status)
            {
                return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", orderType),
                    ("DocumentStatus", (long)status), ("SLCustomerAccountID", customer), ("WarehouseID", home), ("CurrencyID", currency), ("DocumentDate", date),
                    ("UseInvoiceAddress", true), ("DocumentCreatedBy", "tester"));
            }
            long Line(long order, string code, decimal quantity, int sequence)
            {
                var item = (long)CompanyStore.Open(_folder).Table("StockItem").Single(r => code.Equals(r["Code"]))["StockItemID"];
                var link = Add("SOPStandardItemLink", ("WarehouseItemID", holdings[code].WarehouseItem));
                return Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineKind", "StandardItem"), ("LineTypeID", 0L), ("ItemCode", code), ("ItemID", item),
                    ("LineQuantity", quantity), ("AllocatedQuantity", 0m), ("DespatchReceiptQuantity", 0m), ("PrintSequenceNumber", (long)sequence),
                    ("WarehouseItemID", holdings[code].WarehouseItem), ("SOPStandardItemLinkID", link), ("TaxCodeID", rate));
            }
            var first = Order("0000000501", DateTime.Today.AddDays(-2), DocumentStatusEnum.EnumDocumentStatusLive);
            var bolts = Line(first, "BOLT-A", 8m, 1);
            var nuts = Line(first, "NUT-A", 5m, 2);
            var second = Order("0000000502", DateTime.Today.AddDays(-1), DocumentStatusEnum.EnumDocumentStatusLive);
            var moreBolts = Line(second, "BOLT-A", 4m, 1);
            var pins = Line(second, "PIN-A", 2m, 2);
            // A line with no warehouse is at none of its item's locations, so it has no free stock.
            Add("SOPOrderReturnLine", ("SOPOrderReturnID", second), ("LineKind", "StandardItem"), ("LineTypeID", 0L), ("ItemCode", "NUT-A"), ("LineQuantity", 1m),
                ("AllocatedQuantity", 0m), ("DespatchReceiptQuantity", 0m), ("PrintSequenceNumber", 3L), ("TaxCodeID", rate));
            var held = Order("0000000503", DateTime.Today, DocumentStatusEnum.EnumDocumentStatusOnHold);
            var heldBolts = Line(held, "BOLT-A", 1m, 1);

            var folder = WorkflowHost.NewFolder("v12-allocate");
            var task = new AllocateSalesOrders
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(company),
                SuccessFile = FileValue(Path.Combine(folder, "success.xml")),
                FailFile = FileValue(Path.Combine(folder, "fail.xml")),
                AutoPrint = true
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-allocate", null, task);

            // The oldest order first: 8 of the 20 bolts and the 3 nuts that are free (of 5 ordered).
            Assert.True(8m.Equals(Row("SOPOrderReturnLine", bolts)["AllocatedQuantity"]), log.All);
            Assert.Equal(3m, Row("SOPOrderReturnLine", nuts)["AllocatedQuantity"]);
            // The second order has no pins free, so nothing of it is allocated.
            Assert.Equal(0m, Row("SOPOrderReturnLine", moreBolts)["AllocatedQuantity"]);
            Assert.Equal(0m, Row("SOPOrderReturnLine", pins)["AllocatedQuantity"]);
            Assert.Equal(0m, Row("SOPOrderReturnLine", heldBolts)["AllocatedQuantity"]);
            Assert.Equal(8m, Row("Holding", holdings["BOLT-A"].Holding)["QuantityAllocated"]);
            Assert.Equal(12m, Row("Holding", holdings["BOLT-A"].Holding)["FreeStockAvailable"]);
            Assert.Equal(0m, Row("Holding", holdings["NUT-A"].Holding)["FreeStockAvailable"]);
            Assert.Equal(2, CompanyStore.Open(_folder).Table("SOPAllocationLine").Count);

            Assert.Equal(3, workflow.Tasks[0].InCount);
            var done = TradingCompany.Output(Path.Combine(folder, "success.xml")).SalesOrders;
            Assert.Equal(new[] { "0000000501" }, done.Select(o => o.SalesOrderNumber));
            Assert.Equal(new[] { 8d, 3d }, done[0].SalesOrderItems.Select(i => i.QtyAllocated.Value));
            var failed = TradingCompany.Output(Path.Combine(folder, "fail.xml")).SalesOrders.ToDictionary(o => o.SalesOrderNumber);
            Assert.Equal(new[] { "0000000502", "0000000503" }, failed.Keys.OrderBy(k => k));
            Assert.Contains(failed["0000000502"].Errors, e => e.Description.Contains("PIN-A") && e.Description.EndsWith("there is 0 free stock available for this product in Sage 200"));
            Assert.Contains(failed["0000000502"].Errors, e => e.Description.Contains("NUT-A") && e.Description.EndsWith("there is 0 free stock available for this product in Sage 200"));
            Assert.Contains(failed["0000000503"].Errors, e => e.Description.EndsWith("is on hold in Sage therefore cannot be updated."));
        }
    }
}
