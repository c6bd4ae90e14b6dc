using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;
using SOPDocumentTypeEnum = Sage.Accounting.SOP.SOPDocumentTypeEnum;
using DocumentStatusEnum = Sage.Accounting.OrderProcessing.DocumentStatusEnum;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The sales order update writes the priority and the header and line analysis codes of open
    /// orders (a line named by its id, not an earlier line of its SKU) and puts back their status;
    /// an order on hold, a priority that is too long and an unknown order go to the fail file (an
    /// order on hold whose update fails stays on hold), and an unmatched item only gets an error.
    /// </summary>
    public class SalesTests
    {
        [Fact]
        public void UpdateSalesOrders()
        {
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "UPDS01"), ("CustomerAccountName", "Update Customer"), ("DefaultTaxCodeID", StandardRate));
            long Order(string number, DocumentStatusEnum status)
            {
                var type = Add("DocumentType", ("DocumentTypeEnum", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder));
                return Add("SOPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("DocumentTypeID", type),
                    ("DocumentStatus", (long)status), ("SLCustomerAccountID", customer));
            }
            var region = Add("AnalysisCode", ("Name", "Region"), ("AllowOvertype", true));
            var project = Add("AnalysisCode", ("Name", "Project"), ("AllowOvertype", true));
            Add("AnalysisCodeMapping", ("EntityTable", "SOPOrderReturn"), ("FriendlyPropertyName", "Region"), ("PropertyName", "AnalysisCode1"), ("AnalysisCodeID", region));
            Add("AnalysisCodeMapping", ("EntityTable", "SOPOrderReturnLine"), ("FriendlyPropertyName", "Project"), ("PropertyName", "AnalysisCode2"), ("AnalysisCodeID", project));
            var first = Order("SO0301", DocumentStatusEnum.Live);
            Order("SO0302", DocumentStatusEnum.Live);
            Order("SO0303", DocumentStatusEnum.DocumentOnHold);
            Order("SO0304", DocumentStatusEnum.Live);
            Order("SO0305", DocumentStatusEnum.DocumentOnHold);
            var boltLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "BOLT-10"), ("LineQuantity", 4m), ("PrintSequenceNumber", 1L));
            var nutLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "NUT-10"), ("LineQuantity", 2m), ("PrintSequenceNumber", 2L));
            var pinLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "PIN-10"), ("LineQuantity", 1m), ("PrintSequenceNumber", 3L));
            var secondPinLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", first), ("ItemCode", "PIN-10"), ("LineQuantity", 1m), ("PrintSequenceNumber", 4L));

            SalesOrder Update(string number, string priority, string region)
            {
                var order = new SalesOrder { Id = number, SalesOrderNumber = number, Priority = priority };
                order.AnalysisCodes.Add(new AnalysisCode { Name = "Region", Value = region });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            var updated = Update("SO0301", "b", "North");
            var nut = new Item { Sku = "nut-10" };
            nut.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-9" });
            updated.SalesOrderItems.Add(nut);
            var washer = new Item { Sku = "WASHER" };
            washer.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-1" });
            updated.SalesOrderItems.Add(washer);
            // The second of two lines of the same SKU, named by its line id.
            var pin = new Item { UniqueId = secondPinLine.ToString(), Sku = "PIN-10" };
            pin.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-7" });
            updated.SalesOrderItems.Add(pin);
            input.SalesOrders.Add(updated);
            input.SalesOrders.Add(Update("SO0302", null, "South"));
            input.SalesOrders.Add(Update("SO0303", null, "East"));
            input.SalesOrders.Add(Update("SO0304", "AB", "West"));
            input.SalesOrders.Add(Update("SO9999", null, "West"));
            // An order on hold whose update fails after it was locked.
            var heldAndInvalid = Update("SO0305", "AB", "West");
            heldAndInvalid.IgnoreOrderOnHold = true;
            input.SalesOrders.Add(heldAndInvalid);

            var folder = Path.GetDirectoryName(Input("soupdates", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new UpdateSalesOrders();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "soupdates.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-soupdates", null, task);

            var orders = Rows("SOPOrderReturn").ToDictionary(r => (string)r["DocumentNo"]);
            Assert.True(orders["SO0301"].TryGetValue("AnalysisCode1", out var north) && "North".Equals(north), log.All);
            Assert.Equal("B", orders["SO0301"]["Priority"]);
            Assert.Equal((long)DocumentStatusEnum.Live, orders["SO0301"]["DocumentStatus"]);
            Assert.Equal("South", orders["SO0302"]["AnalysisCode1"]);
            Assert.False(orders["SO0303"].ContainsKey("AnalysisCode1"));
            Assert.Equal((long)DocumentStatusEnum.DocumentOnHold, orders["SO0305"]["DocumentStatus"]);
            var lines = Rows("SOPOrderReturnLine").ToDictionary(r => r["SOPOrderReturnLineID"]);
            Assert.Equal("P-9", lines[nutLine]["AnalysisCode2"]);
            Assert.False(lines[boltLine].ContainsKey("AnalysisCode2"));
            Assert.Equal("P-7", lines[secondPinLine]["AnalysisCode2"]);
            Assert.False(lines[pinLine].ContainsKey("AnalysisCode2"));
            var done = Output(success).SalesOrders;
            Assert.Equal(new[] { "SO0301", "SO0302" }, done.Select(o => o.Id));
            Assert.Contains(done[0].SalesOrderItems[1].Errors, e => e.Description.StartsWith("Unable to find a matching item line with Sku WASHER"));
            var failed = Output(fail).SalesOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "SO0303", "SO0304", "SO9999", "SO0305" }, failed.Keys);
            Assert.Contains(failed["SO0303"].Errors, e => e.Description.EndsWith("is on hold in Sage therefore cannot be updated."));
            Assert.Contains(failed["SO0304"].Errors, e => e.Description.StartsWith("Value provided for Priority 'AB' is too long"));
            Assert.Contains(failed["SO9999"].Errors, e => e.Description.StartsWith("Could not find"));
        }

        /// <summary>
        /// The sales order import creates and posts two orders for a known customer with their stock
        /// lines (numbered by the ledger, priced as given, their stock allocated); an unknown customer
        /// and an order for more than the free stock go to the fail file and leave no order.
        /// </summary>
        [Fact]
        public void ImportSalesOrders()
        {
            Add("SOPLedger", ("SettingID", Add("SOPSetting", ("AutoGenOrderReturnNos", true), ("AllocateStkOnOrderEntry", true))));
            Add("LineType", ("Name", "Standard item"));
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "SOIMP01"), ("CustomerAccountName", "Order Customer"), ("DefaultTaxCodeID", StandardRate), ("SYSCurrencyID", BaseCurrency));
            var holdings = new System.Collections.Generic.Dictionary<string, long>();
            foreach (var code in new[] { "BOLT-30", "NUT-30" })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
                var holding = Add("Holding", ("QuantityInStock", 20m), ("FreeStockAvailable", 20m));
                holdings[code] = holding;
                Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("HoldingID", holding));
                Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("BinName", "Unspecified"));
            }

            SalesOrder Order(string id, string account, params (string Sku, double Qty, double Price)[] items)
            {
                var order = new SalesOrder { Id = id, AccountReference = account, CustomerOrderNumber = "C-" + id };
                foreach (var i in items)
                    order.SalesOrderItems.Add(new Item { Sku = i.Sku, Type = ItemType.Stock, QtyOrdered = i.Qty, UnitPrice = i.Price });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            input.SalesOrders.Add(Order("S1", "SOIMP01", ("BOLT-30", 10, 2.5), ("NUT-30", 4, 1)));
            input.SalesOrders.Add(Order("S2", "SOIMP01", ("NUT-30", 6, 1.25)));
            input.SalesOrders.Add(Order("S3", "NOSUCH", ("BOLT-30", 1, 2.5)));
            input.SalesOrders.Add(Order("S4", "SOIMP01", ("BOLT-30", 50, 2.5)));

            var folder = Path.GetDirectoryName(Input("sorders", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportSalesOrders();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "sorders.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-sorders", null, task);

            var orders = Rows("SOPOrderReturn").Where(r => customer.Equals(r["SLCustomerAccountID"]) && r.ContainsKey("CustomerDocumentNo")).ToArray();
            Assert.True(orders.Length == 2, log.All);
            Assert.Equal(new[] { "C-S1", "C-S2" }, orders.Select(o => (string)o["CustomerDocumentNo"]));
            Assert.All(orders, o => Assert.Equal(true, o["Posted"]));
            var lines = Rows("SOPOrderReturnLine").Where(l => orders.Any(o => o["SOPOrderReturnID"].Equals(l["SOPOrderReturnID"]))).ToArray();
            Assert.Equal(new[] { 10m, 4m, 6m }, lines.Select(l => (decimal)l["LineQuantity"]));
            Assert.Equal(new[] { 2.5m, 1m, 1.25m }, lines.Select(l => (decimal)l["UnitSellingPrice"]));
            var stock = Rows("Holding").ToDictionary(r => (long)r["HoldingID"]);
            Assert.Equal(10m, stock[holdings["BOLT-30"]]["FreeStockAvailable"]);
            Assert.Equal(10m, stock[holdings["NUT-30"]]["FreeStockAvailable"]);
            var posted = Output(success).SalesOrders;
            Assert.Equal(new[] { "S1", "S2" }, posted.Select(o => o.Id));
            Assert.Equal(orders.Select(o => (string)o["DocumentNo"]), posted.Select(o => o.SalesOrderNumber));
            var failed = Output(fail).SalesOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "S3", "S4" }, failed.Keys);
            Assert.Contains(failed["S3"].Errors, e => e.Description.Contains("NOSUCH"));
            Assert.Contains(failed["S4"].Errors, e => e.Description.Contains("not enough free stock"));

            // Exported from the same company, the imported orders have their lines' items.
            var file = Path.Combine(WorkflowHost.NewFolder("sorders-export"), "sorders.xml");
            var export = new ExportSalesOrdersV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "SOPOrderReturn.SLCustomerAccountID", Comparison = ComparisonEnum.EqualTo, Value = customer.ToString(), LiteralValue = true });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-sorders-export", null, export);
            var exported = XDocument.Load(file).Root.Element("SalesOrders").Elements().ToList();
            Assert.True(exported.Count == 2, log.All);
            Assert.Equal(new[] { "C-S1", "C-S2" }, exported.Select(o => (string)o.Element("CustomerOrderNumber")));
            var items = exported.SelectMany(o => o.Element("SalesOrderItems").Elements()).ToList();
            Assert.Equal(new[] { "BOLT-30", "NUT-30", "NUT-30" }, items.Select(i => (string)i.Element("Sku")));
            Assert.All(items, i => Assert.Equal("Stock", (string)i.Element("Type")));
            Assert.All(exported, o => Assert.Equal("GBP", (string)o.Element("Currency")));
        }
    }
}
