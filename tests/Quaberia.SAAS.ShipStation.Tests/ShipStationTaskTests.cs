using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Helpers;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;
using Quaberia.SAAS.ShipStation.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.ShipStation.Tests.ShipStationAccount;

namespace Quaberia.SAAS.ShipStation.Tests
{
    public class ShipStationTaskTests
    {
        [Fact]
        public void ImportOrdersCreatesNewOrdersUpdatesThoseWithTheirOrderKeyAndRejectsInvalidOnes()
        {
            var account = Start();
            var shop = (long)account.AddStore("Web shop")["storeId"];
            var gift = (long)account.AddTag("Gift", "#FF0000")["tagId"];
            var existing = account.AddOrder("A-100", shop);
            const string address = "<BillTo><Name>Bob Buyer</Name></BillTo><ShipTo><Name>Bob Buyer</Name><Street1>2 Low Rd</Street1><City>York</City></ShipTo>";
            var import = new ImportOrders
            {
                ConnectionPointer = Pointer(Connected),
                InputFile = NewFile("ImportOrders", "orders.xml", "<Orders>" +
                    $"<Order><ExternalId>shop-101</ExternalId><OrderNumber>A-101</OrderNumber><OrderDate>2024-03-05T10:00:00</OrderDate><OrderStatus>awaiting_shipment</OrderStatus>{address}" +
                    $"<Items><OrderItem><Sku>MUG</Sku><Name>Mug</Name></OrderItem><OrderItem><Sku>TEA</Sku><Name>Tea</Name></OrderItem></Items><TagIds><int>{gift}</int></TagIds><AdvancedOptions><StoreId>{shop}</StoreId></AdvancedOptions></Order>" +
                    $"<Order><OrderNumber>A-100</OrderNumber><OrderKey>{existing["orderKey"]}</OrderKey><OrderDate>2024-03-01T09:00:00</OrderDate><OrderStatus>on_hold</OrderStatus>{address}</Order>" +
                    "<Order><OrderNumber>A-102</OrderNumber><OrderDate>2024-03-05T11:00:00</OrderDate><OrderStatus>awaiting_shipment</OrderStatus><BillTo><Name>Cat</Name></BillTo><Items><OrderItem><Sku>MUG</Sku></OrderItem></Items></Order>" +
                    $"<Order><OrderNumber>A-103</OrderNumber><OrderDate>2024-03-05T12:00:00</OrderDate><OrderStatus>awaiting_shipment</OrderStatus>{address}<AdvancedOptions><StoreId>999</StoreId></AdvancedOptions></Order>" +
                    "</Orders>"),
                SuccessFile = NewFile("ImportOrders", "success.xml"),
                FailFile = NewFile("ImportOrders", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("shipstation-import-orders", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "A-100", "A-101" }, account.Store["orders"].Select(o => (string)o["orderNumber"]));
            Assert.Equal("on_hold", (string)existing["orderStatus"]);
            var created = account.Store["orders"][1];
            Assert.Equal(new[] { "MUG", "TEA" }, created["items"].Select(i => (string)i["sku"]));
            Assert.Equal(gift, (long)created["tagIds"][0]);
            Assert.Equal("York", (string)created["shipTo"]["city"]);
            Assert.Single(account.Requests, r => r.Path == "/orders/createorders");
            var imported = Records(import.SuccessFile);
            Assert.Equal(new[] { (string)created["orderId"], (string)existing["orderId"] }, imported.Select(o => o.Value("Id")));
            Assert.Equal((string)created["orderKey"], imported[0].Value("OrderKey"));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "A-102", "A-103" }, failed.Select(o => o.Value("OrderNumber")));
            Assert.Equal(new[] { "ShipTo", "Item.Name" }, failed[0].Element("Messages").Elements().Select(m => m.Value("Field")));
            Assert.Equal("Store 999 was not found.", failed[1].Value("Messages/Message/Text"));
        }

        [Fact]
        public void ExportOrdersTakesThoseModifiedSinceTheLastRunPageByPageWithStoreTagsAndShipmentsOrByNumberAndAWrongSecretIsRefused()
        {
            var account = Start();
            var shop = (long)account.AddStore("Web shop")["storeId"];
            var market = (long)account.AddStore("Market")["storeId"];
            var gift = account.AddTag("Gift", "#FF0000");
            account.AddCarrier("ups", "UPS");
            var first = account.AddOrder("A-1", shop, skus: "MUG").Dated("modifyDate", "2024-03-01T10:00:00.0000000");
            first["tagIds"] = new Newtonsoft.Json.Linq.JArray(gift["tagId"]);
            account.AddOrder("A-2", market).Dated("modifyDate", "2024-03-02T11:30:00.0000000");
            account.AddOrder("A-3", shop).Dated("modifyDate", "2024-01-01T08:00:00.0000000");
            var shipped = account.AddOrder("A-4", shop, skus: "TEA");
            account.Ship((long)shipped["orderId"], "ups", "1Z999");
            shipped.Dated("modifyDate", "2024-03-03T12:00:00.0000000");
            var export = new ExportOrders
            {
                ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportOrders", "orders.xml"), OrderStatus = null, PageSize = 2,
                ExportStore = true, ExportTags = true, ExportShipments = true, ExportFulfillments = true
            };
            export.ExportSettings.DateTimeModified = DateHelper.PstToLocalTime(new DateTime(2024, 2, 1));

            var run = WorkflowHost.SaveAndRun("shipstation-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "A-1", "A-2", "A-4" }, orders.Select(o => o.Value("OrderNumber")));
            Assert.Equal(new[] { "Web shop", "Market", "Web shop" }, orders.Select(o => o.Value("Store/StoreName")));
            Assert.Equal("Gift", orders[0].Value("Tags/Tag/Name"));
            Assert.Equal("1Z999", orders[2].Value("Shipments/Shipment/TrackingNumber"));
            Assert.Equal("TEA", orders[2].Value("Shipments/Shipment/ShipmentItems/OrderItem/Sku"));
            Assert.Empty(orders[0].Element("Shipments").Elements());
            Assert.Contains(account.Requests, r => r.Path == "/orders" && r.Query["page"] == "2" && r.Query["modifyDateStart"] == "2024-02-01 00:00:00");
            // The next run takes what changed after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 3, 12, 0, 1), DateHelper.LocalTimeToPst(((ExportOrders)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified));

            export.OrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, "A-3,A-4");
            export.OrderStatus = OrderStatusEnum.shipped;
            run = WorkflowHost.SaveAndRun("shipstation-export-orders-by-number", null, export);
            Assert.Equal(new[] { "A-4" }, Records(export.OutputFile).Select(o => o.Value("OrderNumber")));

            export.ConnectionPointer = Pointer(WrongSecret);
            run = WorkflowHost.SaveAndRun("shipstation-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401 Unauthorized"));
        }

        [Fact]
        public void MarkOrdersAsShippedByIdOrNumberRecordsFulfillmentsThatExportFulfillmentsTakesWithTheirOrders()
        {
            var account = Start();
            var shop = (long)account.AddStore("Web shop")["storeId"];
            account.AddCarrier("ups", "UPS");
            account.AddCarrier("fedex", "FedEx");
            var first = account.AddOrder("A-1", shop);
            var second = account.AddOrder("A-2", shop);
            var third = account.AddOrder("A-3", shop);
            var ship = new ShipOrders
            {
                ConnectionPointer = Pointer(Connected),
                InputFile = NewFile("ShipOrders", "shipped.xml", "<ShipOrders>" +
                    $"<ShipOrder><OrderId>{first["orderId"]}</OrderId><CarrierCode>ups</CarrierCode><TrackingNumber>1Z001</TrackingNumber><ShipDate>2024-03-04T00:00:00</ShipDate></ShipOrder>" +
                    "<ShipOrder><OrderNumber>A-2</OrderNumber><CarrierCode>fedex</CarrierCode><TrackingNumber>7700</TrackingNumber></ShipOrder>" +
                    "<ShipOrder><OrderNumber>A-9</OrderNumber><CarrierCode>ups</CarrierCode></ShipOrder>" +
                    $"<ShipOrder><OrderId>{third["orderId"]}</OrderId><CarrierCode>dhl</CarrierCode></ShipOrder>" +
                    "</ShipOrders>"),
                SuccessFile = NewFile("ShipOrders", "success.xml"),
                FailFile = NewFile("ShipOrders", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("shipstation-ship-orders", null, ship);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "shipped", "shipped", "awaiting_shipment" }, new[] { first, second, third }.Select(o => (string)o["orderStatus"]));
            Assert.Equal(new[] { "ups:1Z001:2024-03-04", "fedex:7700:" + ShipStationApi.ShipStationStandIn.Now().Substring(0, 10) },
                account.Store["fulfillments"].Select(f => $"{f["carrierCode"]}:{f["trackingNumber"]}:{((string)f["shipDate"]).Substring(0, 10)}"));
            var shippedRecords = Records(ship.SuccessFile);
            Assert.Equal(new[] { "A-1", "A-2" }, shippedRecords.Select(s => s.Value("OrderNumber")));
            Assert.Equal((string)second["orderId"], shippedRecords[1].Value("OrderId"));
            var failed = Records(ship.FailFile);
            Assert.Equal("There is no order in ShipStation with OrderNumber 'A-9'", failed[0].Value("Messages/Message/Text"));
            Assert.Contains("'dhl' is not a carrier of this account.", failed[1].Value("Messages/Message/Text"));

            account.Store["fulfillments"][0].Dated("createDate", "2024-03-04T10:00:00.0000000");
            account.Store["fulfillments"][1].Dated("createDate", "2024-03-05T16:45:00.0000000");
            var export = new ExportFulfillments { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportFulfillments", "fulfillments.xml"), ExportOrders = true };
            export.ExportSettings.DateTimeCreated = DateHelper.PstToLocalTime(new DateTime(2024, 3, 1));
            run = WorkflowHost.SaveAndRun("shipstation-export-fulfillments", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var fulfillments = Records(export.OutputFile);
            Assert.Equal(new[] { "1Z001", "7700" }, fulfillments.Select(f => f.Value("TrackingNumber")));
            Assert.Equal(new[] { "A-1", "A-2" }, fulfillments.Select(f => f.Value("Order/OrderNumber")));
            Assert.Equal(new DateTime(2024, 3, 5, 16, 45, 1), DateHelper.LocalTimeToPst(((ExportFulfillments)run.Workflow.Tasks[0]).ExportSettings.DateTimeCreated));

            // An order id that is not a number is left out with a warning.
            export.OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"x1,{second["orderId"]}");
            run = WorkflowHost.SaveAndRun("shipstation-export-fulfillments-by-id", null, export);
            Assert.Equal(new[] { "7700" }, Records(export.OutputFile).Select(f => f.Value("TrackingNumber")));
            Assert.Contains(run.Log.Warnings, w => w.Contains("The value 'x1' in the Order IDs setting is not a valid integer"));
        }

        [Fact]
        public void ExportShipmentsTakesNewOnesWithTheirItemsOrAStoreOnesWithOrderAndStoreAndRefusesAStoreIdThatIsNoNumber()
        {
            var account = Start();
            var shop = (long)account.AddStore("Web shop")["storeId"];
            var market = (long)account.AddStore("Market")["storeId"];
            account.AddCarrier("ups", "UPS");
            var orders = new[] { account.AddOrder("A-1", shop, skus: "MUG"), account.AddOrder("A-2", market, skus: new[] { "TEA", "POT" }), account.AddOrder("A-3", shop, skus: "CUP") };
            var dates = new[] { "2024-01-10T09:00:00.0000000", "2024-03-01T10:00:00.0000000", "2024-03-02T14:20:00.0000000" };
            for (var i = 0; i < 3; i++)
            {
                account.Ship((long)orders[i]["orderId"], "ups", "1Z00" + (i + 1)).Dated("createDate", dates[i]);
            }
            var export = new ExportShipments { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportShipments", "shipments.xml") };
            export.ExportSettings.DateTimeCreated = DateHelper.PstToLocalTime(new DateTime(2024, 2, 1));

            var run = WorkflowHost.SaveAndRun("shipstation-export-shipments", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var shipments = Records(export.OutputFile);
            Assert.Equal(new[] { "1Z002", "1Z003" }, shipments.Select(s => s.Value("TrackingNumber")));
            Assert.Equal(new[] { "TEA", "POT" }, shipments[0].Element("ShipmentItems").Elements().Select(i => i.Value("Sku")));
            Assert.Equal(new DateTime(2024, 3, 2, 14, 20, 1), DateHelper.LocalTimeToPst(((ExportShipments)run.Workflow.Tasks[0]).ExportSettings.DateTimeCreated));

            export.ExportSettings.ExportType = ExportNewAllEnum.All;
            export.StoreId = new QuaberiaObject(QuaberiaObjectType.StaticValue, shop.ToString());
            export.ExportShipmentItems = false;
            export.ExportShipmentOrder = true;
            export.ExportShipmentStore = true;
            run = WorkflowHost.SaveAndRun("shipstation-export-shipments-store", null, export);
            shipments = Records(export.OutputFile);
            Assert.Equal(new[] { "1Z001", "1Z003" }, shipments.Select(s => s.Value("TrackingNumber")));
            Assert.Equal(new[] { "A-1", "A-3" }, shipments.Select(s => s.Value("Order/OrderNumber")));
            Assert.Equal(new[] { "Web shop", "Web shop" }, shipments.Select(s => s.Value("Store/StoreName")));
            Assert.All(shipments, s => Assert.Null(s.Element("ShipmentItems")));

            export.StoreId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Web shop");
            run = WorkflowHost.SaveAndRun("shipstation-export-shipments-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The value 'Web shop' for the Store ID setting is not a valid integer."));
        }

        [Fact]
        public void ExportStoresTagsAndCarriersTakeTheAccountsListsAndAWrongSecretIsRefused()
        {
            var account = Start();
            account.AddStore("Web shop");
            account.AddStore("Old shop", active: false);
            account.AddTag("Gift", "#FF0000");
            account.AddTag("Rush", "#00FF00");
            account.AddCarrier("ups", "UPS", "ups_ground:UPS Ground", "ups_next_day_air:UPS Next Day Air");
            account.AddCarrier("fedex", "FedEx", "fedex_ground:FedEx Ground");
            var stores = new ExportStores { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportStores", "stores.xml") };
            var tags = new ExportTags { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportTags", "tags.xml") };
            var carriers = new ExportCarriers { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportCarriers", "carriers.xml"), ExportServices = true };

            var run = WorkflowHost.SaveAndRun("shipstation-export-lists", null, stores, tags, carriers);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "Web shop" }, Records(stores.OutputFile).Select(s => s.Value("StoreName")));
            Assert.Equal(new[] { "Gift", "Rush" }, Records(tags.OutputFile).Select(t => t.Value("Name")));
            var exported = Records(carriers.OutputFile);
            Assert.Equal(new[] { "ups", "fedex" }, exported.Select(c => c.Value("Code")));
            Assert.Equal(new[] { "UPS Ground", "UPS Next Day Air" }, exported[0].Element("Services").Elements().Select(s => s.Value("Name")));
            Assert.Equal(new[] { "fedex_ground" }, exported[1].Element("Services").Elements().Select(s => s.Value("Code")));

            stores.ExportInactiveStores = true;
            run = WorkflowHost.SaveAndRun("shipstation-export-all-stores", null, stores);
            Assert.Equal(new[] { "Web shop", "Old shop" }, Records(stores.OutputFile).Select(s => s.Value("StoreName")));

            foreach (var task in new Quaberia.Core.Task[] { stores, tags, carriers })
            {
                ((Tasks.BaseShipStationTask)task).ConnectionPointer = Pointer(WrongSecret);
                run = WorkflowHost.SaveAndRun("shipstation-export-refused-" + task.GetType().Name, null, task);
                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains(run.Log.Errors, e => e.Contains("401 Unauthorized"));
            }
        }
    }
}
