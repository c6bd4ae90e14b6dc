using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Prestashop.Tasks;
using Quaberia.Ecommerce.Prestashop;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Ecommerce.Prestashop.Tests.PrestashopAccount;

namespace Quaberia.Ecommerce.Prestashop.Tests
{
    public class PrestashopTaskTests
    {
        [Fact]
        public void ImportCustomersAddsAndUpdatesThemExportCustomersReadsThemBackAndARefusedRecordOrAWrongKeyFail()
        {
            using (var api = Start())
            {
                var bob = api.Seed("customers", new XElement("customer", new XElement("email", "bob@example.com"), new XElement("firstname", "Bob"), new XElement("lastname", "Old"), new XElement("active", 1)));
                var folder = WorkflowHost.NewFolder("prestashop-customers");
                System.IO.File.WriteAllText(Path.Combine(folder, "customers.xml"), "<ArrayOfCustomer>" +
                    "<Customer><email>ann@example.com</email><firstname>Ann</firstname><lastname>Lee</lastname><active>1</active></Customer>" +
                    "<Customer><firstname>No</firstname><lastname>Email</lastname><active>1</active></Customer>" +
                    "<Customer><email>bob@example.com</email><firstname>Bob</firstname><lastname>New</lastname><active>1</active>" +
                    "<associations><addresses><address><alias>Home</alias><firstname>Bob</firstname><lastname>New</lastname><address1>1 High St</address1><city>Leeds</city><postcode>LS1 1AA</postcode></address></addresses></associations></Customer>" +
                    "</ArrayOfCustomer>");
                var import = new UploadCustomers
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = File(folder, "customers.xml"),
                    SuccessFile = File(folder, "customers-success.xml"),
                    FailFile = File(folder, "customers-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("prestashop-import-customers", null, import);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var customers = api.Of("customers");
                Assert.Equal(new[] { "bob@example.com:New", "ann@example.com:Lee" }, customers.Select(c => (string)c.Element("email") + ":" + (string)c.Element("lastname")));
                Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, Records(import.SuccessFile).Select(r => r.Value("email")));
                Assert.Contains("parameter \"email\" required", Records(import.FailFile).Single().Value("message"));
                Assert.Equal(bob.ToString(), (string)api.Of("addresses").Single().Element("id_customer"));

                var export = new DownloadCustomers { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "export.xml") };
                export.FilterSettings.DownloadAll = true;
                run = WorkflowHost.SaveAndRun("prestashop-export-customers", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "bob@example.com", "ann@example.com" }, Records(export.OutputFile).Select(r => r.Value("email")));
                Assert.Equal(2, run.Workflow.Tasks[0].OutCount);

                export = new DownloadCustomers { ConnectionPointer = Pointer(WrongKey), OutputFile = File(folder, "export-wrong.xml") };
                run = WorkflowHost.SaveAndRun("prestashop-export-customers-wrong", null, export);

                Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
                Assert.Contains("Authentication key is empty or not valid", run.Log.All);
            }
        }

        [Fact]
        public void UpdateOrdersMovesOrdersToTheGivenOrNotifyStateExportOrdersReadsThemWithAddressesAndAnUnknownStateOrOrderFails()
        {
            using (var api = Start())
            {
                api.Seed("order_states", new XElement("order_state", new XElement("name", new XElement("language", new XAttribute("id", 1), "Shipped"))));
                var currency = api.Seed("currencies", new XElement("currency", new XElement("iso_code", "GBP")));
                var address = api.Seed("addresses", new XElement("address", new XElement("postcode", "AB1 2CD"), new XElement("city", "Leeds")));
                foreach (var reference in new[] { "ORD-A", "ORD-B" })
                    api.Seed("orders", new XElement("order", new XElement("reference", reference), new XElement("current_state", 2), new XElement("id_currency", currency), new XElement("id_address_delivery", address), new XElement("id_address_invoice", address), new XElement("date_upd", "2026-01-01 10:00:00")));
                var folder = WorkflowHost.NewFolder("prestashop-orders");
                System.IO.File.WriteAllText(Path.Combine(folder, "orders.xml"), "<ArrayOfOrder>" +
                    "<order><reference>ORD-A</reference><current_state>1</current_state></order>" +
                    "<order><reference>ORD-B</reference><current_state_name>Lost</current_state_name></order>" +
                    "<order><reference>ORD-B</reference></order>" +
                    "<order><reference>ORD-Z</reference></order>" +
                    "</ArrayOfOrder>");
                var update = new UpdateOrders
                {
                    ConnectionPointer = Pointer(Valid),
                    NotifyStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "1"),
                    InputFile = File(folder, "orders.xml"),
                    SuccessFile = File(folder, "orders-success.xml"),
                    FailFile = File(folder, "orders-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("prestashop-update-orders", null, update);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "1", "1" }, api.Of("orders").Select(o => (string)o.Element("current_state")));
                Assert.Equal(new[] { "ORD-A", "ORD-B" }, Records(update.SuccessFile).Select(r => r.Value("reference")));
                Assert.Equal(new[] { "Could not find state 'Lost' for order 'reference'. Please provide a valid id or name in your data.", "Could not find matching order with the id, quaberia_id or reference provided. Please check your data and retry." },
                    Records(update.FailFile).Select(r => r.Value("message")));

                var export = new DownloadOrders { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "export.xml") };
                export.FilterSettings.DownloadFrom = new System.DateTime(2025, 1, 1);
                run = WorkflowHost.SaveAndRun("prestashop-export-orders", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var orders = Records(export.OutputFile);
                Assert.Equal(new[] { "ORD-A", "ORD-B" }, orders.Select(r => r.Value("reference")));
                Assert.Equal("Leeds", orders[0].Element("delivery_address").Value("city"));
                Assert.Contains(api.Requests, r => r.Query["filter[date_upd]"]?.StartsWith("[2025-01-01 00:00:00,") == true);
            }
        }

        [Fact]
        public void ImportProductsAddsAndUpdatesThemWithStockExportProductsReadsThemBackAndAProductWithoutANameFails()
        {
            using (var api = Start())
            {
                api.Seed("products", new XElement("product", new XElement("reference", "MUG"), new XElement("price", "5"),
                    new XElement("name", new XElement("language", new XAttribute("id", 1), "Mug")), new XElement("description"), new XElement("description_short"), new XElement("date_upd", "2026-01-01 10:00:00")));
                var folder = WorkflowHost.NewFolder("prestashop-products");
                System.IO.File.WriteAllText(Path.Combine(folder, "products.xml"), "<ArrayOfProduct>" +
                    "<Product><reference>MUG</reference><english_name>Big Mug</english_name><price>9.5</price></Product>" +
                    "<Product><reference>NONAME</reference><price>1</price></Product>" +
                    "<Product><reference>TEA</reference><english_name>Green Tea</english_name><price>3</price>" +
                    "<associations><stock_availables><stock_available><id_product_attribute>0</id_product_attribute><quantity>4</quantity></stock_available></stock_availables></associations></Product>" +
                    "</ArrayOfProduct>");
                var import = new UploadProducts
                {
                    ConnectionPointer = Pointer(Valid),
                    InputFile = File(folder, "products.xml"),
                    SuccessFile = File(folder, "products-success.xml"),
                    FailFile = File(folder, "products-fail.xml")
                };

                var run = WorkflowHost.SaveAndRun("prestashop-import-products", null, import);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                var products = api.Of("products");
                Assert.Equal(new[] { "MUG:9.5", "TEA:3" }, products.Select(p => (string)p.Element("reference") + ":" + (string)p.Element("price")));
                Assert.Equal("green-tea", products[1].Element("link_rewrite").Value);
                var stock = api.Of("stock_availables").Single();
                Assert.Equal(new[] { (string)products[1].Element("id"), "4" }, new[] { (string)stock.Element("id_product"), (string)stock.Element("quantity") });
                Assert.Equal(new[] { "MUG", "TEA" }, Records(import.SuccessFile).Select(r => r.Value("reference")));
                Assert.Equal("No name provided, please provide a valid product name.", Records(import.FailFile).Single().Value("message"));

                var export = new DownloadProducts { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "export.xml") };
                export.FilterSettings.DownloadAll = true;
                run = WorkflowHost.SaveAndRun("prestashop-export-products", null, export);

                Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
                Assert.Equal(new[] { "MUG", "TEA" }, Records(export.OutputFile).Select(r => r.Value("reference")));
            }
        }

        [Fact]
        public void CatalogueExportsWriteEveryRecordOfTheirResourceAndAWrongKeyFails()
        {
            using (var api = Start())
            {
                var folder = WorkflowHost.NewFolder("prestashop-catalogue");
                api.Seed("countries", new XElement("country", new XElement("iso_code", "GB"), new XElement("name", "United Kingdom")));
                api.Seed("countries", new XElement("country", new XElement("iso_code", "FR"), new XElement("name", "France")));
                foreach (var name in new[] { "Home", "Mugs" })
                    api.Seed("categories", new XElement("category", new XElement("name", new XElement("language", new XAttribute("id", 1), name))));
                foreach (var name in new[] { "Colour", "Size" })
                    api.Seed("product_features", new XElement("product_feature", new XElement("name", new XElement("language", new XAttribute("id", 1), name))));
                foreach (var name in new[] { "Red", "Blue" })
                    api.Seed("product_option_values", new XElement("product_option_value", new XElement("name", new XElement("language", new XAttribute("id", 1), name))));
                foreach (var name in new[] { "Retail", "Trade" })
                    api.Seed("groups", new XElement("group", new XElement("name", new XElement("language", new XAttribute("id", 1), name))));
                foreach (var code in new[] { "AB1", "CD2" })
                    api.Seed("addresses", new XElement("address", new XElement("postcode", code)));

                var runs = new (Core.Task task, string field, string[] values)[]
                {
                    (new DownloadCountries { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "countries.xml") }, "iso_code", new[] { "GB", "FR" }),
                    (new DownloadProductCategories { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "categories.xml") }, "language", new[] { "Home", "Mugs" }),
                    (new DownloadProductFeatures { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "features.xml") }, "language", new[] { "Colour", "Size" }),
                    (new DownloadProductOptionValues { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "options.xml") }, "language", new[] { "Red", "Blue" }),
                    (new DownloadCustomerGroups { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "groups.xml") }, "language", new[] { "Retail", "Trade" }),
                    (new DownloadAddresses { ConnectionPointer = Pointer(Valid), OutputFile = File(folder, "addresses.xml"), FilterSettings = { DownloadAll = true } }, "postcode", new[] { "AB1", "CD2" }),
                };
                foreach (var (task, field, values) in runs)
                {
                    var run = WorkflowHost.SaveAndRun("prestashop-" + task.Name.Replace(' ', '-'), null, task);

                    Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, task.Name + run.Log.All);
                    var file = (QuaberiaObject)task.GetType().GetProperty("OutputFile").GetValue(task);
                    Assert.Equal(values, Records(file).Select(r => r.Value(field)));
                }

                var wrong = new DownloadCountries { ConnectionPointer = Pointer(WrongKey), OutputFile = File(folder, "countries-wrong.xml") };
                var failed = WorkflowHost.SaveAndRun("prestashop-countries-wrong", null, wrong);
                Assert.Equal(ResultCode.Fail, failed.Workflow.Tasks[0].LastResult);
            }
        }
    }
}
