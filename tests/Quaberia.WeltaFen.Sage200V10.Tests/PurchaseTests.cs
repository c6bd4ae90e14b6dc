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

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The purchase invoice import invoices the goods received on a purchase order (in part, then
    /// the rest), posting the supplier's invoices and the invoiced quantities; an unknown order, an
    /// order with nothing received and an item that is not on the order go to the fail file.
    /// </summary>
    public class PurchaseTests
    {
        [Fact]
        public void ImportPurchaseInvoices()
        {
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "PINV01"), ("SupplierAccountName", "Invoicing Supplier"), ("DefaultTaxCodeID", StandardRate));
            var order = Add("POPOrderReturn", ("DocumentNo", "PO0101"), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order), ("PLSupplierAccountID", supplier));
            var boltLine = Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("ItemCode", "BOLT-10"), ("LineQuantity", 10m), ("ReceiptReturnQuantity", 10m), ("UnitBuyingPrice", 2m), ("PrintSequenceNumber", 1L));
            var nutLine = Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("ItemCode", "NUT-10"), ("LineQuantity", 5m), ("ReceiptReturnQuantity", 5m), ("UnitBuyingPrice", 1m), ("PrintSequenceNumber", 2L));
            var grn = Add("POPReceiptReturn", ("DocumentNo", "GRN0101"), ("POPOrderReturnID", order));
            var boltReceipt = Add("POPReceiptReturnLine", ("POPReceiptReturnID", grn), ("POPOrderReturnLineID", boltLine), ("ItemCode", "BOLT-10"), ("ReceiptReturnQuantity", 10m));
            Add("POPReceiptReturnLine", ("POPReceiptReturnID", grn), ("POPOrderReturnLineID", nutLine), ("ItemCode", "NUT-10"), ("ReceiptReturnQuantity", 5m));
            var waiting = Add("POPOrderReturn", ("DocumentNo", "PO0102"), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order), ("PLSupplierAccountID", supplier));
            Add("POPOrderReturnLine", ("POPOrderReturnID", waiting), ("ItemCode", "BOLT-10"), ("LineQuantity", 3m), ("UnitBuyingPrice", 2m), ("PrintSequenceNumber", 1L));

            PurchaseInvoice Invoice(string id, string order, string number, params (string Sku, double Qty)[] items)
            {
                var invoice = new PurchaseInvoice { Id = id, PurchaseOrderNumber = order, InvoiceNumber = number, PurchaseInvoiceItems = new ItemCollection() };
                foreach (var i in items)
                    invoice.PurchaseInvoiceItems.Add(new Item { Sku = i.Sku, QtyInvoiced = i.Qty });
                return invoice;
            }
            var input = new WeltaFen.Objects.Company();
            input.PurchaseInvoices.Add(Invoice("P1", "PO0101", "PINV-1", ("BOLT-10", 4)));
            input.PurchaseInvoices.Add(Invoice("P2", "PO0101", "PINV-2", ("BOLT-10", 6), ("NUT-10", 5)));
            input.PurchaseInvoices.Add(Invoice("P3", "PO0102", "PINV-3"));
            input.PurchaseInvoices.Add(Invoice("P4", "PO9999", "PINV-4"));
            input.PurchaseInvoices.Add(Invoice("P5", "PO0101", "PINV-5", ("WASHER", 1)));

            var folder = Path.GetDirectoryName(Input("pinvoices", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportPurchaseInvoices();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "pinvoices.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-pinvoices", null, task);

            var posted = Rows("PLPostedSupplierTran").Where(r => ((string)r["TransactionReference"]).StartsWith("PINV")).ToArray();
            Assert.True(posted.Length == 2, log.All);
            Assert.All(posted, r => Assert.Equal(supplier, r["PLSupplierAccountID"]));
            Assert.Equal(new[] { "PINV-1", "PINV-2" }, posted.Select(r => (string)r["TransactionReference"]));
            Assert.Equal(new[] { 8m, 17m }, posted.Select(r => (decimal)r["GoodsValueInAccountCurrency"] - (decimal)r["TaxValue"]));
            var lines = Rows("POPOrderReturnLine").ToDictionary(r => r["POPOrderReturnLineID"]);
            Assert.Equal(10m, (decimal)lines[boltLine]["InvoiceCreditQuantity"]);
            Assert.Equal(5m, (decimal)lines[nutLine]["InvoiceCreditQuantity"]);
            Assert.Equal(10m, (decimal)Rows("POPReceiptReturnLine").Single(r => r["POPReceiptReturnLineID"].Equals(boltReceipt))["InvoiceCreditQuantity"]);
            Assert.Empty(Rows("POPInvCredItem"));
            var invoiced = Output(success).PurchaseInvoices;
            Assert.Equal(new[] { "P1", "P2" }, invoiced.Select(i => i.Id));
            Assert.Equal(posted.Select(r => r["UniqueReferenceNumber"].ToString()), invoiced.Select(i => i.UniqueId));
            var failed = Output(fail).PurchaseInvoices.ToDictionary(i => i.Id);
            Assert.Equal(new[] { "P3", "P4", "P5" }, failed.Keys);
            Assert.Contains(failed["P3"].Errors, e => e.Description.StartsWith("There are no goods received on"));
            Assert.Contains(failed["P4"].Errors, e => e.Description.StartsWith("Failed to find"));
            Assert.Contains(failed["P5"].Errors, e => e.Description.StartsWith("The item with SKU WASHER doesn't appear on"));
        }

        /// <summary>
        /// The purchase order update writes the header and line analysis codes and the requested
        /// delivery dates of a standard and a free text line; an unmatched item only gets an error,
        /// and a complete order and an unknown order go to the fail file.
        /// </summary>
        [Fact]
        public void UpdatePurchaseOrders()
        {
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "UPD01"), ("SupplierAccountName", "Update Supplier"), ("DefaultTaxCodeID", StandardRate));
            long Order(string number, bool complete)
            {
                var type = Add("DocumentType", ("DocumentTypeEnum", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order));
                return Add("POPOrderReturn", ("DocumentNo", number), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.Order), ("DocumentTypeID", type),
                    ("DocumentStatus", (long)Sage.Accounting.OrderProcessing.DocumentStatusEnum.Live), ("IsComplete", complete), ("PLSupplierAccountID", supplier));
            }
            var standard = Add("LineType", ("Name", "StandardItem"));
            var freeText = Add("LineType", ("Name", "FreeText"));
            var region = Add("AnalysisCode", ("Name", "Region"), ("AllowOvertype", true));
            var project = Add("AnalysisCode", ("Name", "Project"), ("AllowOvertype", true));
            Add("AnalysisCodeMapping", ("EntityTable", "POPOrderReturn"), ("FriendlyPropertyName", "Region"), ("PropertyName", "AnalysisCode1"), ("AnalysisCodeID", region));
            Add("AnalysisCodeMapping", ("EntityTable", "POPOrderReturnLine"), ("FriendlyPropertyName", "Project"), ("PropertyName", "AnalysisCode2"), ("AnalysisCodeID", project));
            var first = Order("PO0201", false);
            var second = Order("PO0203", false);
            Order("PO0202", true);
            var boltLine = Add("POPOrderReturnLine", ("POPOrderReturnID", first), ("LineTypeID", standard), ("ItemCode", "BOLT-10"), ("LineQuantity", 10m), ("PrintSequenceNumber", 1L));
            var textLine = Add("POPOrderReturnLine", ("POPOrderReturnID", first), ("LineTypeID", freeText), ("ItemDescription", "Fitting"), ("LineQuantity", 1m), ("PrintSequenceNumber", 2L));

            PurchaseOrder Update(string number, string region)
            {
                var order = new PurchaseOrder { Id = number, PurchaseOrderNumber = number, PurchaseOrderType = PurchaseOrderType.PurchaseOrder, PurchaseOrderItems = new ItemCollection() };
                order.AnalysisCodes.Add(new AnalysisCode { Name = "Region", Value = region });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            var updated = Update("PO0201", "North");
            var bolt = new Item { Sku = "BOLT-10", RequestedDeliveryDate = new System.DateTime(2026, 1, 15, 10, 30, 0) };
            bolt.AnalysisCodes.Add(new AnalysisCode { Name = "Project", Value = "P-7" });
            updated.PurchaseOrderItems.Add(bolt);
            updated.PurchaseOrderItems.Add(new Item { UniqueId = textLine.ToString(), RequestedDeliveryDate = new System.DateTime(2026, 2, 1) });
            updated.PurchaseOrderItems.Add(new Item { Sku = "WASHER", RequestedDeliveryDate = new System.DateTime(2026, 3, 1) });
            input.PurchaseOrders.Add(updated);
            input.PurchaseOrders.Add(Update("PO0203", "South"));
            input.PurchaseOrders.Add(Update("PO0202", "East"));
            input.PurchaseOrders.Add(Update("PO9999", "West"));

            var folder = Path.GetDirectoryName(Input("poupdates", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new UpdatePurchaseOrders();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "poupdates.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-poupdates", null, task);

            var orders = Rows("POPOrderReturn").ToDictionary(r => (string)r["DocumentNo"]);
            Assert.True(orders["PO0201"].TryGetValue("AnalysisCode1", out var north) && "North".Equals(north), log.All);
            Assert.Equal("South", orders["PO0203"]["AnalysisCode1"]);
            Assert.False(orders["PO0202"].ContainsKey("AnalysisCode1"));
            var lines = Rows("POPOrderReturnLine").ToDictionary(r => r["POPOrderReturnLineID"]);
            Assert.Equal("P-7", lines[boltLine]["AnalysisCode2"]);
            Assert.Equal(new System.DateTime(2026, 1, 15), lines[boltLine]["RequestedDeliveryDate"]);
            Assert.Equal(new System.DateTime(2026, 2, 1), lines[textLine]["RequestedDeliveryDate"]);
            var done = Output(success).PurchaseOrders;
            Assert.Equal(new[] { "PO0201", "PO0203" }, done.Select(o => o.Id));
            Assert.Contains(done[0].PurchaseOrderItems[2].Errors, e => e.Description.StartsWith("Unable to find a matching item line with Sku WASHER"));
            var failed = Output(fail).PurchaseOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "PO0202", "PO9999" }, failed.Keys);
            Assert.Contains(failed["PO0202"].Errors, e => e.Description.EndsWith("is complete in Sage therefore cannot be updated."));
            Assert.Contains(failed["PO9999"].Errors, e => e.Description.StartsWith("Could not find"));
        }

        /// <summary>
        /// The purchase order import creates and posts two orders with their stock lines (numbered
        /// by the purchase ledger, priced and quantified as given); an unknown supplier and an
        /// unknown product go to the fail file and leave no order.
        /// </summary>
        [Fact]
        public void ImportPurchaseOrders()
        {
            Add("POPLedger", ("SettingID", Add("SOPSetting", ("AutoGenOrderReturnNos", true))));
            Add("LineType", ("Name", "Standard item"));
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "POIMP01"), ("SupplierAccountName", "Order Supplier"), ("DefaultTaxCodeID", StandardRate), ("SYSCurrencyID", BaseCurrency));
            foreach (var code in new[] { "BOLT-20", "NUT-20" })
            {
                var item = Add("StockItem", ("Code", code), ("Name", code), ("ItemType", (long)Sage.Accounting.Stock.StockItemTypeEnum.StockItem));
                Add("WarehouseItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse));
                Add("BinItem", ("ItemID", item), ("StockItemID", item), ("WarehouseID", HomeWarehouse), ("BinName", "Unspecified"));
            }

            PurchaseOrder Order(string id, string account, params (string Sku, double Qty, double Price)[] items)
            {
                var order = new PurchaseOrder { Id = id, AccountReference = account, PurchaseOrderType = PurchaseOrderType.PurchaseOrder, SupplierOrderNumber = "S-" + id, PurchaseOrderItems = new ItemCollection() };
                foreach (var i in items)
                    order.PurchaseOrderItems.Add(new Item { Sku = i.Sku, QtyOrdered = i.Qty, UnitPrice = i.Price });
                return order;
            }
            var input = new WeltaFen.Objects.Company();
            input.PurchaseOrders.Add(Order("O1", "POIMP01", ("BOLT-20", 10, 2.5), ("NUT-20", 4, 1)));
            input.PurchaseOrders.Add(Order("O2", "POIMP01", ("NUT-20", 6, 1.25)));
            input.PurchaseOrders.Add(Order("O3", "NOSUCH", ("BOLT-20", 1, 2.5)));
            input.PurchaseOrders.Add(Order("O4", "POIMP01", ("WASHER-20", 1, 1)));

            var folder = Path.GetDirectoryName(Input("porders", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportPurchaseOrders();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "porders.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-porders", null, task);

            var orders = Rows("POPOrderReturn").Where(r => supplier.Equals(r["PLSupplierAccountID"]) && r.ContainsKey("SupplierDocumentNo")).ToArray();
            Assert.True(orders.Length == 2, log.All);
            Assert.Equal(new[] { "S-O1", "S-O2" }, orders.Select(o => (string)o["SupplierDocumentNo"]));
            Assert.All(orders, o => Assert.Equal(true, o["Posted"]));
            var lines = Rows("POPOrderReturnLine").Where(l => orders.Any(o => o["POPOrderReturnID"].Equals(l["POPOrderReturnID"]))).ToArray();
            Assert.Equal(new[] { 10m, 4m, 6m }, lines.Select(l => (decimal)l["LineQuantity"]));
            Assert.Equal(new[] { 2.5m, 1m, 1.25m }, lines.Select(l => (decimal)l["UnitBuyingPrice"]));
            var posted = Output(success).PurchaseOrders;
            Assert.Equal(new[] { "O1", "O2" }, posted.Select(o => o.Id));
            Assert.Equal(orders.Select(o => (string)o["DocumentNo"]), posted.Select(o => o.PurchaseOrderNumber));
            Assert.DoesNotContain(posted, o => o.PurchaseOrderNumber.StartsWith("TMP"));
            var failed = Output(fail).PurchaseOrders.ToDictionary(o => o.Id);
            Assert.Equal(new[] { "O3", "O4" }, failed.Keys);
            Assert.Contains(failed["O3"].Errors, e => e.Description.StartsWith("A supplier with account reference 'NOSUCH' could not be found"));
            Assert.Contains(failed["O4"].Errors, e => e.Description.StartsWith("Error processing stock item"));

            // Exported from the same company, the imported orders have their lines' items.
            var file = Path.Combine(WorkflowHost.NewFolder("porders-export"), "porders.xml");
            var export = new ExportPurchaseOrdersV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "POPOrderReturn.PLSupplierAccountID", Comparison = ComparisonEnum.EqualTo, Value = supplier.ToString(), LiteralValue = true });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-porders-export", null, export);
            var exported = XDocument.Load(file).Root.Element("PurchaseOrders").Elements().ToList();
            Assert.True(exported.Count == 2, log.All);
            Assert.Equal(new[] { "BOLT-20", "NUT-20", "NUT-20" }, exported.SelectMany(o => o.Element("PurchaseOrderItems").Elements()).Select(i => (string)i.Element("Sku")));
        }
    }
}
