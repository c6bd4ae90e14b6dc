using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Api;
using Quaberia.Ecommerce.Ekm.Objects;
using Quaberia.Ecommerce.Ekm.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Ekm.Tests.EkmShop;

namespace Quaberia.Ecommerce.Ekm.Tests
{
    public class EkmTaskTests
    {
        static JObject Order(string number, string updated, string email) => new JObject
        {
            ["order_number"] = number, ["last_updated"] = updated, ["total_cost"] = 12.5,
            ["customer_details"] = new JObject { ["email_address"] = email, ["first_name"] = "Ann" },
            ["items"] = new JArray(new JObject { ["item_name"] = "Mug", ["quantity"] = 2, ["item_price"] = 6.25 })
        };

        [Fact]
        public void ExportOrdersTakesThoseUpdatedSinceTheLastRunRenewingAnExpiredTokenAndUpdateOrderStatusesSetsThemByOrderNumber()
        {
            var shop = Start();
            shop.AddOrder(Order("1001", "2024-01-01T09:00:00Z", "old@shop.test"));
            var second = shop.AddOrder(Order("1002", "2024-03-01T10:00:00Z", "ann@shop.test"));
            var third = shop.AddOrder(Order("1003", "2024-03-02T11:30:00Z", "bob@shop.test"));
            var export = new ExportOrders { ConnectionPointer = Pointer(Expired), OutputFile = NewFile("ExportOrders", "orders.xml"), PageSize = 1 };
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            var run = WorkflowHost.SaveAndRun("ekm-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "1002", "1003" }, orders.Select(o => o.Value("OrderNumber")));
            Assert.Equal("ann@shop.test", orders[0].Value("CustomerDetails/EmailAddress"));
            Assert.Equal("Mug", orders[0].Value("Items/OrderItem/ItemName"));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportOrders)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());
            // The expired token was renewed once and the new tokens were saved with the connection.
            Assert.Single(shop.Requests, r => r.Path == "/connect/token");
            using (var service = new ConnectionService())
            {
                Assert.NotEqual(Expired.RefreshToken, ((EkmConnection)service.GetConnection(Expired.Id)).RefreshToken);
            }

            var update = new UpdateOrderStatuses
            {
                ConnectionPointer = Pointer(SignedIn), EmailCustomers = true,
                InputFile = NewFile("UpdateOrderStatuses", "statuses.xml", "<Orders>" +
                    "<Order><OrderNumber>1002</OrderNumber><Status>DISPATCHED</Status></Order>" +
                    "<Order><OrderNumber>1003</OrderNumber><Status>COMPLETE</Status></Order>" +
                    "<Order><OrderNumber>1009</OrderNumber><Status>DISPATCHED</Status></Order>" +
                    "<Order><OrderNumber>1001</OrderNumber><Status>LOST</Status></Order>" +
                    "<Order><OrderNumber>1001</OrderNumber></Order></Orders>"),
                SuccessFile = NewFile("UpdateOrderStatuses", "success.xml"),
                FailFile = NewFile("UpdateOrderStatuses", "fail.xml")
            };

            run = WorkflowHost.SaveAndRun("ekm-update-order-statuses", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PENDING", "DISPATCHED", "COMPLETE" }, shop.Store["orders"].Select(o => (string)o["status"]));
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, shop.Store["emails"].Select(e => (string)e["to"]));
            var done = Records(update.SuccessFile);
            Assert.Equal(new[] { (string)second["id"], (string)third["id"] }, done.Select(o => o.Value("Id")));
            Assert.Equal("DISPATCHED", done[0].Value("Status"));
            var failed = Records(update.FailFile);
            Assert.Equal(3, failed.Length);
            Assert.Equal("No matching order was found where order_number eq '1009'", failed[0].Errors().Single());
            Assert.Contains("'LOST' is not a valid order status", failed[1].Errors().Single());
            Assert.Equal("Status is a required field", failed[2].Errors().Single());

            // A refresh token the shop no longer knows stops the run at the connection.
            export.ConnectionPointer = Pointer(Revoked);
            run = WorkflowHost.SaveAndRun("ekm-export-orders-revoked", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The refresh token is not valid"));
        }

        [Fact]
        public void ImportCustomersCreatesOrMatchesByEmailWithTheirAddressesRejectsThoseWithoutANameAndExportCustomersGivesThemBack()
        {
            var shop = Start();
            QuaberiaObject Customers(string name, string content) => NewFile("ImportCustomers", name, "<Customers>" + content + "</Customers>");
            var import = new ImportCustomers
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = Customers("first.xml",
                    "<Customer><ExternalId>C-1</ExternalId><FirstName>Ann</FirstName><LastName>Lee</LastName><EmailAddress>ann@shop.test</EmailAddress>" +
                    "<Addresses><Address><ExternalId>A-1</ExternalId><Address>1 High St</Address><Town>Leeds</Town><PostCode>LS1 1AA</PostCode></Address>" +
                    "<Address><Address>2 Low Rd</Address><Town>York</Town><PostCode>YO1 2BB</PostCode></Address></Addresses></Customer>" +
                    "<Customer><ExternalId>C-2</ExternalId><FirstName>Bob</FirstName><LastName>Ray</LastName><EmailAddress>bob@shop.test</EmailAddress></Customer>" +
                    "<Customer><FirstName>Cat</FirstName><EmailAddress>cat@shop.test</EmailAddress></Customer>"),
                SuccessFile = NewFile("ImportCustomers", "success.xml"),
                FailFile = NewFile("ImportCustomers", "fail.xml")
            };

            var export = new ExportCustomers { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("ExportCustomers", "customers.xml"), PageSize = 1 };
            export.ExportSettings.ExportType = NewModifiedAllExportSettings.NewModifiedAllEnum.All;

            // The truth store keeps external ids per workflow, so the export runs in the same one.
            var run = WorkflowHost.SaveAndRun("ekm-import-export-customers", null, import, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, shop.Store["customers"].Select(c => (string)c["email_address"]));
            var ann = shop.Store["customers"][0];
            Assert.Equal(new[] { "LS1 1AA", "YO1 2BB" }, shop.Store["addresses"].Select(a => (string)a["post_code"]));
            Assert.All(shop.Store["addresses"], a => Assert.Equal((long)ann["id"], (long)a["customer_id"]));
            var imported = Records(import.SuccessFile);
            Assert.Equal(shop.Store["customers"].Select(c => (string)c["id"]), imported.Select(c => c.Value("Id")));
            Assert.Equal(2, imported[0].Element("Addresses").Elements("Address").Count());
            var failed = Records(import.FailFile).Single();
            Assert.Equal("LastName must be provided when creating or updating a customer.", failed.Errors().Single());
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var customers = Records(export.OutputFile);
            Assert.Equal(new[] { "Ann", "Bob" }, customers.Select(c => c.Value("FirstName")));
            Assert.Equal(new[] { "C-1", "C-2" }, customers.Select(c => c.Value("ExternalId")));
            Assert.Equal(new[] { "A-1", "" }, customers[0].Element("Addresses").Elements("Address").Select(a => a.Value("ExternalId")));

            // The same e-mail address updates the customer, and the same postcode its address.
            import.InputFile = Customers("second.xml", "<Customer><FirstName>Annie</FirstName><LastName>Lee</LastName><EmailAddress>ann@shop.test</EmailAddress>" +
                "<Addresses><Address><Address>1 High Street</Address><Town>Leeds</Town><PostCode>LS1 1AA</PostCode></Address></Addresses></Customer>");
            run = WorkflowHost.SaveAndRun("ekm-import-customers-again", null, import);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Annie", "Bob" }, shop.Store["customers"].Select(c => (string)c["first_name"]));
            Assert.Equal(new[] { "1 High Street", "2 Low Rd" }, shop.Store["addresses"].Select(a => (string)a["address"]));
        }

        static string Variant(string code, string size) => $"<Variant><ProductCode>{code}</ProductCode>{(size == "M" ? "<Price>11</Price>" : "")}" +
            $"<VariantCombinations><VariantCombination><VariantName>Size</VariantName><VariantChoice>{size}</VariantChoice></VariantCombination></VariantCombinations></Variant>";

        [Fact]
        public void ImportProductsUpdatesByCodeAndCreatesTheRestExportProductsGivesThemBackAndImportStockLevelsSetsTheirStock()
        {
            var shop = Start();
            shop.AddProduct(new JObject { ["name"] = "Mug", ["product_code"] = "MUG-1", ["price"] = 5.0, ["number_in_stock"] = 3 });
            var import = new ImportProducts
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ImportProducts", "products.xml", "<Products>" +
                    "<Product><ProductCode>MUG-1</ProductCode><Price>6</Price></Product>" +
                    "<Product><ExternalId>P-2</ExternalId><Name>Tea</Name><ProductCode>TEA-1</ProductCode><Price>3.5</Price><Brand>Leaf</Brand></Product>" +
                    "<Product><Name>Pot</Name><ProductCode>POT-1</ProductCode></Product>" +
                    "<Product><ProductCode>CUP-1</ProductCode><Price>2</Price><RecordOperationType>Update</RecordOperationType></Product>" +
                    "<Product><Name>Shirt</Name><ProductCode>SHIRT</ProductCode><Price>10</Price><Variants>" + Variant("SHIRT-S", "S") + Variant("SHIRT-M", "M") + "</Variants></Product></Products>"),
                SuccessFile = NewFile("ImportProducts", "success.xml"),
                FailFile = NewFile("ImportProducts", "fail.xml")
            };

            var export = new ExportProducts { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("ExportProducts", "products.xml") };
            export.ExportSettings.ExportType = ModifiedAllExportSettings.ModifiedAllEnum.All;

            var run = WorkflowHost.SaveAndRun("ekm-import-export-products", null, import, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG-1", "TEA-1", "SHIRT", "SHIRT-S", "SHIRT-M" }, shop.Store["products"].Select(p => (string)p["product_code"]));
            Assert.Equal(new[] { 6.0, 3.5, 10, 10, 11 }, shop.Store["products"].Select(p => (double)p["price"]));
            Assert.Equal("Mug", (string)shop.Product("MUG-1")["name"]);
            Assert.Equal("Leaf", (string)shop.Product("TEA-1")["brand"]);
            // The variants are kept under the shirt, each with its size.
            Assert.All(new[] { "SHIRT-S", "SHIRT-M" }, code => Assert.Equal((long)shop.Product("SHIRT")["id"], (long)shop.Product(code)["parent_product_id"]));
            Assert.Equal("M", (string)shop.Product("SHIRT-M")["variant_combinations"][0]["variant_choice"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(new[] { "MUG-1", "TEA-1", "SHIRT" }, imported.Select(p => p.Value("ProductCode")));
            Assert.Equal(new[] { "SHIRT-S", "SHIRT-M" }, imported[2].Element("Variants").Elements("Variant").Select(v => v.Value("ProductCode")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "POT-1", "CUP-1" }, failed.Select(p => p.Value("ProductCode")));
            Assert.Contains("price is required", failed[0].Errors().Single());
            Assert.StartsWith("No existing product was found but the RecordOperationType is set to only update records.", failed[1].Errors().Single());

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG-1", "TEA-1", "SHIRT", "SHIRT-S", "SHIRT-M" }, products.Select(p => p.Value("ProductCode")));
            Assert.Equal(new[] { "Mug", "Tea", "Shirt" }, products.Take(3).Select(p => p.Value("Name")));
            Assert.Equal(new[] { "", "P-2", "" }, products.Take(3).Select(p => p.Value("ExternalId")));
            Assert.Equal(2, products[2].Element("Variants").Elements("Variant").Count());
            Assert.Equal("3", products[0].Value("TotalProductStock"));

            var stock = new ImportStockLevels
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ImportStockLevels", "stock.xml", "<ProductStocks>" +
                    "<ProductStock><Product><ProductCode>MUG-1</ProductCode></Product><Stock>10</Stock></ProductStock>" +
                    $"<ProductStock><Product><Id>{shop.Product("TEA-1")["id"]}</Id></Product><TotalProductStock>7</TotalProductStock></ProductStock>" +
                    "<ProductStock><Product><ProductCode>CUP-1</ProductCode></Product><Stock>4</Stock></ProductStock>" +
                    "<ProductStock><Product><ProductCode>MUG-1</ProductCode></Product></ProductStock></ProductStocks>"),
                SuccessFile = NewFile("ImportStockLevels", "success.xml"),
                FailFile = NewFile("ImportStockLevels", "fail.xml")
            };
            run = WorkflowHost.SaveAndRun("ekm-import-stock-levels", null, stock);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new long[] { 10, 7 }, shop.Store["products"].Take(2).Select(p => (long)p["number_in_stock"]));
            Assert.Equal(new[] { "MUG-1", null }, Records(stock.SuccessFile).Select(s => s.Value("Product/ProductCode")));
            failed = Records(stock.FailFile);
            Assert.Equal("No matching product was found where product_code eq 'CUP-1'", failed[0].Errors().Single());
            Assert.Equal("The Stock or TotalProductStock value must be provided.", failed[1].Errors().Single());
        }

        [Fact]
        public void ExportOrdersByRecordIdsTakesEveryListedOrderOverSeveralPages()
        {
            var shop = Start();
            var first = shop.AddOrder(Order("1001", "2024-03-01T10:00:00Z", "ann@shop.test"));
            shop.AddOrder(Order("1002", "2024-03-01T10:00:00Z", "bob@shop.test"));
            var third = shop.AddOrder(Order("1003", "2024-03-01T10:00:00Z", "cat@shop.test"));
            var export = new ExportOrders { ConnectionPointer = Pointer(SignedIn), OutputFile = NewFile("ExportOrders", "orders.xml"), PageSize = 1 };
            export.RecordIds = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"{first["id"]},{third["id"]}");

            var run = WorkflowHost.SaveAndRun("ekm-export-orders-by-id", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "1001", "1003" }, Records(export.OutputFile).Select(o => o.Value("OrderNumber")));
        }

        [Fact]
        public void ImportCustomersSendsTheNewsletterSubscriptionAndImportProductsUpdatesAProductWithoutAnRrp()
        {
            var shop = Start();
            shop.AddProduct(new JObject { ["name"] = "Mug", ["product_code"] = "MUG-1", ["price"] = 5.0, ["rrp"] = null });
            var customers = new ImportCustomers
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ImportCustomers", "customers.xml", "<Customers><Customer><FirstName>Ann</FirstName><LastName>Lee</LastName>" +
                    "<EmailAddress>ann@shop.test</EmailAddress><IsSubscribedToNewsletter>true</IsSubscribedToNewsletter></Customer></Customers>"),
                SuccessFile = NewFile("ImportCustomers", "success.xml"),
                FailFile = NewFile("ImportCustomers", "fail.xml")
            };
            var products = new ImportProducts
            {
                ConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ImportProducts", "products.xml", "<Products><Product><ProductCode>MUG-1</ProductCode><Price>6</Price></Product></Products>"),
                SuccessFile = NewFile("ImportProducts", "success.xml"),
                FailFile = NewFile("ImportProducts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ekm-import-newsletter-and-rrp", null, customers, products);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.True((bool?)shop.Store["customers"].Single()["is_subscribed_to_newsletter"]);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            Assert.Equal(6.0, (double)shop.Product("MUG-1")["price"]);
            Assert.Equal(new[] { "MUG-1" }, Records(products.SuccessFile).Select(p => p.Value("ProductCode")));
        }
    }
}
