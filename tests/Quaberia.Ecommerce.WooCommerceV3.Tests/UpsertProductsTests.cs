using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Tasks;
using Quaberia.SAAS.WordPress;
using Quaberia.Tests.Shared;
using WooCommerceApi;
using Xunit;

namespace Quaberia.Ecommerce.WooCommerceV3.Tests
{
    public class UpsertProductsTests
    {
        /// <summary>Saves a WordPress connection to the stand-in's site, as the connection manager does, with the Truth store the program's startup makes.</summary>
        private static ConnectionPointer<WordPressConnection> SaveConnection(WooCommerceV3StandIn server, string password)
        {
            WorkflowHost.InitDatabases(truth: true);
            var connection = new WordPressApplicationPasswordConnection { Title = "WooCommerce " + password + server.Url, Url = server.Url, Username = server.Username, ApplicationPassword = password };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return new ConnectionPointer<WordPressConnection>(connection);
        }

        private static UpsertProducts Task(ConnectionPointer<WordPressConnection> connection, string folder, string name) => new UpsertProducts
        {
            ConnectionPointer = connection,
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "in.xml")),
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name + "-success.xml")),
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name + "-fail.xml"))
        };

        private static XElement[] Records(string folder, string file) => XDocument.Load(Path.Combine(folder, file)).Root.Elements().ToArray();

        [Fact]
        public void ProductsAreCreatedOrUpdatedBySkuWithTheirStockAndVariations()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-v3");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<products>" +
                "<product><external_id>E1</external_id><name>Teapot</name><sku>POT</sku><regular_price>12.50</regular_price><manage_stock>true</manage_stock><stock_quantity>4</stock_quantity></product>" +
                "<product><external_id>E2</external_id><sku>MUG</sku><stock_quantity>0</stock_quantity></product>" +
                "<product><sku>SHIRT</sku><product_variations><product_variation><sku>SHIRT-S</sku><regular_price>10</regular_price></product_variation>" +
                "<product_variation><sku>SHIRT-M</sku><regular_price>11</regular_price></product_variation></product_variations></product></products>");
            using (var server = new WooCommerceV3StandIn("shop", "app-pass"))
            {
                server.Store.Add("products", new JObject { ["name"] = "Mug", ["sku"] = "MUG", ["type"] = "simple", ["manage_stock"] = true, ["stock_quantity"] = 3 });
                var shirt = server.Store.Add("products", new JObject { ["name"] = "Shirt", ["sku"] = "SHIRT", ["type"] = "variable" });
                server.Store.Add("variations", new JObject { ["parent_id"] = shirt["id"], ["sku"] = "SHIRT-M", ["regular_price"] = "9" });
                var run = WorkflowHost.SaveAndRun("woocommerce-v3", null, Task(SaveConnection(server, "app-pass"), folder, "upsert"));

                Assert.True(run.Log.Errors.Count == 0, run.Log.All);
                Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                Assert.Equal(new[] { "1001 Mug MUG 0 outofstock", "1002 Shirt SHIRT  ", "1004 Teapot POT 4 instock" },
                    server.Store["products"].Select(p => $"{p["id"]} {p["name"]} {p["sku"]} {p["stock_quantity"]} {p["stock_status"]}"));
                Assert.Equal(new[] { "1003 1002 SHIRT-M 11", "1005 1002 SHIRT-S 10" }, server.Store["variations"].Select(v => $"{v["id"]} {v["parent_id"]} {v["sku"]} {v["regular_price"]}").OrderBy(v => v));
                Assert.Equal(new[] { "POT", "MUG", "SHIRT" }, server.Requests.Where(r => r.Method == "GET" && r.Path.EndsWith("/products")).Select(r => r.Query["sku"]));

                var success = Records(folder, "upsert-success.xml");
                Assert.Equal(new[] { "1004 E1 POT", "1001 E2 MUG", "1002  SHIRT" }, success.Select(p => $"{p.Element("id").Value} {p.Element("external_id")?.Value} {p.Element("sku").Value}"));
                Assert.Equal(new[] { "1005 SHIRT-S", "1003 SHIRT-M" }, success[2].Element("product_variations").Elements().Select(v => $"{v.Element("id").Value} {v.Element("sku").Value}"));
                Assert.Empty(Records(folder, "upsert-fail.xml"));
            }
        }

        [Fact]
        public void AVariationOnBackorderStaysOnBackorder()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-v3-backorder");
            using (var server = new WooCommerceV3StandIn("shop", "app-pass"))
            {
                var shirt = server.Store.Add("products", new JObject { ["name"] = "Shirt", ["sku"] = "SHIRT", ["type"] = "variable" });
                File.WriteAllText(Path.Combine(folder, "in.xml"), $"<products><product><name>Shirt L</name><sku>SHIRT-L</sku><type>variation</type><parent_id>{shirt["id"]}</parent_id><stock_status>onbackorder</stock_status></product></products>");
                WorkflowHost.SaveAndRun("woocommerce-v3-backorder", null, Task(SaveConnection(server, "app-pass"), folder, "upsert"));

                Assert.Equal("onbackorder", (string)server.Store["variations"].Single()["stock_status"]);
                Assert.Equal("onbackorder", Records(folder, "upsert-success.xml").Single().Element("stock_status").Value);
            }
        }

        [Fact]
        public void RecordsTheTaskRejectsGoToTheFailFileAndAWrongPasswordFailsTheTask()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-v3-bad");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<products>" +
                "<product><name>No sku</name></product><product><sku>NEW</sku></product><product><sku>JUG</sku><name>Jug</name><regular_price>abc</regular_price></product>" +
                "<product><sku>JUG</sku><name>Jug</name><regular_price>7</regular_price></product></products>");
            using (var server = new WooCommerceV3StandIn("shop", "app-pass"))
            {
                var run = WorkflowHost.SaveAndRun("woocommerce-v3-bad", null,
                    Task(SaveConnection(server, "app-pass"), folder, "upsert"), Task(SaveConnection(server, "wrong"), folder, "wrong"));

                Assert.Equal(new[] { ResultCode.Success, ResultCode.Fail }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
                Assert.Equal(new[] { "Jug" }, server.Store["products"].Select(p => (string)p["name"]));
                Assert.Equal(new[] { "No sku or id was provided for the product. You must provide an id or a sku", "The product with sku NEW is a new product but no name was provided. Name is required for new products", "The value 'abc' for regular_price is not a valid number" },
                    Records(folder, "upsert-fail.xml").Select(p => p.Element("errors").Element("error").Element("message").Value));
                Assert.Contains(run.Log.Errors, e => e.Contains("The provided password is an invalid application password. (Error Code: incorrect_password)"));
                Assert.Empty(Records(folder, "wrong-success.xml"));
            }
        }
    }
}
