using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ManoManoApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.Enums;
using Quaberia.Ecommerce.ManoMano.Objects;
using Quaberia.Ecommerce.ManoMano.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.ManoMano.Tests
{
    /// <summary>
    /// The Mano Mano tasks in workflows against the stand-in as https://partnersapi.manomano.com
    /// (an /etc/hosts name for 127.0.0.1), with the connections a user would save.
    /// </summary>
    public class ManoManoTaskTests
    {
        static ManoManoStandIn _api;
        static ManoManoConnection Valid, WrongKey;

        static ManoManoStandIn Start()
        {
            if (_api == null)
            {
                _api = new ManoManoStandIn("key-1", 4242);
                WorkflowHost.InitDatabases(true);
                Valid = Save(new ManoManoConnection { APIKey = "key-1", SellerContractID = 4242 });
                WrongKey = Save(new ManoManoConnection { APIKey = "guess", SellerContractID = 4242 });
            }
            _api.Reset();
            _api.Store["offers"].Add(JObject.FromObject(new { sku = "MUG", price = 5.5, stock = 10, status = "ONLINE" }));
            _api.Store["offers"].Add(JObject.FromObject(new { sku = "CUP", price = 3.0, stock = 4, status = "ONLINE" }));
            _api.Store["orders"].Add(JObject.FromObject(new { order_reference = "M1", status = "PENDING", carrier = "DPD", created_at = "2024-03-01T10:00:00Z", status_updated_at = "2024-03-01T10:00:00Z" }));
            _api.Store["orders"].Add(JObject.FromObject(new { order_reference = "M2", status = "PENDING", carrier = "DPD", created_at = "2024-03-02T11:30:00Z", status_updated_at = "2024-03-02T11:30:00Z" }));
            _api.Store["orders"].Add(JObject.FromObject(new { order_reference = "M3", status = "SHIPPED", carrier = "DPD", created_at = "2024-03-03T09:00:00Z", status_updated_at = "2024-03-03T09:00:00Z" }));
            _api.Store["orders"].Add(JObject.FromObject(new { order_reference = "M0", status = "PENDING", carrier = "DPD", created_at = "2024-01-01T09:00:00Z", status_updated_at = "2024-01-01T09:00:00Z" }));
            return _api;
        }

        static ManoManoConnection Save(ManoManoConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Mano Mano " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void ExportProductsAndOrdersListThemAndAWrongKeyOrAListOfReferencesIsRefused()
        {
            using var zone = LocalZone.NewYork();
            Start();
            _api.Store["orders"].Add(JObject.FromObject(new { order_reference = "M4", status = "PENDING", carrier = "DPD", created_at = "2024-02-01T02:00:00Z", status_updated_at = "2024-02-01T02:00:00Z" }));
            var products = new ExportProducts { ConnectionPointer = new ConnectionPointer<ManoManoConnection>(Valid), OutputFile = File(WorkflowHost.NewFolder("products"), "products.xml") };
            var run = WorkflowHost.SaveAndRun("manomano-export-products", null, products);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "CUP" }, Records(products.OutputFile).Select(r => r.Element("SKU").Value));
            Assert.Equal("5.5", Records(products.OutputFile)[0].Element("Price").Value);

            products.ConnectionPointer = new ConnectionPointer<ManoManoConnection>(WrongKey);
            run = WorkflowHost.SaveAndRun("manomano-export-products-refused", null, products);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid API key."));

            var orders = new ExportOrders { ConnectionPointer = new ConnectionPointer<ManoManoConnection>(Valid), OutputFile = File(WorkflowHost.NewFolder("orders"), "orders.xml") };
            orders.ExportSettings.ExportType = ExportType.CreatedSince;
            orders.ExportSettings.CreatedSince = new DateTime(2024, 2, 1);
            run = WorkflowHost.SaveAndRun("manomano-export-orders", null, orders);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "M1", "M2" }, Records(orders.OutputFile).Select(r => r.Element("OrderReference").Value));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), ((ExportOrders)run.Workflow.Tasks[0]).ExportSettings.CreatedSince.ToUniversalTime());
            Assert.Equal("PENDING", _api.Requests.Last().Query["status"]);

            using (new LocalZone("Asia/Tokyo"))
            {
                orders.ExportSettings.CreatedSince = orders.ExportSettings.ModifiedSince = new DateTime(2024, 3, 2, 11, 0, 0, DateTimeKind.Utc).ToLocalTime();
                run = WorkflowHost.SaveAndRun("manomano-export-orders-tokyo", null, orders);
                Assert.Equal(new[] { "M2" }, Records(orders.OutputFile).Select(r => r.Element("OrderReference").Value));
                var saved = ((ExportOrders)run.Workflow.Tasks[0]).ExportSettings;
                Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), saved.CreatedSince.ToUniversalTime());
                Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 0), saved.ModifiedSince.ToUniversalTime());
            }

            orders.OrderReference = new QuaberiaObject(QuaberiaObjectType.StaticValue, "M1,M2");
            var requests = _api.Requests.Count;
            run = WorkflowHost.SaveAndRun("manomano-export-orders-refused", null, orders);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("only able to export a single record"));
            Assert.DoesNotContain(_api.Requests.Skip(requests), r => r.Path == "/orders/v1/orders");
        }

        [Fact]
        public void ImportProductUpdatesSetsPriceAndStockAndFailsRecordsWithoutSkuOrUnknownToTheApi()
        {
            Start();
            var folder = WorkflowHost.NewFolder("product-updates");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<ProductUpdates>" +
                "<ProductUpdate><SKU>MUG</SKU><Price><PriceIncludingVAT>6.25</PriceIncludingVAT></Price></ProductUpdate>" +
                "<ProductUpdate><SKU>CUP</SKU><Stock><Quantity>0</Quantity></Stock></ProductUpdate>" +
                "<ProductUpdate><Stock><Quantity>3</Quantity></Stock></ProductUpdate>" +
                "<ProductUpdate><SKU>BOWL</SKU><Stock><Quantity>3</Quantity></Stock></ProductUpdate>" +
                "</ProductUpdates>");
            var import = new ImportProductUpdates { ConnectionPointer = new ConnectionPointer<ManoManoConnection>(Valid), InputFile = File(folder, "input.xml"), SuccessFile = File(folder, "success.xml"), FailFile = File(folder, "fail.xml") };

            var run = WorkflowHost.SaveAndRun("manomano-import-product-updates", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "CUP" }, Records(import.SuccessFile).Select(r => r.Element("SKU").Value));
            var failed = Records(import.FailFile);
            Assert.Equal(2, failed.Length);
            Assert.Contains("'SKU' must be provided", failed[0].Element("Errors").Value);
            Assert.Equal("BOWL", failed[1].Element("SKU").Value);
            var offers = _api.Store["offers"];
            Assert.Equal(6.25, (double)offers[0]["price"]);
            Assert.Equal(10, (int)offers[0]["stock"]);
            Assert.Equal(0, (int)offers[1]["stock"]);
            Assert.Equal(3.0, (double)offers[1]["price"]);
        }

        [Fact]
        public void ImportProductUpdatesWhereEveryRecordFailsIsNotASuccess()
        {
            Start();
            var folder = WorkflowHost.NewFolder("product-updates-failed");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<ProductUpdates>" +
                "<ProductUpdate><Stock><Quantity>3</Quantity></Stock></ProductUpdate>" +
                "<ProductUpdate><SKU>BOWL</SKU><Stock><Quantity>3</Quantity></Stock></ProductUpdate>" +
                "</ProductUpdates>");
            var import = new ImportProductUpdates { ConnectionPointer = new ConnectionPointer<ManoManoConnection>(Valid), InputFile = File(folder, "input.xml"), SuccessFile = File(folder, "success.xml"), FailFile = File(folder, "fail.xml") };

            var run = WorkflowHost.SaveAndRun("manomano-import-product-updates-failed", null, import);

            Assert.Equal(ResultCode.NoRecordsProcessed, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(2, Records(import.FailFile).Length);
        }

        [Fact]
        public void ImportOrderStatusUpdatesAcceptsAndRefusesOrdersAndFailsAMissingOrNotPendingReference()
        {
            Start();
            var folder = WorkflowHost.NewFolder("order-status-updates");
            System.IO.File.WriteAllText(Path.Combine(folder, "input.xml"), "<OrderStatusUpdates>" +
                "<OrderStatusUpdate><OrderReference>M1</OrderReference><Type>Accept</Type></OrderStatusUpdate>" +
                "<OrderStatusUpdate><OrderReference>M2</OrderReference><Type>Refuse</Type></OrderStatusUpdate>" +
                "<OrderStatusUpdate><Type>Accept</Type></OrderStatusUpdate>" +
                "<OrderStatusUpdate><OrderReference>M3</OrderReference><Type>Accept</Type></OrderStatusUpdate>" +
                "</OrderStatusUpdates>");
            var import = new ImportOrderStatusUpdates { ConnectionPointer = new ConnectionPointer<ManoManoConnection>(Valid), InputFile = File(folder, "input.xml"), SuccessFile = File(folder, "success.xml"), FailFile = File(folder, "fail.xml") };

            var run = WorkflowHost.SaveAndRun("manomano-import-order-status-updates", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "M1", "M2" }, Records(import.SuccessFile).Select(r => r.Element("OrderReference").Value));
            var failed = Records(import.FailFile);
            Assert.Equal(2, failed.Length);
            Assert.Contains("'OrderReference' must be provided", failed[0].Element("Errors").Value);
            Assert.Equal("M3", failed[1].Element("OrderReference").Value);
            Assert.Equal(new[] { "PREPARATION", "REFUSED", "SHIPPED", "PENDING" }, _api.Store["orders"].Select(o => (string)o["status"]));
        }
    }
}
