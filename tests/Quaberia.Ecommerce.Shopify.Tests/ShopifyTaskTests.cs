using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Shopify.Tests.ShopifyShop;

namespace Quaberia.Ecommerce.Shopify.Tests
{
    public class ShopifyTaskTests
    {
        [Fact]
        public void ExportOrdersPagesThroughTheOpenOrdersWithTheirDetailsAndAWrongTokenIsRefused()
        {
            var shop = Start();
            var warehouse = shop.Location("Warehouse");
            var first = shop.AddOrder(Json(new { email = "ann@shop.test", line_items = new[] { new { sku = "MUG", quantity = 2, price = "5.00" }, new { sku = "TEA", quantity = 1, price = "10.00" } } }));
            shop.AddOrder(Json(new { email = "bob@shop.test", line_items = new[] { new { sku = "MUG", quantity = 1, price = "5.00" } } }));
            shop.AddOrder(Json(new { email = "cat@shop.test", closed_at = "2024-01-02T10:00:00Z", line_items = new[] { new { sku = "TEA", quantity = 1, price = "10.00" } } }));
            shop.Store.Add("transactions", Json(new { order_id = first["id"], kind = "sale", amount = "20.00", status = "success" }));
            shop.Store.Add("risks", Json(new { order_id = first["id"], recommendation = "accept", score = "0.1" }));
            var export = new DownloadOrders { PageSize = 1, Status = DownloadOrders.OrderStatus.Open, DownloadFrom = DateTime.Now.AddDays(-1), ExportTransactions = true, ExportRisks = true, ExportFulfillmentOrders = true };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            Output(export);

            var run = WorkflowHost.SaveAndRun("shopify-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "#1001", "#1002" }, orders.Select(o => o.Value("name")));
            Assert.Equal("20.00", orders[0].Element("transactions").Value("amount"));
            Assert.Equal("accept", orders[0].Element("risks").Value("recommendation"));
            Assert.Equal(warehouse["id"].ToString(), orders[1].Element("fulfillment-orders").Value("assigned_location_id"));
            Assert.Contains(shop.Requests, r => r.Path.EndsWith("/orders.json") && r.Query["page_info"] != null);

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("shopify-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid API key or access token"));
        }
        [Fact]
        public void ExportOrdersWithProductsEndsWhenALineItemsProductIsGone()
        {
            var shop = Start();
            var mug = shop.AddProduct(Json(new { title = "Mug", variants = new[] { new { sku = "MUG" } } }));
            shop.AddOrder(Json(new { email = "ann@shop.test", line_items = new object[] { new { sku = "MUG", quantity = 1, price = "5.00", product_id = mug["id"] }, new { sku = "OLD", quantity = 1, price = "9.00", product_id = 424242 } } }));
            var export = new DownloadOrders { Status = DownloadOrders.OrderStatus.Open, DownloadFrom = DateTime.Now.AddDays(-1), ExportProducts = true };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            Output(export);

            var running = System.Threading.Tasks.Task.Run(() => WorkflowHost.SaveAndRun("shopify-export-orders-products", null, export));
            var ended = running.Wait(TimeSpan.FromSeconds(60));
            if (!ended)
            {
                Core.RunTime.ActiveWorkflow.Progress.Cancel();
                running.Wait();
            }

            Assert.True(ended, "The export kept asking for the missing product.");
            Assert.Equal(ResultCode.Success, running.Result.Workflow.Tasks[0].LastResult);
            Assert.Equal("Mug", Records(export.OutputFile).Single().Descendants("shopify-product").Single().Value("title"));
        }

            [Fact]
        public void ExportCustomersTakesThoseChangedSinceTheLastRunWithTheirMetaFieldsAndRejectsAnInvalidFromId()
        {
            var shop = Start();
            shop.Store.Add("customers", Json(new { email = "old@shop.test", created_at = "2024-01-01T09:00:00Z", updated_at = "2024-01-01T09:00:00Z" }));
            var ann = shop.Store.Add("customers", Json(new { email = "ann@shop.test", created_at = "2024-01-01T09:00:00Z", updated_at = "2024-03-01T10:00:00Z" }));
            shop.Store.Add("customers", Json(new { email = "bob@shop.test", created_at = "2024-02-01T09:00:00Z", updated_at = "2024-03-02T11:30:00Z" }));
            shop.Store.Add("metafields", Json(new { owner_resource = "customer", owner_id = ann["id"], @namespace = "loyalty", key = "tier", value = "gold", type = "single_line_text_field" }));
            var export = new DownloadCustomers { ExportMetaData = true };
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Output(export);

            var run = WorkflowHost.SaveAndRun("shopify-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = Records(export.OutputFile);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, customers.Select(c => c.Value("email")));
            Assert.Equal("gold", customers[0].Element("metafields").Value("value"));
            // The next run takes what changed from a second after the newest change exported.
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((DownloadCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            // In New York, over pages of one, from customers whose times carry an offset.
            using (new LocalZone("America/New_York"))
            {
                shop.Store.Add("customers", Json(new { email = "cat@shop.test", created_at = "2024-03-02T07:30:00-05:00", updated_at = "2024-03-02T07:30:00-05:00" }));
                shop.Store.Add("customers", Json(new { email = "dan@shop.test", created_at = "2024-03-02T08:30:00-05:00", updated_at = "2024-03-02T08:30:00-05:00" }));
                export.PageSize = 1;
                export.ExportSettings.DateTimeModified = new DateTime(2024, 3, 2, 11, 30, 1, DateTimeKind.Utc).ToLocalTime();
                run = WorkflowHost.SaveAndRun("shopify-export-customers-next", null, export);
                Assert.Equal(new[] { "cat@shop.test", "dan@shop.test" }, Records(export.OutputFile).Select(c => c.Value("email")));
                Assert.Equal(new DateTime(2024, 3, 2, 13, 30, 1), ((DownloadCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            }

            export.FromId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "abc");
            run = WorkflowHost.SaveAndRun("shopify-export-customers-from", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The value 'abc' for the From ID setting is invalid"));
        }

        [Fact]
        public void ExportProductsTakesThePublishedOnesWithStockAndSkipsRecordIdsThatAreNotNumbers()
        {
            var shop = Start();
            var warehouse = shop.Location("Warehouse");
            var mug = shop.AddProduct(Json(new { title = "Mug", created_at = "2024-01-01T09:00:00Z", variants = new[] { new { sku = "MUG-R", option1 = "Red", price = "5", created_at = "2024-01-01T09:00:00Z" }, new { sku = "MUG-B", option1 = "Blue", price = "6", created_at = "2024-01-01T09:00:00Z" } } }));
            var tea = shop.AddProduct(Json(new { title = "Tea" }));
            shop.AddProduct(Json(new { title = "Draft", published_at = (string)null }));
            shop.Store["inventory_levels"].Add(Json(new { inventory_item_id = mug["variants"][0]["inventory_item_id"], location_id = warehouse["id"], available = 7 }));
            var export = new DownloadProducts { Status = DownloadProducts.PublishedStatus.Published, ExportVariantInventory = true, ExportVariantInventoryItems = true };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            Output(export);

            var run = WorkflowHost.SaveAndRun("shopify-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "Mug", "Tea" }, products.Select(p => p.Value("title")));
            var red = products[0].Descendants("variant").First();
            Assert.Equal("7", red.Element("inventory_levels").Value("available"));
            Assert.Equal("Warehouse", red.Element("inventory_levels").Element("inventory_levels").Element("locations").Value("name"));
            Assert.Equal("MUG-R", red.Element("inventory-item").Value("sku"));

            export.RecordIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"{tea["id"]},abc");
            run = WorkflowHost.SaveAndRun("shopify-export-products-ids", null, export);
            Assert.Equal(new[] { "Tea" }, Records(export.OutputFile).Select(p => p.Value("title")));
            Assert.Contains("The ID 'abc' specified in the Record IDs setting is not a valid integer.", run.Log.Errors);

            export.RecordIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            export.ExportSettings.ExportType = ExportTypeEnum.New;
            export.ExportSettings.DateTimeCreated = export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1);
            run = WorkflowHost.SaveAndRun("shopify-export-products-new", null, export);
            Assert.Equal(new[] { "Tea" }, Records(export.OutputFile).Select(p => p.Value("title")));
        }

        [Fact]
        public void ExportAbandonedCheckoutsTakesTheOpenOnesAfterTheFromIdAndRejectsANegativeOne()
        {
            var shop = Start();
            var ids = new[] { null, null, "2024-03-01T10:00:00Z", null }.Select((done, i) => (long)shop.Store.Add("checkouts", Json(new { email = $"c{i}@shop.test", completed_at = done }))["id"]).ToArray();
            var export = new DownloadAbandonedCheckouts { FromId = new QuaberiaObject(QuaberiaObjectType.StaticValue, ids[0].ToString()) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            Output(export);

            var run = WorkflowHost.SaveAndRun("shopify-export-checkouts", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "c1@shop.test", "c3@shop.test" }, Records(export.OutputFile).Select(c => c.Value("email")));

            export.FromId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "-5");
            run = WorkflowHost.SaveAndRun("shopify-export-checkouts-from", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("It must be a positive whole number"));
        }

        [Fact]
        public void ExportPayoutsTakesThePaidOnesThenOnlyNewOnesThroughThePrivateAppAndAWrongPasswordIsRefused()
        {
            var shop = Start();
            var first = shop.Store.Add("payouts", Json(new { status = "paid", amount = "100.00", currency = "GBP", date = "2024-03-01" }));
            var second = shop.Store.Add("payouts", Json(new { status = "paid", amount = "50.00", currency = "GBP", date = "2024-03-08" }));
            shop.Store.Add("balance_transactions", Json(new { type = "charge", payout_id = first["id"], payout_status = "paid", amount = "100.00", currency = "GBP" }));
            var export = new DownloadPayouts { ExportPayoutTransactions = true };
            export.PayoutExportSettings.ExportType = PayoutExportSettings.PayoutExportTypeEnum.All;
            Output(export, PrivateApp);

            var run = WorkflowHost.SaveAndRun("shopify-export-payouts", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var payouts = Records(export.OutputFile);
            Assert.Equal(new[] { "50.00", "100.00" }, payouts.Select(p => p.Element("amount").Value));
            Assert.Equal("charge", payouts[1].Element("transactions").Value("type"));
            var ran = (DownloadPayouts)run.Workflow.Tasks[0];
            Assert.Equal((long)second["id"], ran.PayoutExportSettings.SinceId);

            shop.Store.Add("payouts", Json(new { status = "scheduled", amount = "20.00", currency = "GBP", date = "2024-03-15" }));
            ran.PayoutExportSettings.ExportType = PayoutExportSettings.PayoutExportTypeEnum.New;
            run = WorkflowHost.SaveAndRun("shopify-export-payouts-new", null, ran);
            Assert.Equal(new[] { "20.00" }, Records(ran.OutputFile).Select(p => p.Element("amount").Value));
            Assert.Contains(run.Log.Warnings, w => w.Contains("Filtering by Payout Status is only supported"));

            Output(export, WrongPassword);
            run = WorkflowHost.SaveAndRun("shopify-export-payouts-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid API key or access token"));
        }

        [Fact]
        public void ImportCustomersCreatesNewOnesUpdatesThoseFoundByEmailAndRejectsOneWithoutIdOrEmail()
        {
            var shop = Start();
            var bob = shop.Store.Add("customers", Json(new { email = "bob@shop.test", first_name = "Bob" }));
            var import = new UpsertCustomers();
            Files(import, "customers",
                "<customer><email>ann@shop.test</email><first-name>Ann</first-name><addresses><address><address1>1 High St</address1><city>Leeds</city></address></addresses></customer>" +
                "<customer><email>BOB@shop.test</email><last-name>Baker</last-name><metafields><metafield><namespace>loyalty</namespace><key>tier</key><value>gold</value><type>single_line_text_field</type></metafield></metafields></customer>" +
                "<customer><first-name>Nobody</first-name></customer>");

            var run = WorkflowHost.SaveAndRun("shopify-import-customers", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var ann = shop.Store["customers"].Single(c => (string)c["email"] == "ann@shop.test");
            Assert.Equal(new[] { "Leeds", "True" }, new[] { (string)ann["default_address"]["city"], (string)ann["default_address"]["default"] });
            Assert.Equal(new[] { "Bob", "Baker" }, new[] { (string)bob["first_name"], (string)bob["last_name"] });
            Assert.Equal("gold", (string)shop.Store["metafields"].Single(m => (long)m["owner_id"] == (long)bob["id"])["value"]);
            Assert.Equal(new[] { ann["id"].ToString(), bob["id"].ToString() }, Records(import.SuccessFile).Select(c => c.Value("id")));
            Assert.Equal("An id or email must be provided for the customer", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportOrderUpdatesFindsOrdersByIdOrNameWithTheirMetaFieldsAndRejectsLineItemChanges()
        {
            var shop = Start();
            var first = shop.AddOrder(Json(new { email = "ann@shop.test", line_items = new[] { new { sku = "MUG", quantity = 1, price = "5.00" } } }));
            var second = shop.AddOrder(Json(new { email = "bob@shop.test", line_items = new[] { new { sku = "TEA", quantity = 1, price = "10.00" } } }));
            var import = new UpdateOrders();
            Files(import, "orders",
                $"<order><id>{first["id"]}</id><note>Gift wrap</note><tags>gift</tags><metafields><metafield><namespace>erp</namespace><key>ref</key><value>SO-1</value><type>single_line_text_field</type></metafield></metafields></order>" +
                "<order><name>#1002</name><note>Leave at door</note></order>" +
                "<order><name>#1001</name><line-items><line-item><sku>MUG</sku><quantity>3</quantity></line-item></line-items></order>");

            var run = WorkflowHost.SaveAndRun("shopify-import-orders", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Gift wrap", "gift", "Leave at door" }, new[] { (string)first["note"], (string)first["tags"], (string)second["note"] });
            Assert.Equal(1, (int)first["line_items"][0]["quantity"]);
            Assert.Equal("SO-1", (string)shop.Store["metafields"].Single(m => (string)m["owner_resource"] == "order" && (long)m["owner_id"] == (long)first["id"])["value"]);
            Assert.Equal(new[] { "#1001", "#1002" }, Records(import.SuccessFile).Select(o => o.Value("name")));
            Assert.Contains("Order item updates are not supported", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportOrderFulfillmentFulfilsTheLinesAskedForOrWholeOrdersAndRejectsOneWithoutALocation()
        {
            var shop = Start();
            var warehouse = shop.Location("Warehouse");
            var first = shop.AddOrder(Json(new { line_items = new[] { new { sku = "MUG", quantity = 2, price = "5.00" }, new { sku = "TEA", quantity = 1, price = "10.00" } } }));
            var second = shop.AddOrder(Json(new { line_items = new[] { new { sku = "MUG", quantity = 3, price = "5.00" } } }));
            var import = new CreateOrderFulfillment();
            Files(import, "fulfillments",
                "<fulfillment><order-name>#1001</order-name><location-name>Warehouse</location-name><tracking-company>Royal Mail</tracking-company><tracking-numbers><tracking-number>RM1</tracking-number></tracking-numbers>" +
                "<line-items><line-item><sku>MUG</sku><quantity>1</quantity></line-item><line-item><sku>MUG</sku><quantity>1</quantity></line-item></line-items></fulfillment>" +
                $"<fulfillment><order-id>{second["id"]}</order-id><location-id>{warehouse["id"]}</location-id></fulfillment>" +
                "<fulfillment><order-name>#1001</order-name><line-items><line-item><sku>TEA</sku><quantity>1</quantity></line-item></line-items></fulfillment>");

            var run = WorkflowHost.SaveAndRun("shopify-import-fulfillments", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "partial", "fulfilled" }, new[] { (string)first["fulfillment_status"], (string)second["fulfillment_status"] });
            var fulfillments = shop.Store["fulfillments"];
            Assert.Equal(new[] { 2, 3 }, fulfillments.Select(f => f["line_items"].Sum(l => (int)l["quantity"])));
            Assert.Equal(new[] { "Royal Mail", "RM1" }, new[] { (string)fulfillments[0]["tracking_company"], (string)fulfillments[0]["tracking_number"] });
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Equal("You must provide either a location-id or location-name in your fulfillment XML.", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportOrderPaymentsRecordsThemOnceAndRejectsOneWithoutAnOrder()
        {
            var shop = Start();
            var first = shop.AddOrder(Json(new { line_items = new[] { new { sku = "MUG", quantity = 2, price = "10.00" } } }));
            var second = shop.AddOrder(Json(new { line_items = new[] { new { sku = "TEA", quantity = 3, price = "10.00" } } }));
            var import = new CreateOrderPayment();
            Files(import, "transactions",
                "<transaction><external_id>P1</external_id><order-name>#1001</order-name><kind>sale</kind><amount>20.00</amount></transaction>" +
                $"<transaction><external_id>P2</external_id><order-id>{second["id"]}</order-id><kind>capture</kind><amount>10</amount><gateway>bank</gateway></transaction>" +
                "<transaction><kind>sale</kind><amount>5</amount></transaction>");
            var path = WorkflowHost.Save("shopify-import-payments", import);

            var run = WorkflowHost.Run(path);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "paid", "partially_paid" }, new[] { (string)first["financial_status"], (string)second["financial_status"] });
            Assert.Equal(new[] { "20.00", "10.00" }, shop.Store["transactions"].Select(t => (string)t["amount"]));
            Assert.Equal("bank", (string)shop.Store["transactions"][1]["gateway"]);
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Equal("You must provide either an order-id or order-name in your XML.", Records(import.FailFile).Single().Value("error"));

            // The same payments again are refused: they were imported before.
            WorkflowHost.Run(path);
            Assert.Equal(2, shop.Store["transactions"].Count);
            Assert.Equal(2, Records(import.FailFile).Count(t => t.Value("error").Contains("has already been processed")));
        }

        [Fact]
        public void ImportCustomersThenOrderPaymentsWithTheirDefaultFilesKeepsTheImportedCustomers()
        {
            var shop = Start();
            shop.AddOrder(Json(new { line_items = new[] { new { sku = "MUG", quantity = 1, price = "5.00" } } }));
            var customers = new UpsertCustomers();
            var payments = new CreateOrderPayment();
            Files(customers, "customers", "<customer><email>ann@shop.test</email></customer>");
            Files(payments, "transactions", "<transaction><order-name>#1001</order-name><kind>sale</kind><amount>5.00</amount></transaction>");
            customers.SuccessFile = new UpsertCustomers().SuccessFile;
            payments.SuccessFile = new CreateOrderPayment().SuccessFile;

            var run = WorkflowHost.SaveAndRun("shopify-import-default-files", null, customers, payments);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var imported = XElement.Load(Path.Combine(run.Workflow.WorkingDirectory, (string)customers.SuccessFile.Value));
            Assert.Equal("ann@shop.test", imported.Elements().Single().Value("email"));
        }

        [Fact]
        public void ImportInventorySetsStockAndCostsBySkuAndLocationNameAndRejectsALevelWithoutAQuantity()
        {
            var shop = Start();
            var warehouse = shop.Location("Warehouse");
            var mug = shop.AddProduct(Json(new { title = "Mug", variants = new[] { new { sku = "MUG" } } }));
            var tea = shop.AddProduct(Json(new { title = "Tea", variants = new[] { new { sku = "TEA" } } }));
            var import = new UploadInventory();
            Files(import, "inventory_collection",
                "<inventory><inventory_level><sku>MUG</sku><location>Warehouse</location><available>5</available></inventory_level></inventory>" +
                "<inventory><inventory_item><sku>TEA</sku><cost>3.5</cost></inventory_item><inventory_level><sku>TEA</sku><location>Warehouse</location><available>7</available></inventory_level></inventory>" +
                "<inventory><inventory_level><sku>TEA</sku><location>Warehouse</location></inventory_level></inventory>");

            var run = WorkflowHost.SaveAndRun("shopify-import-inventory", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 5, 7 }, new[] { mug, tea }.Select(p => (int)p["variants"][0]["inventory_quantity"]));
            Assert.Equal(new[] { (long)warehouse["id"] }, shop.Store["inventory_levels"].Select(l => (long)l["location_id"]).Distinct());
            Assert.Equal(3.5m, (decimal)shop.Store.Find("inventory_items", (long)tea["variants"][0]["inventory_item_id"])["cost"]);
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Equal("You must provide an available value for the inventory level", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportInventoryReportsAnItemSkuThatTheShopDoesNotHave()
        {
            Start().AddProduct(Json(new { title = "Mug", variants = new[] { new { sku = "MUG" } } }));
            var import = new UploadInventory();
            Files(import, "inventory_collection", "<inventory><inventory_item><sku>JAM</sku><cost>2</cost></inventory_item></inventory>");

            WorkflowHost.SaveAndRun("shopify-import-inventory-unknown", null, import);

            Assert.Equal("No variant with sku 'JAM' was found in Shopify", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportProductsCreatesNewOnesWithVariantMetaFieldsUpdatesThoseWithAnIdAndPassesOnTheShopsRefusal()
        {
            var shop = Start();
            var tea = shop.AddProduct(Json(new { title = "Tea" }));
            var import = new UpsertProducts();
            Files(import, "products",
                "<product><title>Mug</title><variants><variant><sku>MUG-R</sku><option1>Red</option1><price>5</price><metafields><metafield><namespace>erp</namespace><key>code</key><value>R1</value><type>single_line_text_field</type></metafield></metafields></variant>" +
                "<variant><sku>MUG-B</sku><option1>Blue</option1><price>6</price></variant></variants></product>" +
                $"<product><id>{tea["id"]}</id><title>Green Tea</title></product>" +
                "<product><body-html>No title</body-html></product>");

            var run = WorkflowHost.SaveAndRun("shopify-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Green Tea", "Mug" }, shop.Store["products"].Select(p => (string)p["title"]));
            var mug = shop.Store["products"][1];
            Assert.Equal(new[] { "MUG-R 5.00", "MUG-B 6.00" }, mug["variants"].Select(v => $"{v["sku"]} {v["price"]}"));
            Assert.Equal("R1", (string)shop.Store["metafields"].Single(m => (string)m["owner_resource"] == "variant" && (long)m["owner_id"] == (long)mug["variants"][0]["id"])["value"]);
            Assert.Equal(new[] { "Green Tea", "Mug" }, Records(import.SuccessFile).Select(p => p.Element("title").Value).OrderBy(t => t));
            Assert.Contains("title - can't be blank", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportPricesSetsEachVariantsPriceBySkuAndRejectsOneWithoutAPrice()
        {
            var shop = Start();
            var mug = shop.AddProduct(Json(new { title = "Mug", variants = new[] { new { sku = "MUG-R", option1 = "Red", price = "5.00" }, new { sku = "MUG-B", option1 = "Blue", price = "5.00" } } }));
            var import = new UploadPrices();
            Files(import, "products", "<product><sku>MUG-B</sku><price>6.5</price></product><product><sku>MUG-R</sku><price>4.25</price></product><product><sku>MUG-R</sku></product>");

            var run = WorkflowHost.SaveAndRun("shopify-import-prices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "4.25", "6.50" }, mug["variants"].Select(v => (string)v["price"]));
            Assert.Equal(new[] { mug["variants"][1]["id"].ToString(), mug["variants"][0]["id"].ToString() }, Records(import.SuccessFile).Select(p => p.Element("id").Value));
            Assert.Equal("A price must be provided when uploading product prices - MUG-R.", Records(import.FailFile).Single().Value("error"));
        }

        [Fact]
        public void ImportFilesUploadsLocalFilesToTheirStagedTargetAndRejectsOneWithoutASource()
        {
            var shop = Start();
            var care = Path.Combine(WorkflowHost.NewFolder("shopify-files"), "care.txt");
            File.WriteAllText(care, "Hand wash only");
            var import = new Tasks.UploadFiles();
            Files(import, "files",
                $"<file><file-path>{care}</file-path><alt-text>Care</alt-text></file>" +
                "<file><file-url>https://cdn.shop.test/mug.png</file-url><content-type>IMAGE</content-type><alt-text>Mug</alt-text></file>" +
                "<file><alt-text>Nothing</alt-text></file>");

            var run = WorkflowHost.SaveAndRun("shopify-import-files", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var upload = shop.Uploads.Single();
            Assert.Equal("Hand wash only", Encoding.UTF8.GetString(upload.Value));
            Assert.Equal(new[] { upload.Key, "https://cdn.shop.test/mug.png" }, shop.Store["files"].Select(f => (string)f["originalSource"]));
            Assert.Equal(shop.Store["files"].Select(f => (string)f["id"]), Records(import.SuccessFile).Select(f => f.Value("gid")));
            Assert.Equal("You must provide either a file-url or a file-path", Records(import.FailFile).Single().Value("error"));
        }
    }
}
