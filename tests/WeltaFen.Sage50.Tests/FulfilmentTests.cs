using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>Goods in against purchase orders, and goods out on sales orders.</summary>
    public class FulfilmentTests
    {
        public FulfilmentTests()
        {
            new OrderTests();
        }

        static double Stock(string code) => Records("StockRecord").Where(r => r.Text("STOCK_CODE") == code).Select(r => Convert.ToDouble(r["QTY_IN_STOCK"])).Single();

        [Fact]
        public void ImportGoodsReceivedNotesDeliversPurchaseOrderLinesIntoStockAndFailsAnOverDelivery()
        {
            var orders = new Company();
            var order = new PurchaseOrder { Id = "grn-po", AccountReference = "SUPP01", PurchaseOrderDate = new DateTime(2024, 3, 5) };
            order.PurchaseOrderItems.Add(new Item { Sku = "GADGET", QtyOrdered = 6, UnitPrice = 4, TaxCode = 1, NominalCode = "5000" });
            orders.PurchaseOrders.Add(order);
            var poFile = Input("grn-po", orders);
            var po = new ImportPurchaseOrders { ConnectionPointer = Connection, AutoOnOrder = true, InputFile = FileValue(poFile),
                SuccessFile = FileValue(poFile + ".ok"), FailFile = FileValue(poFile + ".fail") };
            WorkflowHost.SaveAndRun("grn-po", null, po);
            string number = Output(poFile + ".ok").PurchaseOrders.Cast<PurchaseOrder>().Single().PurchaseOrderNumber;
            double before = Stock("GADGET");

            var notes = new Company();
            notes.GoodsNotes.Add(new GoodsNote { Id = "g1", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = number, Sku = "GADGET", Quantity = 2, Reference = "DEL1" });
            notes.GoodsNotes.Add(new GoodsNote { Id = "g2", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = number, Sku = "GADGET", Quantity = 3, Reference = "DEL1" });
            notes.GoodsNotes.Add(new GoodsNote { Id = "g3", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = number, Sku = "GADGET", Quantity = 9, Reference = "DEL2" });
            var file = Input("grn", notes);
            var task = new ImportGoodsReceivedNotes { ConnectionPointer = Connection, InputFile = FileValue(file), SuccessFile = FileValue(file + ".ok"), FailFile = FileValue(file + ".fail") };

            var (workflow, log) = WorkflowHost.SaveAndRun("grn", null, task);

            Assert.Equal(before + 5, Stock("GADGET"));
            var line = Records("PopItem").Where(i => i.Text("ORDER_NUMBER") == number).Single();
            Assert.Equal(5.0, Convert.ToDouble(line["QTY_DELIVERED"]));
            Assert.Equal(new[] { "g1", "g2" }, Output(file + ".ok").GoodsNotes.Cast<GoodsNote>().Select(g => g.Id));
            Assert.Equal("g3", Output(file + ".fail").GoodsNotes.Cast<GoodsNote>().Single().Id);
        }

        [Fact]
        public void DespatchSalesOrdersInvoicesAllocatedOrdersAndTakesTheGoodsOutOfStock()
        {
            var orders = new Company();
            string tag = OrderTests.Tag();
            var order = new SalesOrder { Id = "desp", AccountReference = "SHOP01", SalesOrderDate = new DateTime(2024, 3, 6), CustomerOrderNumber = "DESP" + tag };
            order.SalesOrderItems.Add(new Item { Sku = "WIDGET", QtyOrdered = 3, UnitPrice = 2.5, TaxCode = 1, QtyAllocated = 3 });
            orders.SalesOrders.Add(order);
            var orderFile = Input("desp-so", orders);
            WorkflowHost.SaveAndRun("desp-so", null, new ImportSalesOrders { ConnectionPointer = Connection, InputFile = FileValue(orderFile),
                SuccessFile = FileValue(orderFile + ".ok"), FailFile = FileValue(orderFile + ".fail") });
            var folder = WorkflowHost.NewFolder("despatch");
            var task = new DespatchSalesOrders { ConnectionPointer = Connection, AutoAllocateStock = true, OutputFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            var (workflow, log) = WorkflowHost.SaveAndRun("despatch", null, task);

            Assert.True(workflow.Tasks[0].Success, log.All);
            var sopRecord = Records("SopRecord").Single(o => o.Text("CUST_ORDER_NUMBER") == "DESP" + tag);
            var goodsOut = Records("StockTran").Single(t => t.Text("REFERENCE") == sopRecord.Text("ORDER_NUMBER") && t.Text("STOCK_CODE") == "WIDGET");
            Assert.Equal(3.0, Convert.ToDouble(goodsOut["QUANTITY"]));
            var invoice = Records("InvoiceRecord").Single(i => i.Text("CUST_ORDER_NUMBER") == "DESP" + tag);
            var lines = Records("InvoiceItem").Where(l => l.Text("INVOICE_NUMBER") == invoice.Text("INVOICE_NUMBER")).ToList();
            Assert.Equal(3.0, Convert.ToDouble(lines.Single()["QTY_ORDER"]));
            Assert.Equal(2.0, Convert.ToDouble(Records("SopRecord").Single(o => o.Text("CUST_ORDER_NUMBER") == "DESP" + tag)["DESPATCH_STATUS_CODE"]));
            Assert.Contains(Output(Path.Combine(folder, "ok.xml")).GoodsNotes.Cast<GoodsNote>(), g => g.Sku == "WIDGET" && g.Quantity == 3);
        }

        [Fact]
        public void ImportPurchaseInvoicesInvoicesDeliveredPurchaseOrderLinesAndFailsMoreThanWasDelivered()
        {
            var orders = new Company();
            var order = new PurchaseOrder { Id = "pi-po", AccountReference = "SUPP01", PurchaseOrderDate = new DateTime(2024, 3, 5) };
            order.PurchaseOrderItems.Add(new Item { Sku = "GADGET", QtyOrdered = 6, UnitPrice = 4, TaxCode = 1, NominalCode = "5000" });
            orders.PurchaseOrders.Add(order);
            var poFile = Input("pi-po", orders);
            WorkflowHost.SaveAndRun("pi-po", null, new ImportPurchaseOrders { ConnectionPointer = Connection, AutoOnOrder = true, InputFile = FileValue(poFile), SuccessFile = FileValue(poFile + ".ok"), FailFile = FileValue(poFile + ".fail") });
            string number = Output(poFile + ".ok").PurchaseOrders.Cast<PurchaseOrder>().Single().PurchaseOrderNumber;
            var notes = new Company();
            notes.GoodsNotes.Add(new GoodsNote { Id = "pi-g", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = number, Sku = "GADGET", Quantity = 5, Reference = "DEL" });
            var grnFile = Input("pi-grn", notes);
            WorkflowHost.SaveAndRun("pi-grn", null, new ImportGoodsReceivedNotes { ConnectionPointer = Connection, InputFile = FileValue(grnFile), SuccessFile = FileValue(grnFile + ".ok"), FailFile = FileValue(grnFile + ".fail") });
            string tag = OrderTests.Tag();
            var invoices = new Company();
            foreach (var (id, qty) in new[] { ("pi-1", 2.0), ("pi-2", 3.0), ("pi-3", 1.0) })
            {
                var invoice = new PurchaseInvoice { Id = id + tag, PurchaseOrderNumber = number, InvoiceNumber = id + tag, InvoiceDate = new DateTime(2024, 3, 8), PurchaseInvoiceItems = new ItemCollection() };
                invoice.PurchaseInvoiceItems.Add(new Item { Sku = "GADGET", QtyInvoiced = qty });
                invoices.PurchaseInvoices.Add(invoice);
            }
            var file = Input("pi", invoices);

            var (workflow, log) = WorkflowHost.SaveAndRun("pi", null, new ImportPurchaseInvoices { ConnectionPointer = Connection, InputFile = FileValue(file), SuccessFile = FileValue(file + ".ok"), FailFile = FileValue(file + ".fail") });

            Assert.Equal(5.0, Convert.ToDouble(Records("PopItem").Single(i => i.Text("ORDER_NUMBER") == number)["QTY_INVOICED"]));
            Assert.Equal(new[] { 8.0, 12.0 }, Records("SplitData").Where(t => t.Text("INV_REF").EndsWith(tag)).Select(t => Convert.ToDouble(t["NET_AMOUNT"])));
            Assert.Equal(new[] { "pi-1" + tag, "pi-2" + tag }, Output(file + ".ok").PurchaseInvoices.Cast<PurchaseInvoice>().Select(i => i.Id));
            Assert.Contains("higher than the quantity", Output(file + ".fail").PurchaseInvoices.Cast<PurchaseInvoice>().Single().Errors.Cast<Error>().Single().Description);
        }
    }
}
