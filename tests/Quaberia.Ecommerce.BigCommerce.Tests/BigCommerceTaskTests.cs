using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.BigCommerce.Tests.BigCommerceStore;

namespace Quaberia.Ecommerce.BigCommerce.Tests
{
    public class BigCommerceTaskTests
    {
        [Fact]
        public void ExportOrdersTakesThoseOfTheStageWithTheirProductsAndAddressesAndAWrongTokenIsRefused()
        {
            var store = Start();
            var first = store.Add("orders", new { status_id = 11, customer_id = 5, total_inc_tax = "12.50", billing_address = new { first_name = "Ann", city = "Leeds" } }, LongAgo);
            var second = store.Add("orders", new { status_id = 11, customer_id = 6, total_inc_tax = "8.00", billing_address = new { first_name = "Bob", city = "York" } }, LongAgo);
            store.Add("orders", new { status_id = 10, customer_id = 5, total_inc_tax = "3.00" }, LongAgo);
            store.Add("order_products", new { order_id = first["id"], sku = "MUG", quantity = 2 });
            store.Add("order_products", new { order_id = first["id"], sku = "TEA", quantity = 1 });
            store.Add("order_products", new { order_id = second["id"], sku = "MUG", quantity = 1 });
            store.Add("order_shipping_addresses", new { order_id = second["id"], first_name = "Bob", city = "Hull" });
            var export = new DownloadOrders { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportOrders", "orders.xml") };

            var run = WorkflowHost.SaveAndRun("bigcommerce-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { (string)first["id"], (string)second["id"] }, orders.Select(o => o.Value("id")));
            Assert.Equal(new[] { "MUG", "TEA" }, orders[0].Element("products").Elements("product").Select(p => p.Value("sku")));
            Assert.Equal("York", orders[1].Value("billing_address/city"));
            Assert.Equal("Hull", orders[1].Value("shipping_addresses/shipping_address/city"));
            Assert.Empty(orders[0].Descendants("link"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Contains(store.Requests, r => r.Path == "/api/v2/orders.xml" && r.Query["status_id"] == "11" && r.Query["limit"] == "250" && r.Query["page"] == "1");

            export.DownloadStatus = OrderStatus.Disputed;
            run = WorkflowHost.SaveAndRun("bigcommerce-export-orders-none", null, export);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Empty(Records(export.OutputFile));

            export.DownloadStatus = OrderStatus.AwaitingFulfillment;
            export.ConnectionPointer = Pointer(WrongToken);
            run = WorkflowHost.SaveAndRun("bigcommerce-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Failed to log in to BigCommerce."));
        }

        [Fact]
        public void ExportCustomersTakesEveryPageThenOnlyThoseChangedSinceTheLastRunAndNoneChangedIsReported()
        {
            var store = Start();
            for (int i = 1; i <= 251; i++)
            {
                store.Add("customers", new { first_name = "Customer", last_name = "No " + i, email = $"c{i}@example.com" }, LongAgo);
            }
            var customers = store.Store["customers"];
            store.Add("customer_addresses", new { customer_id = customers[0]["id"], city = "Leeds" });
            store.Add("customer_addresses", new { customer_id = customers[250]["id"], city = "York" });
            var export = new DownloadCustomers { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportCustomers", "customers.xml") };
            var path = WorkflowHost.Save("bigcommerce-export-customers", export);

            var run = WorkflowHost.Run(path);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Records(export.OutputFile);
            Assert.Equal(251, exported.Length);
            Assert.Equal("c251@example.com", exported[250].Value("email"));
            Assert.Equal("Leeds", exported[0].Value("addresses/address/city"));
            Assert.Equal("York", exported[250].Value("addresses/address/city"));
            Assert.Contains(store.Requests, r => r.Path == "/api/v2/customers.xml" && r.Query["page"] == "2");

            // A customer changed in the store after that run is all the next one takes.
            customers[7]["email"] = "new8@example.com";
            customers[7]["date_modified"] = BigCommerceV2Api.BigCommerceV2StandIn.Date(DateTime.UtcNow.AddMinutes(1));
            run = WorkflowHost.Run(path);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "new8@example.com" }, Records(export.OutputFile).Select(c => c.Value("email")));

            customers[7]["date_modified"] = BigCommerceV2Api.BigCommerceV2StandIn.Date(LongAgo);
            run = WorkflowHost.Run(path);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("No records have been modified since the date specified", run.Log.Errors);
        }

        [Fact]
        public void ExportProductsTakesThemWithTheirOptionSkusAndAWrongTokenIsRefused()
        {
            var store = Start();
            var mug = store.Add("products", new { name = "Mug", sku = "MUG", price = "6.00", inventory_level = 10 }, LongAgo);
            store.Add("products", new { name = "Tea", sku = "TEA", price = "3.50", inventory_level = 40 }, LongAgo);
            store.Add("skus", new { product_id = mug["id"], sku = "MUG-RED", inventory_level = 4 });
            store.Add("skus", new { product_id = mug["id"], sku = "MUG-BLUE", inventory_level = 6 });
            var export = new DownloadProducts { ConnectionPointer = Pointer(Connected), OutputFile = NewFile("ExportProducts", "products.xml"), DownloadAll = true };

            var run = WorkflowHost.SaveAndRun("bigcommerce-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG", "TEA" }, products.Select(p => p.Value("sku")));
            Assert.Equal(new[] { "MUG-RED", "MUG-BLUE" }, products[0].Element("skus").Elements("sku").Select(s => s.Value("sku")));
            Assert.Equal("40", products[1].Value("inventory_level"));

            export.ConnectionPointer = Pointer(WrongToken);
            run = WorkflowHost.SaveAndRun("bigcommerce-export-products-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Failed to log in to BigCommerce. You will be prompted to login again the next time you run the workflow.", run.Log.Errors);
        }

        [Fact]
        public void ImportOrderStatusUpdatesMovesEachOrderToTheStageAndFailsUnknownOrdersAndThoseWithoutId()
        {
            var store = Start();
            var first = store.Add("orders", new { status_id = 11 }, LongAgo);
            var second = store.Add("orders", new { status_id = 9 }, LongAgo);
            var untouched = store.Add("orders", new { status_id = 11 }, LongAgo);
            var import = new UpdateOrderStatus
            {
                ConnectionPointer = Pointer(Connected), NotifyStage = NotifyStatus.Shipped,
                InputFile = NewFile("UpdateOrderStatus", "orders.xml", $"<orders><order><id>{first["id"]}</id><ref>A-1</ref></order><order><id>{second["id"]}</id><ref>A-2</ref></order>" +
                    "<order><id>999</id><ref>A-9</ref></order><order><ref>A-0</ref></order></orders>"),
                SuccessFile = NewFile("UpdateOrderStatus", "success.xml"),
                FailFile = NewFile("UpdateOrderStatus", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bigcommerce-order-status", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Shipped", "Shipped", "Awaiting Fulfillment" }, new[] { first, second, untouched }.Select(o => (string)o["status"]));
            Assert.Equal(new[] { "A-1", "A-2" }, Records(import.SuccessFile).Select(o => o.Value("ref")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "A-9", "A-0" }, failed.Select(o => o.Value("ref")));
            Assert.Contains("(404) Not Found", failed[0].Value("error"));
            Assert.Equal("There is no id on order 4", failed[1].Value("error"));
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);

            import.ConnectionPointer = Pointer(WrongToken);
            import.NotifyStage = NotifyStatus.Completed;
            run = WorkflowHost.SaveAndRun("bigcommerce-order-status-refused", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Failed to log in to BigCommerce. Please check your login details.", run.Log.Errors);
            Assert.Equal("Shipped", (string)first["status"]);
        }

        [Fact]
        public void ImportInventoryUpdatesSetsLevelsOfProductsAndOptionSkusFoundByIdOrSkuAndFailsTheRest()
        {
            var store = Start();
            var mug = store.Add("products", new { name = "Mug", sku = "MUG", inventory_level = 10, inventory_warning_level = 2 }, LongAgo);
            var tea = store.Add("products", new { name = "Tea", sku = "TEA", inventory_level = 40, inventory_warning_level = 5 }, LongAgo);
            var red = store.Add("skus", new { product_id = mug["id"], sku = "MUG-RED", inventory_level = 4 });
            var import = new UpdateInventory
            {
                ConnectionPointer = Pointer(Connected),
                InputFile = NewFile("UpdateInventory", "stock.xml", "<ArrayOfInventory>" +
                    "<Inventory><sku>MUG</sku><inventory_level>25</inventory_level></Inventory>" +
                    $"<Inventory><id>{tea["id"]}</id><inventory_level>12</inventory_level><inventory_warning_level>3</inventory_warning_level></Inventory>" +
                    "<Inventory><sku>MUG-RED</sku><inventory_level>7</inventory_level></Inventory>" +
                    "<Inventory><sku>NONE</sku><inventory_level>1</inventory_level></Inventory>" +
                    "<Inventory><sku>TEA</sku></Inventory>" +
                    "<Inventory><sku>TEA</sku><inventory_level>-3</inventory_level></Inventory>" +
                    "</ArrayOfInventory>"),
                SuccessFile = NewFile("UpdateInventory", "success.xml"),
                FailFile = NewFile("UpdateInventory", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("bigcommerce-inventory", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { 25, 2, 12, 3, 7 }, new[] { (int)mug["inventory_level"], (int)mug["inventory_warning_level"], (int)tea["inventory_level"], (int)tea["inventory_warning_level"], (int)red["inventory_level"] });
            var updated = Records(import.SuccessFile);
            Assert.Equal(new[] { "MUG", null, "MUG-RED" }, updated.Select(i => i.Value("sku")));
            Assert.Equal((string)mug["id"], updated[2].Value("parent_id"));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "NONE", "TEA", "TEA" }, failed.Select(i => i.Value("sku")));
            Assert.Equal("Could not find a product or option with this sku", failed[0].Value("errors/error"));
            Assert.Equal("An inventory_level or inventory_warning_level must be provided", failed[1].Value("errors/error"));
            Assert.Equal("The field 'inventory_level' is invalid: '-3' is not a whole number of 0 or more.", failed[2].Value("errors/error"));
            Assert.Equal(3, run.Workflow.Tasks[0].ErrorCount);
        }
    }
}
