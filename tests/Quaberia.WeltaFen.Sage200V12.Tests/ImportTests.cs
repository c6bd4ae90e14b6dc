using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Tests.Shared;
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V12.Tests.TradingCompany;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The v12 imports against the trading company: what they write to its store, and the records
    /// they reject in the fail file with their messages.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void ImportStockRecords()
        {
            var group = Add("ProductGroup", ("Code", "GEN12"), ("Description", "General"));
            var existing = Add("StockItem", ("Code", "V12-BOLT"), ("Name", "Old bolt"), ("ProductGroupID", group));
            Add("StockItemPrice", ("StockItemID", existing), ("PriceBandID", StandardBand), ("Price", 2m), ("UseStandard", false));
            // The bolt has a bin A1 in another warehouse; the import gives it a bin of the same name in HOME.
            var store = Add("Warehouse", ("Name", "V12 BOLT STORE"));
            Add("WarehouseItem", ("ItemID", existing), ("StockItemID", existing), ("WarehouseID", store));
            Add("BinItem", ("ItemID", existing), ("StockItemID", existing), ("WarehouseID", store), ("BinName", "A1"), ("AllocationPriority", 1L));
            var input = new WeltaFen.Objects.Company();
            input.Products.Add(new Product { Sku = "V12-BOLT", Name = "Bolt 12mm", Manufacturer = "Boltworks", SalePrice = 2.5, TaxCode = 1,
                Locations = { new Location { Name = "HOME", Bins = { new Bin { Name = "A1", AllocationPriority = 7 } } } } });
            input.Products.Add(new Product { Sku = "V12-NUT", Name = "Nut 12mm", ManufacturerPartNo = "N12", UnitWeight = 0.25, SalePrice = 0.4 });
            input.Products.Add(new Product { Name = "No code" });
            var files = Files("v12-stock", input);
            var task = new ImportStockRecords
            {
                ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail),
                DefaultCategory = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "GEN12")
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-stock", null, task);

            var items = Rows("StockItem").ToDictionary(r => (string)r["Code"]);
            Assert.True(items.ContainsKey("V12-NUT"), log.All);
            Assert.Equal(existing, items["V12-BOLT"]["StockItemID"]);
            Assert.Equal("Bolt 12mm", items["V12-BOLT"]["Name"]);
            Assert.Equal("Boltworks", items["V12-BOLT"]["Manufacturer"]);
            Assert.Equal("N12", items["V12-NUT"]["PartNumber"]);
            Assert.Equal(0.25m, items["V12-NUT"]["Weight"]);
            Assert.Equal(group, items["V12-NUT"]["ProductGroupID"]);
            var prices = Rows("StockItemPrice").Where(r => r["PriceBandID"].Equals(StandardBand)).ToDictionary(r => r["StockItemID"], r => r["Price"]);
            Assert.Equal(2.5m, prices[existing]);
            Assert.Equal(0.4m, prices[items["V12-NUT"]["StockItemID"]]);
            var bins = Rows("BinItem").Where(r => existing.Equals(r["ItemID"])).ToDictionary(r => r["WarehouseID"], r => r["AllocationPriority"]);
            Assert.Equal(1L, bins[store]);
            Assert.Equal(7L, bins[HomeWarehouse]);
            Assert.Equal(new[] { "V12-BOLT", "V12-NUT" }, Output(files.Success).Products.Select(p => p.Sku));
            var failed = Output(files.Fail).Products.Single();
            Assert.Equal("No code", failed.Name);
            Assert.Contains(failed.Errors, e => e.Description == "No SKU specified");

            // Exported from the same company, the imported products (the new one too, with the default tax code) have their names and prices.
            var file = Path.Combine(WorkflowHost.NewFolder("v12-stock-export"), "stock.xml");
            var export = new ExportStockRecordsV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "StockItem.ProductGroupID", Comparison = ComparisonEnum.EqualTo, Value = group.ToString(), LiteralValue = true });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-stock-export", null, export);
            var products = XDocument.Load(file).Root.Element("Products").Elements().ToDictionary(p => (string)p.Element("Sku"));
            Assert.True(products.Count == 2, log.All);
            Assert.Equal("Bolt 12mm", (string)products["V12-BOLT"].Element("Name"));
            Assert.Equal(0.4d, (double)products["V12-NUT"].Element("SalePrice"));
            Assert.Equal(1, (int)products["V12-NUT"].Element("TaxCode"));
        }

        [Fact]
        public void ImportSalesOrderAcknowledgements()
        {
            var setting = Add("SOPSetting", ("PrintOrderAcknowledges", true));
            var ledger = Add("SOPLedger", ("SettingID", setting));
            long Order(string number, DocumentStatusEnum status, DocumentPrintStatusEnum printed) => Add("SOPOrderReturn", ("DocumentNo", number),
                ("DocumentType", SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("SOPLedgerID", ledger), ("DocumentStatus", status), ("DocumentPrintStatus", printed));
            Order("0000000101", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000102", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000103", DocumentStatusEnum.DocumentOnHold, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000104", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnPrinted);
            var input = new WeltaFen.Objects.Company();
            foreach (var number in new[] { "0000000101", "0000000102", "0000000103", "0000000104", "0000000999" })
            {
                input.SalesOrders.Add(new SalesOrder { Id = "ACK" + number.Substring(7), SalesOrderNumber = number });
            }
            var files = Files("v12-acks", input);
            var task = new ImportSalesOrderAcknowledgements { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-acks", null, task);

            var printed = Rows("SOPOrderReturn").ToDictionary(r => (string)r["DocumentNo"], r => (DocumentPrintStatusEnum)System.Enum.Parse(typeof(DocumentPrintStatusEnum), r["DocumentPrintStatus"].ToString()));
            Assert.True(printed["0000000101"] == DocumentPrintStatusEnum.prnPrinted, log.All);
            Assert.Equal(DocumentPrintStatusEnum.prnPrinted, printed["0000000102"]);
            Assert.Equal(DocumentPrintStatusEnum.prnNotPrinted, printed["0000000103"]);
            Assert.Equal(new[] { "0000000101", "0000000102" }, Output(files.Success).SalesOrders.Select(o => o.SalesOrderNumber));
            var failed = Output(files.Fail).SalesOrders.ToDictionary(o => o.SalesOrderNumber, o => o.Errors.Single().Description);
            Assert.Equal(3, failed.Count);
            Assert.Contains("is on hold in Sage and therefore cannot be acknowledged.", failed["0000000103"]);
            Assert.Equal("Sales order #0000000104 has already been acknowledged", failed["0000000104"]);
            Assert.StartsWith("Could not find", failed["0000000999"]);
        }

        /// <summary>
        /// The v12 sales order import creates and posts two orders for a known customer with their
        /// stock lines (priced as given, their stock allocated); an unknown customer and an order for
        /// more than the free stock go to the fail file and leave no order.
        /// </summary>
        [Fact]
        public void ImportSalesOrders()
        {
            Add("LineType", ("Name", "Standard item"));
            // The import takes the company's first sales ledger, which another test may have added.
            var store = Sage.ObjectStore.CompanyStore.Open(Folder);
            var ledger = store.Table("SOPLedger").FirstOrDefault();
            if (ledger == null)
                Add("SOPLedger", ("SettingID", Add("SOPSetting", ("AutoGenOrderReturnNos", true), ("AllocateStkOnOrderEntry", true))));
            else
            {
                var setting = store.Table("SOPSetting").First(r => r["SOPSettingID"].Equals(ledger["SettingID"]));
                setting["AutoGenOrderReturnNos"] = true;
                setting["AllocateStkOnOrderEntry"] = true;
                store.Save();
            }
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "SO12IMP"), ("CustomerAccountName", "Order Customer"), ("DefaultTaxCodeID", StandardRate), ("SYSCurrencyID", Rows("SYSCurrency").First()["SYSCurrencyID"]));
            var holdings = new System.Collections.Generic.Dictionary<string, long>();
            foreach (var code in new[] { "BOLT-40", "NUT-40" })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
                holdings[code] = Add("Holding", ("QuantityInStock", 20m), ("FreeStockAvailable", 20m));
                Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("HoldingID", holdings[code]));
                Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("BinName", "Unspecified"));
            }
            SalesOrder Order(string id, string customerRef, params (string Sku, double Qty, double Price)[] items)
            {
                var order = new SalesOrder { Id = id, AccountReference = customerRef, CustomerOrderNumber = "C-" + id };
                foreach (var i in items)
                    order.SalesOrderItems.Add(new Item { Sku = i.Sku, Type = ItemType.Stock, QtyOrdered = i.Qty, UnitPrice = i.Price });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            input.SalesOrders.Add(Order("S1", "SO12IMP", ("BOLT-40", 10, 2.5), ("NUT-40", 4, 1)));
            input.SalesOrders.Add(Order("S2", "SO12IMP", ("NUT-40", 6, 1.25)));
            input.SalesOrders.Add(Order("S3", "NOSUCH", ("BOLT-40", 1, 2.5)));
            input.SalesOrders.Add(Order("S4", "SO12IMP", ("BOLT-40", 50, 2.5)));
            var files = Files("v12-sorders", input);
            var task = new ImportSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-sorders", null, task);

            var orders = Rows("SOPOrderReturn").Where(r => r.TryGetValue("SLCustomerAccountID", out var c) && customer.Equals(c) && r.ContainsKey("CustomerDocumentNo")).ToArray();
            Assert.True(orders.Length == 2, log.All);
            Assert.Equal(new[] { "C-S1", "C-S2" }, orders.Select(o => (string)o["CustomerDocumentNo"]));
            var lines = Rows("SOPOrderReturnLine").Where(l => orders.Any(o => o["SOPOrderReturnID"].Equals(l["SOPOrderReturnID"]))).ToArray();
            Assert.Equal(new[] { 10m, 4m, 6m }, lines.Select(l => (decimal)l["LineQuantity"]));
            Assert.Equal(new[] { 2.5m, 1m, 1.25m }, lines.Select(l => (decimal)l["UnitSellingPrice"]));
            var stock = Rows("Holding").ToDictionary(r => (long)r["HoldingID"]);
            Assert.Equal(10m, stock[holdings["BOLT-40"]]["FreeStockAvailable"]);
            Assert.Equal(10m, stock[holdings["NUT-40"]]["FreeStockAvailable"]);
            var posted = Output(files.Success).SalesOrders;
            Assert.Equal(new[] { "S1", "S2" }, posted.Select(o => o.Id));
            Assert.Equal(orders.Select(o => (string)o["DocumentNo"]), posted.Select(o => o.SalesOrderNumber));
            var failed = Output(files.Fail).SalesOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "S3", "S4" }, failed.Keys);
            Assert.Contains(failed["S3"].Errors, e => e.Description.Contains("NOSUCH"));
            Assert.Contains(failed["S4"].Errors, e => e.Description.Contains("not enough free stock"));

            // Exported from the same company, the imported orders have their currency and their lines' items.
            var file = Path.Combine(WorkflowHost.NewFolder("v12-sorders-export"), "sorders.xml");
            var export = new ExportSalesOrdersV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "SOPOrderReturn.SLCustomerAccountID", Comparison = ComparisonEnum.EqualTo, Value = customer.ToString(), LiteralValue = true });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-sorders-export", null, export);
            var exported = XDocument.Load(file).Root.Element("SalesOrders").Elements().ToList();
            Assert.True(exported.Count == 2, log.All);
            Assert.All(exported, o => Assert.Equal("GBP", (string)o.Element("Currency")));
            var items = exported.SelectMany(o => o.Element("SalesOrderItems").Elements()).ToList();
            Assert.Equal(new[] { "BOLT-40", "NUT-40", "NUT-40" }, items.Select(i => (string)i.Element("Sku")));
            Assert.All(items, i => Assert.Equal("Stock", (string)i.Element("Type")));
        }
    }
}
