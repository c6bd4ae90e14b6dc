using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.StoreFeeder.Model;
using Quaberia.Ecommerce.StoreFeeder.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.StoreFeeder.Tests.StoreFeederAccount;

namespace Quaberia.Ecommerce.StoreFeeder.Tests
{
    public class StoreFeederTaskTests
    {
        [Fact]
        public void ExportChannelsOrderStatusesShippingMethodsAndWarehousesListThemAndAWrongPasswordOrExpiredTokenIsRefused()
        {
            var api = Start();
            api.Store["channels"].Add(Json(new { ChannelID = 1, ChannelName = "Web Shop", ChannelType = "Website", IsActive = true }));
            api.Store["channels"].Add(Json(new { ChannelID = 2, ChannelName = "Marketplace", ChannelType = "Amazon", IsActive = false }));
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 1, OrderStatusName = "Awaiting Dispatch" }));
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 2, OrderStatusName = "Dispatched" }));
            api.Store["shipping_methods"].Add(Json(new { ShippingMethodID = 5, ShippingMethodName = "Royal Mail 1st Class" }));
            api.Store["shipping_methods"].Add(Json(new { ShippingMethodID = 6, ShippingMethodName = "Courier" }));
            api.Store["warehouses"].Add(Json(new { WarehouseID = 7, WarehouseName = "Leeds", WarehouseType = "Own", BillingAddress = new { Town = "Leeds", Postcode = "LS1 1AA" }, IsDefault = true }));
            api.Store["warehouses"].Add(Json(new { WarehouseID = 8, WarehouseName = "York", WarehouseType = "Own" }));
            Assert.Equal(new[] { "Web Shop", "Marketplace" }, Export(new ExportChannels(), "Channels", Expired, "Authorization has been denied for this request.").Select(r => r.Element("Name").Value));
            Assert.Equal(new[] { "Awaiting Dispatch", "Dispatched" }, Export(new ExportOrderStatuses(), "OrderStatuses", WrongPassword, "invalid_grant").Select(r => r.Element("Name").Value));
            Assert.Equal(new[] { "Royal Mail 1st Class", "Courier" }, Export(new ExportShippingMethods(), "ShippingMethods", Expired, "Authorization has been denied for this request.").Select(r => r.Element("Name").Value));
            // The warehouses are exported on a German machine: the root element is still the English plural.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            var warehouses = Export(new ExportWarehouses(), "Warehouses", WrongPassword, "invalid_grant");
            System.Globalization.CultureInfo.CurrentCulture = culture;
            Assert.Equal(new[] { "Leeds", "York" }, warehouses.Select(r => r.Element("Name").Value));
            Assert.Equal("Leeds", warehouses[0].Element("BillingAddress").Value("Town"));
        }

        /// <summary>Runs the export on the valid connection and checks its list, then on the refused one; returns the records.</summary>
        static XElement[] Export<T>(BaseStoreFeederExportTask<T> task, string root, StoreFeederConnection refused, string refusal)
        {
            task.ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(Valid);
            task.OutputFile = File(WorkflowHost.NewFolder(root), "output.xml");

            var run = WorkflowHost.SaveAndRun("storefeeder-export-" + root, null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(root, XElement.Load((string)task.OutputFile.Value).Name.LocalName);
            var records = Records(task.OutputFile);

            task.ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(refused);
            run = WorkflowHost.SaveAndRun("storefeeder-export-" + root + "-refused", null, task);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains(refusal));
            return records;
        }

        [Fact]
        public void ExportOrdersPagesThroughTheNewOrdersOfAStatusMovesCreatedSinceOnAndEndsAtAWrongPasswordOrATooLargePageSize()
        {
            var api = Start();
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 1, OrderStatusName = "Awaiting Dispatch" }));
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 2, OrderStatusName = "Dispatched" }));
            api.Store["orders"].Add(Json(new { OrderGuid = "a1", OrderNumber = 1001, OrderStatus = "Awaiting Dispatch", OrderDate = "2024-03-01T10:00:00Z", Channel = new { ChannelID = 1, ChannelName = "Web Shop" }, OrderLines = new[] { new { SKU = "MUG", Quantity = 2, UnitPrice = 5.0 } } }));
            api.Store["orders"].Add(Json(new { OrderGuid = "a2", OrderNumber = 1002, OrderStatus = "Awaiting Dispatch", OrderDate = "2024-03-02T11:30:00Z", Channel = new { ChannelID = 1, ChannelName = "Web Shop" } }));
            api.Store["orders"].Add(Json(new { OrderGuid = "a3", OrderNumber = 1003, OrderStatus = "Dispatched", OrderDate = "2024-03-03T09:00:00Z" }));
            api.Store["orders"].Add(Json(new { OrderGuid = "a0", OrderNumber = 1000, OrderStatus = "Awaiting Dispatch", OrderDate = "2024-01-01T09:00:00Z" }));
            var export = new ExportOrders
            {
                ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(Valid),
                OutputFile = File(WorkflowHost.NewFolder("orders"), "orders.xml"),
                ExportType = ExportType.New,
                CreatedSince = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(),
                PageSize = Text("1"),
                OrderStatus = Text("1")
            };

            var run = WorkflowHost.SaveAndRun("storefeeder-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "1001", "1002" }, orders.Select(o => o.Element("Number").Value));
            Assert.Equal("MUG", orders[0].Element("OrderLines").Value("SKU"));
            Assert.Equal(2, api.Requests.Count(r => r.Path == "/orders" && r.Query["OrderStatus"] == "1" && r.Query["OrderDateFrom"] == "2024-02-01T00:00:00Z"));
            // The next run takes the orders created from a second after the newest exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((ExportOrders)run.Workflow.Tasks[0]).CreatedSince.ToUniversalTime());

            export.ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("storefeeder-export-orders-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("invalid_grant"));

            export.ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(Valid);
            export.PageSize = Text("150");
            run = WorkflowHost.SaveAndRun("storefeeder-export-orders-page-size", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The 'Page Size' value must not exceed 100."));
        }

        [Fact]
        public void ImportInventoryUpdatesSetsAndAdjustsStockAndFailsUnknownProductsAndAdjustmentsWithoutAnAmount()
        {
            var api = Start();
            api.Store["products"].Add(Json(new { ProductID = 11, SKU = "MUG" }));
            api.Store["products"].Add(Json(new { ProductID = 12, SKU = "TEA" }));
            api.Store["stock_locations"].Add(Json(new { StockLocationID = 3, StockLocationReference = "MAIN" }));
            api.Store["stock"].Add(Json(new { ProductID = 12, StockLocationID = 3, Quantity = 4 }));
            var folder = WorkflowHost.NewFolder("inventory");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<InventoryUpdates>" +
                "<InventoryUpdate><Location><Type>Reference</Type><Value>MAIN</Value></Location><AdjustmentType>Absolute</AdjustmentType><Quantity>25</Quantity><Product><Type>SKU</Type><Value>MUG</Value></Product></InventoryUpdate>" +
                "<InventoryUpdate><Location><Type>ID</Type><Value>3</Value></Location><AdjustmentType>Relative</AdjustmentType><Quantity>5</Quantity><Product><Type>ID</Type><Value>12</Value></Product></InventoryUpdate>" +
                "<InventoryUpdate><Location><Type>Reference</Type><Value>MAIN</Value></Location><AdjustmentType>Absolute</AdjustmentType><Product><Type>SKU</Type><Value>MUG</Value></Product></InventoryUpdate>" +
                "<InventoryUpdate><Location><Type>Reference</Type><Value>MAIN</Value></Location><AdjustmentType>Absolute</AdjustmentType><Quantity>1</Quantity><Product><Type>SKU</Type><Value>GHOST</Value></Product></InventoryUpdate>" +
                "</InventoryUpdates>");
            var import = new ImportInventoryUpdates
            {
                ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(Valid),
                InputFile = File(folder, "input.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("storefeeder-import-inventory", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 25, 9 }, new[] { api.Stock("MUG", "MAIN"), api.Stock("TEA", "MAIN") });
            Assert.Equal(new[] { "MUG", "12" }, Records(import.SuccessFile).Select(r => r.Element("Product").Value("Value")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "MUG", "GHOST" }, failed.Select(r => r.Element("Product").Value("Value")));
            Assert.Equal("AdjustmentAmount: The AdjustmentAmount field is required.", failed[0].Element("Errors").Value("Message"));
            Assert.Equal("No product has the SKU 'GHOST'.", failed[1].Element("Errors").Value("Message"));
            Assert.Equal(2, api.Requests.Count(r => r.Method == "PUT"));
        }

        [Fact]
        public void ImportOrderStatusUpdatesOverridesTheStatusesOfKnownOrdersAndFailsUnknownOrdersAndUpdatesWithoutANumber()
        {
            var api = Start();
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 1, OrderStatusName = "Awaiting Dispatch" }));
            api.Store["order_statuses"].Add(Json(new { OrderStatusID = 2, OrderStatusName = "Dispatched" }));
            var first = Json(new { OrderGuid = "a1", OrderNumber = 1001, OrderStatus = "Awaiting Dispatch" });
            var second = Json(new { OrderGuid = "a2", OrderNumber = 1002, OrderStatus = "Awaiting Dispatch" });
            api.Store["orders"].Add(first);
            api.Store["orders"].Add(second);
            var folder = WorkflowHost.NewFolder("statuses");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<OrderStatusUpdates>" +
                "<OrderStatusUpdate><Number>1001</Number><Status>Dispatched</Status></OrderStatusUpdate>" +
                "<OrderStatusUpdate><Status>Dispatched</Status></OrderStatusUpdate>" +
                "<OrderStatusUpdate><Number>1002</Number><Status>Dispatched</Status></OrderStatusUpdate>" +
                "<OrderStatusUpdate><Number>1999</Number><Status>Dispatched</Status></OrderStatusUpdate>" +
                "</OrderStatusUpdates>");
            var import = new ImportOrderStatusUpdates
            {
                ConnectionPointer = new ConnectionPointer<StoreFeederConnection>(Valid),
                InputFile = File(folder, "input.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("storefeeder-import-statuses", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Dispatched", "Dispatched" }, new[] { (string)first["OrderStatus"], (string)second["OrderStatus"] });
            Assert.NotNull(first["LastStatusChangeDate"]);
            Assert.Equal(new[] { "1001", "1002" }, Records(import.SuccessFile).Select(r => r.Element("Number").Value));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "", "1999" }, failed.Select(r => r.Element("Number").Value));
            Assert.Equal(new[] { "OrderNumber: The OrderNumber field is required.", "Order 1999 was not found." }, failed.Select(r => r.Element("Errors").Value("Message")));
        }
    }
}
