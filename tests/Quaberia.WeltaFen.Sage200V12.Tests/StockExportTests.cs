using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V12.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using SOPDocumentTypeEnum = Sage.Accounting.SOP.SOPDocumentTypeEnum;
using DocumentStatusEnum = Sage.Accounting.OrderProcessing.DocumentStatusEnum;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The v12 exports of sales orders, stock inventory, stock records, stock categories and
    /// discount groups, each in a company of its own (so that no other test's rows are exported):
    /// 20 BOLT-C, 3 NUT-C and no PIN-C in one warehouse; every row the accounts program writes has
    /// an OpLock above the exports' starting value.
    /// </summary>
    public class StockExportTests
    {
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 6, 9, 0, 0);

        private string _folder;
        private Sage200Company _company;
        private long _customer, _orderType, _home, _currency, _rate;
        private readonly Dictionary<string, (long Holding, long WarehouseItem, long Item)> _holdings = new Dictionary<string, (long Holding, long WarehouseItem, long Item)>();

        private long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private void Set(string table, long key, string column, object value)
        {
            var store = CompanyStore.Open(_folder);
            store.Table(table).Single(r => key.Equals(r[table + "ID"]))[column] = value;
            store.Save();
        }

        private void NewCompany(string name)
        {
            TestCompany.Connection.ToString();
            _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), name);
            Directory.CreateDirectory(_folder);
            _company = new Sage200Company { CompanyName = name, Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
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
            _customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "STOCK12"), ("CustomerAccountName", "Stock Customer"), ("DefaultTaxCodeID", _rate));
            _orderType = Add("DocumentType", ("SOPOrderReturnTypeName", "Sales Order"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
            foreach (var (code, inStock) in new[] { ("BOLT-C", 20m), ("NUT-C", 3m), ("PIN-C", 0m) })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem), ("OpLock", 1L));
                Set("StockItem", item, "ItemID", item);
                var holding = Add("Holding", ("QuantityInStock", inStock), ("QuantityAllocated", 0m), ("FreeStockAvailable", inStock));
                var warehouseItem = Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", _home), ("HoldingID", holding), ("OpLock", 1L));
                _holdings[code] = (holding, warehouseItem, item);
            }
        }

        private long Order(string number, DateTime date)
        {
            return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", _orderType),
                ("DocumentStatus", (long)DocumentStatusEnum.EnumDocumentStatusLive), ("SLCustomerAccountID", _customer), ("WarehouseID", _home), ("CurrencyID", _currency), ("DocumentDate", date),
                ("UseInvoiceAddress", true), ("DocumentCreatedBy", "tester"), ("OpLock", 1L));
        }

        private void Line(long order, string code, decimal quantity, int sequence)
        {
            var link = Add("SOPStandardItemLink", ("WarehouseItemID", _holdings[code].WarehouseItem));
            Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineKind", "StandardItem"), ("LineTypeID", 0L), ("ItemCode", code), ("ItemID", _holdings[code].Item),
                ("LineQuantity", quantity), ("AllocatedQuantity", 0m), ("DespatchReceiptQuantity", 0m), ("PrintSequenceNumber", (long)sequence),
                ("WarehouseItemID", _holdings[code].WarehouseItem), ("SOPStandardItemLinkID", link), ("TaxCodeID", _rate));
        }

        /// <summary>Runs the export (all records unless the caller set otherwise) and gives the records written under the element.</summary>
        private (T Task, Dictionary<string, XElement> Records, MemoryLog Log) Export<T>(T task, string name, string element, string key, ExportTypeEnum type = ExportTypeEnum.All) where T : BaseSdkExportTask
        {
            var file = Path.Combine(WorkflowHost.NewFolder("v12-" + name), name + ".xml");
            task.ConnectionPointer = new ConnectionPointer<Sage200Company>(_company);
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = type;
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-" + name, null, task);
            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            var records = XDocument.Load(file).Root.Element(element).Elements().ToDictionary(r => (string)r.Element(key));
            return ((T)workflow.Tasks[0], records, log);
        }

        /// <summary>
        /// Export Sales Orders writes the orders with their lines (stock code, quantities, warehouse);
        /// an invoice, kept in the same table, is left out.
        /// </summary>
        [Fact]
        public void ExportSalesOrders()
        {
            NewCompany("V12 Stock Orders Ltd");
            var first = Order("0000000801", DateTime.Today.AddDays(-1));
            Line(first, "BOLT-C", 8m, 1);
            Line(first, "NUT-C", 5m, 2);
            Line(Order("0000000802", DateTime.Today), "PIN-C", 2m, 1);
            var invoiceType = Add("DocumentType", ("SOPOrderReturnTypeName", "Invoice"), ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.Invoice));
            Set("SOPOrderReturn", Order("0000000803", DateTime.Today), "DocumentTypeID", invoiceType);

            var (task, orders, log) = Export(new ExportSalesOrdersV2(), "sales-orders", "SalesOrders", "SalesOrderNumber");

            Assert.True(orders.Count == 2, log.All);
            Assert.Equal(new[] { "0000000801", "0000000802" }, orders.Keys.OrderBy(k => k));
            Assert.Equal("STOCK12", (string)orders["0000000801"].Element("AccountReference"));
            var lines = orders["0000000801"].Element("SalesOrderItems").Elements().ToList();
            Assert.Equal(new[] { "BOLT-C", "NUT-C" }, lines.Select(l => (string)l.Element("Sku")));
            Assert.Equal(new[] { 8d, 5d }, lines.Select(l => (double)l.Element("QtyOrdered")));
            Assert.All(lines, l => Assert.Equal("HOME", (string)l.Element("Location")));
        }

        /// <summary>
        /// A comment line of an order carries its show-on-documents and picking list settings.
        /// </summary>
        [Fact]
        public void ExportSalesOrdersWritesTheDisplaySettingsOfACommentLine()
        {
            NewCompany("V12 Comment Orders Ltd");
            var order = Order("0000000811", DateTime.Today);
            Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("LineTypeID", Add("LineType", ("Name", "Comment line"))), ("ItemCode", "BOLT-C"), ("ItemDescription", "Ring first"),
                ("ShowOnCustomerDocs", true), ("ShowOnPickingListTypeID", Add("ShowOnPickingListType", ("Name", "Show"))), ("PrintSequenceNumber", 1L), ("TaxCodeID", _rate));

            var (task, orders, log) = Export(new ExportSalesOrdersV2(), "comment-orders", "SalesOrders", "SalesOrderNumber");

            var line = orders["0000000811"].Element("SalesOrderItems").Elements().Single();
            Assert.Equal("Ring first", (string)line.Element("Text"));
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
            NewCompany("V12 Stock Inventory Ltd");
            Set("Holding", _holdings["BOLT-C"].Holding, "QuantityAllocated", 5m);
            Add("StockItem", ("Code", "LOOSE-C"), ("Name", "Not held"), ("OpLock", 1L));

            var (task, items, log) = Export(new ExportStockInventoryV2(), "stock-inventory", "Inventories", "Sku");

            Assert.True(items.Count == 3, log.All);
            Assert.Equal(new[] { "BOLT-C", "NUT-C", "PIN-C" }, items.Keys.OrderBy(k => k));
            var bolts = items["BOLT-C"].Element("Locations").Elements().Single();
            Assert.Equal("HOME", (string)bolts.Element("Name"));
            Assert.Equal(20d, (double)bolts.Element("QtyInStock"));
            Assert.Equal(5d, (double)bolts.Element("QtyAllocated"));
            Assert.Equal(3d, (double)items["NUT-C"].Element("Locations").Elements().Single().Element("QtyInStock"));
        }

        /// <summary>
        /// Export Stock Records writes each stock item as a product with its group, tax code, stock
        /// and its price on the standard band (zero where it has none); run for modified records, an
        /// item whose row and prices are older than the stored OpLock is left out.
        /// </summary>
        [Fact]
        public void ExportStockRecords()
        {
            NewCompany("V12 Stock Records Ltd");
            var band = Add("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", _currency));
            var trade = Add("PriceBand", ("Name", "Trade"), ("SYSCurrencyID", _currency));
            var group = Add("ProductGroup", ("Code", "FIX"), ("Description", "Fixings"));
            foreach (var code in _holdings.Keys)
            {
                Set("StockItem", _holdings[code].Item, "ProductGroupID", group);
                Set("StockItem", _holdings[code].Item, "TaxCodeID", _rate);
                Set("StockItem", _holdings[code].Item, "HoldingID", _holdings[code].Holding);
            }
            Add("StockItemPrice", ("StockItemID", _holdings["BOLT-C"].Item), ("ItemID", _holdings["BOLT-C"].Item), ("PriceBandID", band), ("Price", 2.5m), ("OpLock", 1L));
            Add("StockItemPrice", ("StockItemID", _holdings["NUT-C"].Item), ("ItemID", _holdings["NUT-C"].Item), ("PriceBandID", band), ("Price", 0.4m), ("OpLock", 1L));
            Add("StockItemPrice", ("StockItemID", _holdings["PIN-C"].Item), ("ItemID", _holdings["PIN-C"].Item), ("PriceBandID", trade), ("Price", 0.1m), ("OpLock", 1L));

            var (task, products, log) = Export(new ExportStockRecordsV2(), "stock-records", "Products", "Sku");

            Assert.True(products.Count == 3, log.All);
            Assert.Equal(new[] { "BOLT-C", "NUT-C", "PIN-C" }, products.Keys.OrderBy(k => k));
            Assert.Equal(2.5, (double)products["BOLT-C"].Element("SalePrice"));
            Assert.Equal(0.4, (double)products["NUT-C"].Element("SalePrice"));
            Assert.Equal(0d, (double)products["PIN-C"].Element("SalePrice"));
            Assert.All(products.Values, p => Assert.Equal("FIX", (string)p.Element("GroupCode")));
            Assert.Equal(20d, (double)products["BOLT-C"].Element("QtyInStock"));
            Assert.Equal(1, (int)products["NUT-C"].Element("TaxCode"));

            // The bolt's row changes after the last run's OpLock; the others do not.
            Set("StockItem", _holdings["BOLT-C"].Item, "OpLock", 5L);
            var modified = new ExportStockRecordsV2();
            modified.ExportSettings.OpLock = 1;
            var (_, changed, log2) = Export(modified, "stock-records-modified", "Products", "Sku", ExportTypeEnum.Modified);
            Assert.True(changed.Keys.SequenceEqual(new[] { "BOLT-C" }), log2.All);
        }

        /// <summary>
        /// Export Stock Categories writes the product groups with their code and description; run
        /// for new records, a group created before the stored date is left out.
        /// </summary>
        [Fact]
        public void ExportStockCategories()
        {
            NewCompany("V12 Stock Categories Ltd");
            var since = DateTime.Now.AddMinutes(-1);
            var fixings = Add("ProductGroup", ("Code", "FIX"), ("Description", "Fixings"), ("DateTimeCreated", since.AddSeconds(10)), ("OpLock", 1L));
            Add("ProductGroup", ("Code", "TOOL"), ("Description", "Tools"), ("DateTimeCreated", since.AddSeconds(20)), ("OpLock", 1L));
            Add("ProductGroup", ("Code", "OLD"), ("Description", "Discontinued"), ("DateTimeCreated", LongAgo), ("OpLock", 1L));

            var task = new ExportStockCategoriesV2();
            task.ExportSettings.DateTimeCreated = since;
            var (done, groups, log) = Export(task, "stock-categories", "ProductGroups", "Name", ExportTypeEnum.New);

            Assert.True(groups.Count == 2, log.All);
            Assert.Equal(new[] { "FIX", "TOOL" }, groups.Keys.OrderBy(k => k));
            Assert.Equal("Fixings", (string)groups["FIX"].Element("Description"));
            Assert.Equal(fixings, (long)groups["FIX"].Element("Reference"));
            // The stored date moves past the newest group exported.
            Assert.True(done.ExportSettings.DateTimeCreated > since.AddSeconds(20));
        }

        /// <summary>
        /// Export Discount Groups writes each customer discount group with its product group
        /// discounts (with their quantity breaks) and stock item discounts (unit, group, standard
        /// price); a discount that has not changed since the stored OpLock is left out of its group
        /// unless Export All Discounts is set.
        /// </summary>
        [Fact]
        public void ExportDiscountGroups()
        {
            NewCompany("V12 Discount Groups Ltd");
            var band = Add("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", _currency));
            var group = Add("ProductGroup", ("Code", "FIX"), ("Description", "Fixings"));
            Set("StockItem", _holdings["BOLT-C"].Item, "ProductGroupID", group);
            Add("StockItemPrice", ("StockItemID", _holdings["BOLT-C"].Item), ("PriceBandID", band), ("Price", 2.5m));
            var box = Add("Unit", ("Name", "Box"));
            var boxOfBolts = Add("StockItemUnit", ("StockItemID", _holdings["BOLT-C"].Item), ("UnitID", box));
            var percentage = Add("DiscountType", ("Name", "Percentage"));

            var trade = Add("CustomerDiscountGroup", ("Name", "TRADE"), ("Description", "Trade customers"), ("OpLock", 6L));
            var retail = Add("CustomerDiscountGroup", ("Name", "RETAIL"), ("Description", "Retail customers"), ("OpLock", 6L));
            // Trade: 5% off fixings over 10, 10% over 50; 12.5% off boxes of bolts.
            var fixings = Add("ProductGroupDiscount", ("Name", "Fixings breaks"), ("ProductGroupID", group), ("OpLock", 6L));
            Add("ProdGroupQtyDiscBreak", ("ProductGroupDiscountID", fixings), ("QuantityMoreThan", 10m), ("DiscountPercentValue", -5m), ("OpLock", 6L));
            Add("ProdGroupQtyDiscBreak", ("ProductGroupDiscountID", fixings), ("QuantityMoreThan", 50m), ("DiscountPercentValue", -10m), ("OpLock", 6L));
            Add("CustProdGroupDiscount", ("CustomerDiscountGroupID", trade), ("ProductGroupDiscountID", fixings), ("OpLock", 6L));
            var bolts = Add("StockItemDiscount", ("Name", "Bolt boxes"), ("StockItemID", _holdings["BOLT-C"].Item), ("StockItemUnitID", boxOfBolts),
                ("SYSCurrencyID", _currency), ("DiscountTypeID", percentage), ("OpLock", 6L));
            Add("StockItemQtyDiscBreak", ("StockItemDiscountID", bolts), ("QuantityMoreThan", 0m), ("DiscountPercentValue", 12.5m), ("OpLock", 6L));
            Add("CustStockItemDiscount", ("CustomerDiscountGroupID", trade), ("StockItemDiscountID", bolts), ("OpLock", 6L));
            // Retail: the same fixings discount, linked before the last run.
            var oldFixings = Add("ProductGroupDiscount", ("Name", "Old fixings"), ("ProductGroupID", group), ("OpLock", 2L));
            Add("ProdGroupQtyDiscBreak", ("ProductGroupDiscountID", oldFixings), ("QuantityMoreThan", 0m), ("DiscountPercentValue", -2m), ("OpLock", 2L));
            Add("CustProdGroupDiscount", ("CustomerDiscountGroupID", retail), ("ProductGroupDiscountID", oldFixings), ("OpLock", 2L));

            var task = new ExportDiscountGroupsV2();
            task.ExportSettings.OpLock = 3;
            var (_, groups, log) = Export(task, "discount-groups", "DiscountGroups", "Reference");

            Assert.True(groups.Count == 2, log.All);
            Assert.Equal("Trade customers", (string)groups["TRADE"].Element("Description"));
            var discounts = groups["TRADE"].Element("Discounts").Elements().ToDictionary(d => (string)d.Element("Name"));
            Assert.True(discounts.Count == 2, log.All);
            Assert.Equal("FIX", (string)discounts["Fixings breaks"].Element("Code"));
            var breaks = discounts["Fixings breaks"].Element("ProductQtyBreaks").Elements().ToList();
            Assert.Equal(new[] { 10d, 50d }, breaks.Select(b => (double)b.Element("Quantity")));
            Assert.Equal(new[] { 5d, 10d }, breaks.Select(b => (double)b.Element("Value")));
            Assert.Equal("BOLT-C", (string)discounts["Bolt boxes"].Element("Code"));
            Assert.Equal("Box", (string)discounts["Bolt boxes"].Element("Unit"));
            Assert.Equal("FIX", (string)discounts["Bolt boxes"].Element("ProductGroup"));
            Assert.Equal(2.5, (double)discounts["Bolt boxes"].Element("StandardPrice"));
            Assert.Equal(12.5, (double)discounts["Bolt boxes"].Element("Value"));
            // The retail group's discount is older than the stored OpLock.
            Assert.Empty(groups["RETAIL"].Element("Discounts")?.Elements() ?? Enumerable.Empty<XElement>());

            var all = new ExportDiscountGroupsV2 { ExportAllDiscounts = true };
            all.ExportSettings.OpLock = 3;
            var (_, allGroups, log2) = Export(all, "discount-groups-all", "DiscountGroups", "Reference");
            Assert.True(allGroups["RETAIL"].Element("Discounts").Elements().Count() == 1, log2.All);
        }
    }
}
