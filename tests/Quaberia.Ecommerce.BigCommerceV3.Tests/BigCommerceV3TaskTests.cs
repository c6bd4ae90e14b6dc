using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.BigCommerceV3.Tests.BigCommerceV3Store;

namespace Quaberia.Ecommerce.BigCommerceV3.Tests
{
    public class BigCommerceV3TaskTests
    {
        [Fact]
        public void ExportCategoriesPagesThroughTheChildrenOfAParentAndDropsAnIdThatIsNotANumber()
        {
            var store = Start();
            var kitchen = store.Store.Add("categories", Json(new { parent_id = 0, name = "Kitchen", is_visible = true }));
            var mugs = store.Store.Add("categories", Json(new { parent_id = kitchen["id"], name = "Mugs", is_visible = true }));
            store.Store.Add("categories", Json(new { parent_id = kitchen["id"], name = "Teapots", is_visible = true }));
            store.Store.Add("categories", Json(new { parent_id = 0, name = "Garden", is_visible = false }));
            var export = new ExportCategories { PageSize = 1, CategoryParentId = new QuaberiaObject(QuaberiaObjectType.StaticValue, kitchen["id"].ToString()) };
            Output(export);

            var run = WorkflowHost.SaveAndRun("bc3-export-categories", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Mugs", "Teapots" }, Records(export.OutputFile).Select(c => c.Value("name")));
            Assert.Equal(2, store.Requests.Count(r => r.Query["parent_id:in"] == kitchen["id"].ToString()));

            export.CategoryParentId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            export.CategoryId = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"{mugs["id"]},abc");
            run = WorkflowHost.SaveAndRun("bc3-export-categories-ids", null, export);
            Assert.Equal(new[] { "Mugs" }, Records(export.OutputFile).Select(c => c.Value("name")));
            Assert.Contains("The Category Id 'abc' could not be parsed. Please provide a valid integer and run the task again.", run.Log.Errors);
        }

        [Fact]
        public void ExportProductsTakesThoseModifiedSinceTheLastRunPageByPageAndAnotherStoreIsNotFound()
        {
            using var zone = LocalZone.NewYork();
            var store = Start();
            store.AddProduct(Json(new { name = "Old", type = "physical", weight = 1, price = 2, sku = "OLD", date_modified = "2024-01-01T09:00:00+00:00" }));
            store.AddProduct(Json(new { name = "Mug", type = "physical", weight = 1, price = 5, sku = "MUG", date_modified = "2024-02-01T02:00:00+00:00" }));
            store.AddProduct(Json(new { name = "Tea", type = "physical", weight = 1, price = 10, sku = "TEA", date_modified = "2024-02-01T03:30:00+00:00" }));
            var export = new ExportProducts { PageSize = 1 };
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Output(export);

            var run = WorkflowHost.SaveAndRun("bc3-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG", "TEA" }, products.Select(p => p.Value("sku")));
            Assert.Equal("MUG", products[0].Element("variants").Value("sku"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(new DateTime(2024, 2, 1, 3, 30, 0), ((ExportProducts)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            Output(export, OtherStore);
            run = WorkflowHost.SaveAndRun("bc3-export-products-other-store", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The BigCommerce API returned the status code 404: Not Found."));
        }

        [Fact]
        public void ExportCustomersTakesThoseChangedSinceADateWithTheirAddressesAndAWrongTokenIsRefused()
        {
            var store = Start();
            store.AddCustomer(Json(new { first_name = "Old", email = "old@shop.test", date_created = new DateTime(2024, 1, 1, 9, 0, 0, DateTimeKind.Utc), date_modified = new DateTime(2024, 1, 1, 9, 0, 0, DateTimeKind.Utc) }));
            store.AddCustomer(Json(new { first_name = "Ann", email = "ann@shop.test", date_created = new DateTime(2024, 1, 1, 9, 0, 0, DateTimeKind.Utc), date_modified = new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc) }),
                Json(new { first_name = "Ann", street_1 = "1 High St", city = "Leeds", zip = "LS1 1AA", country_iso2 = "GB" }));
            store.AddCustomer(Json(new { first_name = "Bob", email = "bob@shop.test", date_created = new DateTime(2024, 2, 1, 9, 0, 0, DateTimeKind.Utc), date_modified = new DateTime(2024, 3, 2, 11, 30, 0, DateTimeKind.Utc) }),
                Json(new { first_name = "Bob", street_1 = "2 Low Rd", city = "York", zip = "YO1 1AA", country_iso2 = "GB" }));
            var export = new ExportCustomers();
            export.ExportSettings.ExportType = NewModifiedAllEnum.Modified;
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Output(export);

            var run = WorkflowHost.SaveAndRun("bc3-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = Records(export.OutputFile);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, customers.Select(c => c.Value("email")));
            Assert.Equal(new[] { "Leeds", "York" }, customers.Select(c => c.Element("addresses").Value("city")));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportCustomers)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            Output(export, WrongToken);
            run = WorkflowHost.SaveAndRun("bc3-export-customers-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("You are not authorized to access this resource."));
        }

        [Fact]
        public void ExportOrdersTakesThoseOfAStatusWithTheirLinesAddressesAndCouponsAndRejectsAStatusThatIsNotANumber()
        {
            var store = Start();
            store.AddOrder(Json(new
            {
                customer_id = 7, billing_address = new { first_name = "Ann", city = "Leeds" },
                products = new[] { new { sku = "MUG", name = "Mug", quantity = 2, price_inc_tax = 6.0 }, new { sku = "TEA", name = "Tea", quantity = 1, price_inc_tax = 12.0 } },
                shipping_addresses = new[] { new { first_name = "Ann", street_1 = "1 High St", city = "Leeds", zip = "LS1 1AA" } },
                coupons = new[] { new { code = "SAVE10", amount = "1.20", type = "percentage_discount" } }
            }));
            store.AddOrder(Json(new { customer_id = 8, status_id = 10, products = new[] { new { sku = "MUG", name = "Mug", quantity = 1, price_inc_tax = 6.0 } } }));
            store.AddOrder(Json(new
            {
                customer_id = 9, products = new[] { new { sku = "TEA", name = "Tea", quantity = 3, price_inc_tax = 12.0 } },
                shipping_addresses = new[] { new { first_name = "Bob", street_1 = "2 Low Rd", city = "York", zip = "YO1 1AA" } }
            }));
            var export = new ExportOrders { ExportCoupons = true, OrderStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "11") };
            export.ExportSettings.ExportType = NewModifiedAllEnum.All;
            Output(export);

            var run = WorkflowHost.SaveAndRun("bc3-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "7", "9" }, orders.Select(o => o.Element("customer_id").Value));
            Assert.Equal(new[] { "MUG", "TEA" }, orders[0].Element("products").Descendants("sku").Select(s => s.Value));
            Assert.Equal(new[] { "Leeds", "York" }, orders.Select(o => o.Element("shipping_addresses").Value("city")));
            Assert.Equal("SAVE10", orders[0].Element("coupons").Value("code"));
            Assert.Equal("Awaiting Fulfillment", orders[1].Element("status").Value);

            export.OrderStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "shipped");
            run = WorkflowHost.SaveAndRun("bc3-export-orders-status", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The 'Order Status ID' task setting must contain an integer value."));
        }

        [Fact]
        public void ImportProductsUpdatesThoseFoundBySkuCreatesTheOthersAndKeepsTheErrorsOfOneTheStoreRefuses()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { name = "Mug", type = "physical", weight = 1, price = 5, sku = "MUG" }));
            var import = new ImportProducts();
            Files(import, "products",
                "<product><quaberia_external_id>P1</quaberia_external_id><sku>MUG</sku><price>6.50</price></product>" +
                "<product><quaberia_external_id>P2</quaberia_external_id><name>Tea</name><type>physical</type><sku>TEA</sku><weight>0.5</weight><price>10</price><categories><category>23</category></categories></product>" +
                "<product><quaberia_external_id>P3</quaberia_external_id><name>Cup</name><sku>CUP</sku><weight>1</weight></product>");

            var run = WorkflowHost.SaveAndRun("bc3-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "TEA" }, store.Store["products"].Select(p => (string)p["sku"]));
            Assert.Equal(new[] { "6.5", "Mug" }, new[] { (string)mug["price"], (string)mug["name"] });
            Assert.Equal(23, (int)store.Store["products"][1]["categories"][0]);
            Assert.Equal(store.Store["products"].Select(p => p["id"].ToString()), Records(import.SuccessFile).Select(p => p.Element("id").Value));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("JSON data is missing or invalid", failed.Element("error").Element("title").Value);
            Assert.Equal(new[] { "type", "price" }, failed.Element("error").Element("errors").Elements("error").Select(e => e.Value("key")));
        }

        [Fact]
        public void UpdateInventorySetsTheLevelsOfProductsAndOfVariantsFoundBySkuAndRejectsAnUnknownSku()
        {
            var store = Start();
            var mug = store.AddProduct(Json(new { name = "Mug", type = "physical", weight = 1, price = 5, sku = "MUG" }));
            var shirt = store.AddProduct(Json(new { name = "Shirt", type = "physical", weight = 1, price = 15, sku = "SHIRT", variants = new[] { new { sku = "SHIRT-S" }, new { sku = "SHIRT-M" } } }));
            var update = new UpdateInventory();
            Files(update, "inventories",
                "<inventory><sku>MUG</sku><inventory_level>7</inventory_level><inventory_warning_level>2</inventory_warning_level><inventory_tracking>product</inventory_tracking></inventory>" +
                "<inventory><parent_sku>SHIRT</parent_sku><sku>SHIRT-M</sku><inventory_level>4</inventory_level><inventory_tracking>variant</inventory_tracking></inventory>" +
                "<inventory><sku>HAT</sku><inventory_level>1</inventory_level></inventory>");

            var run = WorkflowHost.SaveAndRun("bc3-update-inventory", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "7", "2", "product" }, new[] { (string)mug["inventory_level"], (string)mug["inventory_warning_level"], (string)mug["inventory_tracking"] });
            Assert.Equal("variant", (string)shirt["inventory_tracking"]);
            Assert.Equal(new[] { 0, 4 }, store.Store["variants"].Where(v => (long)v["product_id"] == (long)shirt["id"]).Select(v => (int)v["inventory_level"]));
            Assert.Equal(new[] { "MUG", "SHIRT-M" }, Records(update.SuccessFile).Select(r => r.Value("sku")));
            Assert.Equal("No product was found with the SKU 'HAT'", Records(update.FailFile).Single().Element("error").Value("title"));
        }

        [Fact]
        public void UpdateOrderStatusSetsTheStatusByIdNameOrTheTaskSettingAndRejectsAnUnknownName()
        {
            var store = Start();
            var orders = Enumerable.Range(0, 4).Select(i => store.AddOrder(Json(new { customer_id = i, products = new[] { new { sku = "MUG", quantity = 1 } } }))).ToArray();
            var update = new UpdateOrderStatus { NotifyStage = new QuaberiaObject(QuaberiaObjectType.StaticValue, "5") };
            Files(update, "orders",
                $"<order><id>{orders[0]["id"]}</id><status_id>2</status_id></order>" +
                $"<order><id>{orders[1]["id"]}</id><status>Completed</status></order>" +
                $"<order><id>{orders[2]["id"]}</id></order>" +
                $"<order><id>{orders[3]["id"]}</id><status>Lost</status></order>");

            var run = WorkflowHost.SaveAndRun("bc3-update-order-status", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Shipped", "Completed", "Cancelled", "Awaiting Fulfillment" }, orders.Select(o => (string)o["status"]));
            Assert.Equal(new[] { "2", "10", "5" }, Records(update.SuccessFile).Select(o => o.Element("status_id").Value));
            Assert.Equal("No order status found in BigCommerce with name 'Lost'", Records(update.FailFile).Single().Element("error").Value("title"));
        }

        [Fact]
        public void ImportShipmentsShipTheLinesFoundBySkuOrIdAndKeepTheErrorOfMoreThanIsLeftToShip()
        {
            var store = Start();
            var first = store.AddOrder(Json(new
            {
                customer_id = 7, products = new[] { new { sku = "MUG", quantity = 2 }, new { sku = "TEA", quantity = 1 } },
                shipping_addresses = new[] { new { first_name = "Ann", city = "Leeds" } }
            }));
            var second = store.AddOrder(Json(new { customer_id = 8, products = new[] { new { sku = "CUP", quantity = 1 } }, shipping_addresses = new[] { new { first_name = "Bob", city = "York" } } }));
            var cup = store.Store["order_products"].Single(p => (string)p["sku"] == "CUP");
            var york = store.Store["order_shipping_addresses"].Single(a => (string)a["city"] == "York");
            var import = new ImportShipments();
            Files(import, "shipments",
                $"<shipment><order_id>{first["id"]}</order_id><tracking_number>RM1</tracking_number><shipping_provider>royalmail</shipping_provider><items><item><sku>MUG</sku><quantity>2</quantity></item><item><sku>TEA</sku><quantity>1</quantity></item></items></shipment>" +
                $"<shipment><order_id>{second["id"]}</order_id><order_address_id>{york["id"]}</order_address_id><tracking_number>RM2</tracking_number><items><item><order_product_id>{cup["id"]}</order_product_id><quantity>1</quantity></item></items></shipment>" +
                $"<shipment><order_id>{second["id"]}</order_id><tracking_number>RM3</tracking_number><items><item><sku>CUP</sku><quantity>1</quantity></item></items></shipment>" +
                "<shipment><order_id>777777</order_id><tracking_number>RM4</tracking_number><items><item><sku>CUP</sku><quantity>1</quantity></item></items></shipment>");

            var run = WorkflowHost.SaveAndRun("bc3-import-shipments", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "RM1", "RM2" }, store.Store["shipments"].Select(s => (string)s["tracking_number"]));
            Assert.Equal(new[] { "Leeds", "York" }, store.Store["shipments"].Select(s => (string)s["shipping_address"]["city"]));
            Assert.Equal(new[] { 2, 1, 1 }, store.Store["order_products"].Select(p => (int)p["quantity_shipped"]));
            Assert.Equal(new[] { "Shipped", "Shipped" }, new[] { (string)first["status"], (string)second["status"] });
            Assert.Equal(new[] { "RM1", "RM2" }, Records(import.SuccessFile).Select(s => s.Value("tracking_number")));
            var failed = Records(import.FailFile);
            Assert.Equal($"The quantity 1 of order product {cup["id"]} is more than is left to ship.", failed[0].Element("error").Value("title"));
            // The order goes in the URL only, and stays on a failed shipment so that it can be sent again.
            Assert.Equal(new[] { second["id"].ToString(), "777777" }, failed.Select(s => s.Value("order_id")));
            Assert.DoesNotContain(store.Requests, r => r.Path.EndsWith("/shipments") && r.Text.Contains("order_id"));
        }
    }
}
