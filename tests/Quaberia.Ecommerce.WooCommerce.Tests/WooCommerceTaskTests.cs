using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerce.ApiClient;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using Quaberia.Tests.Shared;
using WooCommerceApi;
using Xunit;

namespace Quaberia.Ecommerce.WooCommerce.Tests
{
    // The part holds only the abstract export and import tasks; these give them a resource, as a connector's tasks do.
    public class ProductExport : WooCommerceBaseDownload<ProductList, ProductWrapper, Product>
    {
        public ProductExport() : base("products.xml") { }
        protected override string GetResource() => "products";
    }

    public class OrderExport : WooCommerceBaseDownload<OrderList, OrderWrapper, Order>
    {
        public OrderExport() : base("orders.xml") { }
        protected override string GetResource() => "orders";
    }

    public class ProductImport : WooCommerceBaseUpload<ProductList, Product>
    {
        public ProductImport() : base("success.xml", "fail.xml") { }
        protected override string GetResource() => "products";
    }

    public class WooCommerceTaskTests
    {
        private static QuaberiaObject FileValue(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        /// <summary>Saves a WooCommerce connection to the stand-in, as the connection manager does, with the Truth store the program's startup makes.</summary>
        private static ConnectionPointer<WooCommerceConnection> SaveConnection(WooCommerceStandIn server, string consumerKey)
        {
            WorkflowHost.InitDatabases(truth: true);
            var connection = new WooCommerceConnection { Title = "WooCommerce " + consumerKey + server.Url, Endpoint = server.Endpoint, ConsumerKey = consumerKey, ConsumerSecret = server.ConsumerSecret };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return new ConnectionPointer<WooCommerceConnection>(connection);
        }

        private static XElement[] Records(string folder, string file) => XDocument.Load(Path.Combine(folder, file)).Root.Elements().Elements().ToArray();

        private static JObject Old(string title) => new JObject { ["title"] = title, ["sku"] = title.ToUpper(), ["stock_quantity"] = 1, ["created_at"] = "2020-01-01T00:00:00Z", ["updated_at"] = "2020-01-01T00:00:00Z" };

        [Fact]
        public void ImportedProductsAndStockReachTheStoreAndOnlyModifiedOnesAreExported()
        {
            var folder = WorkflowHost.NewFolder("woocommerce");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<ProductList><products>" +
                "<product><external_id>EXT-1</external_id><title>Teapot</title><sku>POT</sku><regular_price>12.50</regular_price></product>" +
                "<product><id>1001</id><external_id>EXT-2</external_id><stock_quantity>5</stock_quantity></product></products></ProductList>");
            using (var server = new WooCommerceStandIn("ck_test", "cs_test"))
            {
                server.Store.Add("products", Old("Mug"));
                server.Store.Add("products", Old("Cup"));
                var connection = SaveConnection(server, "ck_test");
                var run = WorkflowHost.SaveAndRun("woocommerce", null,
                    new ProductImport { ConnectionPointer = connection, InputFile = FileValue(folder, "in.xml"), SuccessFile = FileValue(folder, "success.xml"), FailFile = FileValue(folder, "fail.xml") },
                    new ProductExport { ConnectionPointer = connection, OutputFile = FileValue(folder, "out.xml"), PageSize = 1 });

                Assert.True(run.Log.Errors.Count == 0, run.Log.All);
                Assert.Equal(new[] { ResultCode.Success, ResultCode.SuccessData }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
                var products = server.Store["products"];
                Assert.Equal(new[] { "Mug", "Cup", "Teapot" }, products.Select(p => (string)p["title"]));
                Assert.Equal(new[] { 5, 1 }, products.Take(2).Select(p => (int)p["stock_quantity"]));
                Assert.Equal(12.5m, (decimal)products[2]["regular_price"]);
                Assert.Equal(new[] { "1003 EXT-1 POT", "1001 EXT-2 MUG" }, Records(folder, "success.xml").Select(p => $"{p.Element("id").Value} {p.Element("external_id").Value} {p.Element("sku").Value}"));
                Assert.Empty(Records(folder, "fail.xml"));

                // Only the two records changed since the export's date were exported, a page each; the update by id was linked to its external_id.
                Assert.Equal(new[] { "1001 EXT-2", "1003 " }, Records(folder, "out.xml").Select(p => $"{p.Element("id").Value} {p.Element("external_id")?.Value}"));
                var pages = server.Requests.Where(r => r.Method == "GET").ToList();
                Assert.Equal(new[] { "1 1", "2 1" }, pages.Select(r => $"{r.Query["page"]} {r.Query["filter[limit]"]}"));
                Assert.All(pages, r => Assert.NotNull(r.Query["filter[updated_at_min]"]));
                Assert.True(((ProductExport)run.Workflow.Tasks[1]).DownloadSettings.DateModified.ToUniversalTime() > DateTime.Parse((string)products[2]["updated_at"]).ToUniversalTime());
            }
        }

        [Fact]
        public void RefusedRecordsGoToTheFailFileAndAWrongKeyFailsTheExport()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-bad");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<ProductList><products>" +
                "<product><sku>NONAME</sku></product><product><id>9999</id><title>Lost</title></product><product><title>Jug</title></product></products></ProductList>");
            using (var server = new WooCommerceStandIn("ck_test", "cs_test"))
            {
                server.Store.Add("orders", new JObject { ["status"] = "processing", ["total"] = 20.5 });
                var connection = SaveConnection(server, "ck_test");
                var run = WorkflowHost.SaveAndRun("woocommerce-bad", null,
                    new ProductImport { ConnectionPointer = connection, InputFile = FileValue(folder, "in.xml"), SuccessFile = FileValue(folder, "success.xml"), FailFile = FileValue(folder, "fail.xml") },
                    new OrderExport { ConnectionPointer = connection, OutputFile = FileValue(folder, "orders.xml"), RecordIds = "1001,abc,9999" },
                    new OrderExport { ConnectionPointer = SaveConnection(server, "ck_wrong"), OutputFile = FileValue(folder, "wrong.xml") });

                Assert.Equal(new[] { ResultCode.Success, ResultCode.SuccessData, ResultCode.Fail }, run.Workflow.Tasks.Select(t => t.LastResult).ToArray());
                Assert.Equal(new[] { "Jug" }, server.Store["products"].Select(p => (string)p["title"]));
                Assert.Equal(new[] { "Missing parameter title (Error code: woocommerce_api_missing_product_title)", "Invalid product ID (Error code: woocommerce_api_invalid_product_id)" },
                    Records(folder, "fail.xml").Select(p => p.Element("errors").Element("error").Element("description").Value));
                Assert.Equal(new[] { "1001 processing 20.5" }, Records(folder, "orders.xml").Select(o => $"{o.Element("id").Value} {o.Element("status").Value} {o.Element("total").Value}"));
                Assert.Contains(run.Log.Errors, e => e.Contains("The ID 'abc' specified in the Record IDs setting is not a valid integer."));
                Assert.Contains(run.Log.Errors, e => e.Contains("Failed to download record with ID 9999") && e.Contains("Invalid order ID"));
                Assert.Contains(run.Log.Errors, e => e.Contains("Consumer Key is invalid (Error code: woocommerce_api_authentication_error)"));
            }
        }

        [Fact]
        public void ProductMetaHoldingAnObjectWrittenWithoutIndentingIsRead()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-meta");
            File.WriteAllText(Path.Combine(folder, "in.xml"), "<ProductList><products><product><title>Jug</title><product_meta><item><key><string>size</string></key>" +
                "<value><QuaberiaMeta><width>10</width><height>20</height></QuaberiaMeta></value></item></product_meta></product></products></ProductList>");
            using (var server = new WooCommerceStandIn("ck_test", "cs_test"))
            {
                var connection = SaveConnection(server, "ck_test");
                var run = WorkflowHost.SaveAndRun("woocommerce-meta", null,
                    new ProductImport { ConnectionPointer = connection, InputFile = FileValue(folder, "in.xml"), SuccessFile = FileValue(folder, "success.xml"), FailFile = FileValue(folder, "fail.xml") });

                Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
                Assert.Equal(new[] { "Jug" }, server.Store["products"].Select(p => (string)p["title"]));
            }
        }

        [Fact]
        public void AnExportOfRecordIdsLeavesTheDatesTheNextRunStartsFrom()
        {
            var folder = WorkflowHost.NewFolder("woocommerce-ids");
            using (var server = new WooCommerceStandIn("ck_test", "cs_test"))
            {
                var order = server.Store.Add("orders", new JObject { ["status"] = "processing" });
                var since = new DateTime(2024, 1, 1);
                var connection = SaveConnection(server, "ck_test");
                var run = WorkflowHost.SaveAndRun("woocommerce-ids", null,
                    new OrderExport { ConnectionPointer = connection, OutputFile = FileValue(folder, "orders.xml"), RecordIds = order["id"].ToString(), DownloadSettings = { DateModified = since, DateCreated = since } });

                var settings = ((OrderExport)run.Workflow.Tasks[0]).DownloadSettings;
                Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
                Assert.Equal(new[] { since, since }, new[] { settings.DateModified, settings.DateCreated });
            }
        }
    }
}
