using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using SOPDocumentTypeEnum = Sage.Accounting.SOP.SOPDocumentTypeEnum;
using DocumentStatusEnum = Sage.Accounting.OrderProcessing.DocumentStatusEnum;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// Export Stock Records, and Allocate Sales Orders with the two exports it runs: the live orders
    /// (Export Sales Orders) and each item's free stock (Export Stock Inventory). Allocation goes
    /// through the sales order update, oldest order first: a line with enough free stock is
    /// allocated in full, one with too little gets what is free, an item with none (or a line at none
    /// of its item's locations) fails its order, and an order on hold is refused by the update.
    /// </summary>
    public class AllocationTests
    {
        private string _folder;
        private Sage200Company _company;
        private long _customer, _orderType, _home, _currency, _rate;
        private readonly Dictionary<string, (long Holding, long WarehouseItem, long Item)> _holdings = new Dictionary<string, (long Holding, long WarehouseItem, long Item)>();

        private long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private StoreRow Row(string table, long key)
        {
            return CompanyStore.Open(_folder).Table(table).Single(r => key.Equals(r[table + "ID"]));
        }

        /// <summary>
        /// A company of its own (so that no other test's orders are read or allocated) holding 20
        /// BOLT-B, 3 NUT-B and no PIN-B in its one warehouse; every row the accounts program writes
        /// has an OpLock above the exports' starting value.
        /// </summary>
        private void NewCompany(string name)
        {
            TestCompany.Connection.ToString();
            _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), name);
            Directory.CreateDirectory(_folder);
            _company = new Sage200Company { CompanyName = name, Title = "Sage 200 v10 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(_company);
            }
            Add("SystemSetting", ("UseSegmentedAddress", true));
            var gbp = Add("SYSCurrencyISOCode", ("Code", "GBP"), ("Name", "Pound Sterling"));
            _currency = Add("SYSCurrency", ("Symbol", "GBP"), ("Name", "Pound Sterling"), ("SYSCurrencyISOCodeID", gbp), ("ThisIsBaseCurrency", true));
            _home = Add("Warehouse", ("Name", "HOME"), ("UseForSalesTrading", true));
            _rate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
            Add("SOPLedger", ("SettingID", Add("SOPSetting", ("AllocateStkOnOrderEntry", false))));
            _customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "ALLOC10"), ("CustomerAccountName", "Allocation Customer"), ("DefaultTaxCodeID", _rate));
            _orderType = Add("DocumentType", ("SOPOrderReturnTypeName", "Sales Order"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
            foreach (var (code, inStock) in new[] { ("BOLT-B", 20m), ("NUT-B", 3m), ("PIN-B", 0m) })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem), ("OpLock", 1L));
                var store = CompanyStore.Open(_folder);
                store.Table("StockItem").Single(r => item.Equals(r["StockItemID"]))["ItemID"] = item;
                store.Save();
                var holding = Add("Holding", ("QuantityInStock", inStock), ("QuantityAllocated", 0m), ("FreeStockAvailable", inStock));
                var warehouseItem = Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", _home), ("HoldingID", holding), ("OpLock", 1L));
                _holdings[code] = (holding, warehouseItem, item);
            }
        }

        private long Order(string number, DateTime date, DocumentStatusEnum status)
        {
            return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", _orderType),
                ("DocumentStatus", (long)status), ("SLCustomerAccountID", _customer), ("WarehouseID", _home), ("CurrencyID", _currency), ("DocumentDate", date),
                ("UseInvoiceAddress", true), ("DocumentCreatedBy", "tester"), ("OpLock", 1L));
        }

        private long Line(long order, string code, decimal quantity, int sequence)
        {
            var link = Add("SOPStandardItemLink", ("WarehouseItemID", _holdings[code].WarehouseItem));
            return Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineKind", "StandardItem"), ("LineTypeID", 0L), ("ItemCode", code), ("ItemID", _holdings[code].Item),
                ("LineQuantity", quantity), ("AllocatedQuantity", 0m), ("DespatchReceiptQuantity", 0m), ("PrintSequenceNumber", (long)sequence),
                ("WarehouseItemID", _holdings[code].WarehouseItem), ("SOPStandardItemLinkID", link), ("TaxCodeID", _rate));
        }

        private T Export<T>(T task, string name, out string file) where T : BaseSdkExportTask
        {
            file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = new ConnectionPointer<Sage200Company>(_company);
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            return task;
        }

        private static List<XElement> Exported(string file, string element) => XDocument.Load(file).Root.Element(element).Elements().ToList();

        /// <summary>
        /// Export Sales Orders writes the orders with their lines (stock code, quantities, warehouse);
        /// an invoice, kept in the same table, is left out.
        /// </summary>
        [Fact]
        public void ExportSalesOrders()
        {
            NewCompany("V10 Order Export Ltd");
            var first = Order("0000000701", DateTime.Today.AddDays(-1), DocumentStatusEnum.Live);
            Line(first, "BOLT-B", 8m, 1);
            Line(first, "NUT-B", 5m, 2);
            Line(Order("0000000702", DateTime.Today, DocumentStatusEnum.Live), "PIN-B", 2m, 1);
            var invoiceType = Add("DocumentType", ("SOPOrderReturnTypeName", "Invoice"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.Invoice));
            var invoice = Order("0000000703", DateTime.Today, DocumentStatusEnum.Live);
            var store = CompanyStore.Open(_folder);
            store.Table("SOPOrderReturn").Single(r => invoice.Equals(r["SOPOrderReturnID"]))["DocumentTypeID"] = invoiceType;
            store.Save();

            var task = Export(new ExportSalesOrdersV2(), "v10-sales-orders", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-sales-orders", null, task);

            var orders = Exported(file, "SalesOrders").ToDictionary(o => (string)o.Element("SalesOrderNumber"));
            Assert.True(orders.Count == 2, log.All);
            Assert.Equal(new[] { "0000000701", "0000000702" }, orders.Keys.OrderBy(k => k));
            Assert.Equal("ALLOC10", (string)orders["0000000701"].Element("AccountReference"));
            var lines = orders["0000000701"].Element("SalesOrderItems").Elements().ToList();
            Assert.Equal(new[] { "BOLT-B", "NUT-B" }, lines.Select(l => (string)l.Element("Sku")));
            Assert.Equal(new[] { 8d, 5d }, lines.Select(l => (double)l.Element("QtyOrdered")));
            Assert.All(lines, l => Assert.Equal("HOME", (string)l.Element("Location")));
        }

        /// <summary>
        /// A comment line of an order carries its show-on-documents and picking list settings.
        /// </summary>
        [Fact]
        public void ExportSalesOrdersWritesTheDisplaySettingsOfACommentLine()
        {
            NewCompany("V10 Comment Orders Ltd");
            var order = Order("0000000711", DateTime.Today, DocumentStatusEnum.Live);
            Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineTypeID", Add("LineType", ("Name", "Comment line"))), ("ItemCode", "BOLT-B"), ("ItemDescription", "Ring first"),
                ("ShowOnCustomerDocs", true), ("ShowOnPickingListTypeID", Add("ShowOnPickingListType", ("Name", "Show"))), ("PrintSequenceNumber", 1L), ("TaxCodeID", _rate));

            var task = Export(new ExportSalesOrdersV2(), "v10-comment-orders", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-comment-orders", null, task);

            var line = Exported(file, "SalesOrders").Single().Element("SalesOrderItems").Elements().Single();
            Assert.True((string)line.Element("Text") == "Ring first", log.All);
            Assert.Equal("true", (string)line.Element("ShowOnDocs"));
            Assert.Equal("true", (string)line.Element("ShowOnPickingList"));
        }

        /// <summary>
        /// Export Stock Inventory writes each stock item with its quantities in stock and allocated
        /// in each warehouse; an item held in no warehouse is left out.
        /// </summary>
        [Fact]
        public void ExportStockInventory()
        {
            NewCompany("V10 Stock Export Ltd");
            var store = CompanyStore.Open(_folder);
            store.Table("Holding").Single(r => _holdings["BOLT-B"].Holding.Equals(r["HoldingID"]))["QuantityAllocated"] = 5m;
            store.Save();
            Add("StockItem", ("Code", "LOOSE-B"), ("Name", "Not held"), ("OpLock", 1L));

            var task = Export(new ExportStockInventoryV2(), "v10-stock-inventory", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock-inventory", null, task);

            var items = Exported(file, "Inventories").ToDictionary(i => (string)i.Element("Sku"));
            Assert.True(items.Count == 3, log.All);
            Assert.Equal(new[] { "BOLT-B", "NUT-B", "PIN-B" }, items.Keys.OrderBy(k => k));
            var bolts = items["BOLT-B"].Element("Locations").Elements().Single();
            Assert.Equal("HOME", (string)bolts.Element("Name"));
            Assert.Equal(20d, (double)bolts.Element("QtyInStock"));
            Assert.Equal(5d, (double)bolts.Element("QtyAllocated"));
            Assert.Equal(3d, (double)items["NUT-B"].Element("Locations").Elements().Single().Element("QtyInStock"));
        }

        /// <summary>
        /// Export Stock Records writes each stock item as a product with its group, tax code, stock
        /// and its price on the standard band; an item with no standard price gets a price of zero.
        /// </summary>
        [Fact]
        public void ExportStockRecords()
        {
            NewCompany("V10 Stock Records Ltd");
            var band = Add("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", _currency));
            var trade = Add("PriceBand", ("Name", "Trade"), ("SYSCurrencyID", _currency));
            var group = Add("ProductGroup", ("Code", "FIX"), ("Description", "Fixings"));
            var store = CompanyStore.Open(_folder);
            foreach (var code in _holdings.Keys)
            {
                var item = store.Table("StockItem").Single(r => _holdings[code].Item.Equals(r["StockItemID"]));
                item["ProductGroupID"] = group;
                item["TaxCodeID"] = _rate;
                item["HoldingID"] = _holdings[code].Holding;
            }
            store.Save();
            Add("StockItemPrice", ("StockItemID", _holdings["BOLT-B"].Item), ("PriceBandID", band), ("Price", 2.5m));
            Add("StockItemPrice", ("StockItemID", _holdings["NUT-B"].Item), ("PriceBandID", band), ("Price", 0.4m));
            Add("StockItemPrice", ("StockItemID", _holdings["PIN-B"].Item), ("PriceBandID", trade), ("Price", 0.1m));

            var task = Export(new ExportStockRecordsV2(), "v10-stock-records", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-stock-records", null, task);

            var products = Exported(file, "Products").ToDictionary(p => (string)p.Element("Sku"));
            Assert.True(products.Count == 3, log.All);
            Assert.Equal(new[] { "BOLT-B", "NUT-B", "PIN-B" }, products.Keys.OrderBy(k => k));
            Assert.Equal(2.5, (double)products["BOLT-B"].Element("SalePrice"));
            Assert.Equal(0.4, (double)products["NUT-B"].Element("SalePrice"));
            Assert.Equal(0d, (double)products["PIN-B"].Element("SalePrice"));
            Assert.All(products.Values, p => Assert.Equal("FIX", (string)p.Element("GroupCode")));
            Assert.Equal(20d, (double)products["BOLT-B"].Element("QtyInStock"));
            Assert.Equal(1, (int)products["NUT-B"].Element("TaxCode"));
        }

        [Fact]
        public void AllocateSalesOrders()
        {
            NewCompany("V10 Allocation Ltd");
            // Entered newest first, so that only the sort puts the oldest order first.
            var held = Order("0000000603", DateTime.Today, DocumentStatusEnum.DocumentOnHold);
            var heldBolts = Line(held, "BOLT-B", 1m, 1);
            var second = Order("0000000602", DateTime.Today.AddDays(-1), DocumentStatusEnum.Live);
            var moreBolts = Line(second, "BOLT-B", 4m, 1);
            var pins = Line(second, "PIN-B", 2m, 2);
            // A line with no warehouse is at none of its item's locations, so it has no free stock.
            Add("SOPOrderReturnLine", ("SOPOrderReturnID", second), ("LineKind", "StandardItem"), ("LineTypeID", 0L), ("ItemCode", "NUT-B"), ("ItemID", _holdings["NUT-B"].Item),
                ("LineQuantity", 1m), ("AllocatedQuantity", 0m), ("DespatchReceiptQuantity", 0m), ("PrintSequenceNumber", 3L), ("TaxCodeID", _rate));
            var first = Order("0000000601", DateTime.Today.AddDays(-2), DocumentStatusEnum.Live);
            var bolts = Line(first, "BOLT-B", 8m, 1);
            var nuts = Line(first, "NUT-B", 5m, 2);

            var folder = WorkflowHost.NewFolder("v10-allocate");
            var task = new AllocateSalesOrders
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(_company),
                SuccessFile = FileValue(Path.Combine(folder, "success.xml")),
                FailFile = FileValue(Path.Combine(folder, "fail.xml"))
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-allocate", null, task);

            // The oldest order: all 8 bolts (20 free) and the 3 nuts that are free of the 5 ordered.
            Assert.True(8m.Equals(Row("SOPOrderReturnLine", bolts)["AllocatedQuantity"]), log.All);
            Assert.Equal(3m, Row("SOPOrderReturnLine", nuts)["AllocatedQuantity"]);
            // No pins are free, so nothing of the second order is allocated; the held order is refused.
            Assert.Equal(0m, Row("SOPOrderReturnLine", moreBolts)["AllocatedQuantity"]);
            Assert.Equal(0m, Row("SOPOrderReturnLine", pins)["AllocatedQuantity"]);
            Assert.Equal(0m, Row("SOPOrderReturnLine", heldBolts)["AllocatedQuantity"]);
            Assert.Equal(8m, Row("Holding", _holdings["BOLT-B"].Holding)["QuantityAllocated"]);
            Assert.Equal(12m, Row("Holding", _holdings["BOLT-B"].Holding)["FreeStockAvailable"]);
            Assert.Equal(0m, Row("Holding", _holdings["NUT-B"].Holding)["FreeStockAvailable"]);

            Assert.Equal(3, workflow.Tasks[0].InCount);
            var done = TestCompany.Output(Path.Combine(folder, "success.xml")).SalesOrders;
            Assert.Equal(new[] { "0000000601" }, done.Select(o => o.SalesOrderNumber));
            Assert.Equal(new[] { 8d, 3d }, done[0].SalesOrderItems.Select(i => i.QtyAllocated.Value));
            var failed = TestCompany.Output(Path.Combine(folder, "fail.xml")).SalesOrders.ToDictionary(o => o.SalesOrderNumber);
            Assert.Equal(new[] { "0000000602", "0000000603" }, failed.Keys.OrderBy(k => k));
            Assert.Contains(failed["0000000602"].Errors, e => e.Description.Contains("PIN-B") && e.Description.EndsWith("there is 0 free stock available for this product in Sage 200"));
            Assert.Contains(failed["0000000602"].Errors, e => e.Description.Contains("NUT-B") && e.Description.EndsWith("there is 0 free stock available for this product in Sage 200"));
            Assert.Contains(failed["0000000603"].Errors, e => e.Description.EndsWith("is on hold in Sage therefore cannot be updated."));
        }

        /// <summary>
        /// With printing on: a line that already held 3 of its 8 gets the other 5 and the success
        /// file shows all 8 allocated; an order whose item has no free stock stays failed although
        /// its print step succeeds.
        /// </summary>
        [Fact]
        public void AllocateSalesOrdersWithPrintingKeepsTheAllocatedTotalAndTheFailure()
        {
            NewCompany("V10 Allocation Print Ltd");
            var bolts = Line(Order("0000000611", DateTime.Today.AddDays(-1), DocumentStatusEnum.Live), "BOLT-B", 8m, 1);
            Line(Order("0000000612", DateTime.Today, DocumentStatusEnum.Live), "PIN-B", 2m, 1);
            var store = CompanyStore.Open(_folder);
            store.Table("SOPOrderReturnLine").Single(r => bolts.Equals(r["SOPOrderReturnLineID"]))["AllocatedQuantity"] = 3m;
            store.Save();

            var folder = WorkflowHost.NewFolder("v10-allocate-print");
            var task = new AllocateSalesOrders
            {
                ConnectionPointer = new ConnectionPointer<Sage200Company>(_company),
                SuccessFile = FileValue(Path.Combine(folder, "success.xml")),
                FailFile = FileValue(Path.Combine(folder, "fail.xml")),
                AutoPrint = true
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-allocate-print", null, task);

            Assert.True(8m.Equals(Row("SOPOrderReturnLine", bolts)["AllocatedQuantity"]), log.All);
            var done = TestCompany.Output(Path.Combine(folder, "success.xml")).SalesOrders;
            Assert.Equal(new[] { "0000000611" }, done.Select(o => o.SalesOrderNumber));
            Assert.Equal(8d, done[0].SalesOrderItems.Single().QtyAllocated.Value);
            Assert.Equal(new[] { "0000000612" }, TestCompany.Output(Path.Combine(folder, "fail.xml")).SalesOrders.Select(o => o.SalesOrderNumber));
        }
    }
}
