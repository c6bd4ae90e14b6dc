using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BlueparkApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.Enums;
using Quaberia.Ecommerce.Bluepark.Model;
using Quaberia.Ecommerce.Bluepark.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.Bluepark.Tests
{
    /// <summary>Orders export whose user cancels once the first order is written.</summary>
    public class ExportOrdersCancelledAfterOne : ExportOrders
    {
        protected override void ProcessRecord() { base.ProcessRecord(); Parent.Progress.Cancel(); }
    }

    public class BlueparkTaskTests
    {
        static BlueparkStandIn _shop;
        static BlueparkConnection Connection, WrongKey;

        /// <summary>The stand-in shop, emptied, with the working directory, its truth store and the saved connections.</summary>
        static BlueparkStandIn Start()
        {
            if (_shop == null)
            {
                _shop = new BlueparkStandIn("shop-user", "key-1234");
                WorkflowHost.InitDatabases(truth: true);
                Connection = Save(new BlueparkConnection { ApiUrl = _shop.ShopUrl, Username = "shop-user", ApiKey = "key-1234" });
                WrongKey = Save(new BlueparkConnection { ApiUrl = _shop.ShopUrl, Username = "shop-user", ApiKey = "key-0000" });
            }
            _shop.Reset();
            return _shop;
        }

        static BlueparkConnection Save(BlueparkConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Bluepark " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static JObject Json(object value) => JObject.FromObject(value);

        static void Output<T>(BaseBlueparkExportTask<T> task, BlueparkConnection connection = null)
        {
            task.ConnectionPointer = new ConnectionPointer<BlueparkConnection>(connection ?? Connection);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task.GetType().Name), "output.xml"));
        }

        static void Files<T>(BaseBlueparkImportTask<T> task, string root, string records) where T : BaseQuaberiaBlueparkImportModel, new()
        {
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), $"<{root}>{records}</{root}>");
            task.ConnectionPointer = new ConnectionPointer<BlueparkConnection>(Connection);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void ExportOrdersTakesThoseModifiedSinceTheLastRunPageByPageAndAWrongKeyIsRefused()
        {
            var shop = Start();
            shop.AddOrder(Json(new { order_number = "B-1", modified = "2024-01-01T09:00:00" }));
            shop.AddOrder(Json(new { order_number = "B-2", modified = "2024-03-01T10:00:00", email_address = "ann@shop.test", status = new { id = "1", name = "Pending" }, products = new[] { new { sku = "MUG", quantity = 2 } } }));
            shop.AddOrder(Json(new { order_number = "B-3", modified = "2024-03-02T11:30:00", email_address = "bob@shop.test", delivery_address = new { town_city = "York" } }));
            shop.AddOrder(Json(new { order_number = "B-4", modified = "2024-03-03T08:00:00" }));
            var export = new ExportOrders { PageSize = 1, ModifiedSince = new DateTime(2024, 2, 1) };
            Output(export);

            var run = WorkflowHost.SaveAndRun("bluepark-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "B-2", "B-3", "B-4" }, orders.Select(o => o.Element("Number").Value));
            Assert.Equal("Pending", orders[0].Element("Status").Element("Name").Value);
            Assert.Equal("York", orders[1].Element("ShippingAddress").Element("City").Value);
            Assert.Equal(new[] { "1", "2", "3" }, shop.Requests.Where(r => r.Path == "/api/v1/orders").Select(r => r.Query["page"]));
            Assert.Equal(new DateTime(2024, 3, 3, 8, 0, 1), ((ExportOrders)run.Workflow.Tasks[0]).ModifiedSince);

            Output(export, WrongKey);
            run = WorkflowHost.SaveAndRun("bluepark-export-orders-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401 (Unauthorized): {\"error\":{\"message\":\"The username or API key is not valid.\"}}"));
        }

        [Fact]
        public void ACancelledExportOrdersKeepsTheDateTheNextRunStartsFrom()
        {
            var shop = Start();
            shop.AddOrder(Json(new { order_number = "B-1", modified = "2024-03-03T08:00:00" }));
            shop.AddOrder(Json(new { order_number = "B-2", modified = "2024-03-01T10:00:00" }));
            var export = new ExportOrdersCancelledAfterOne { PageSize = 1, ModifiedSince = new DateTime(2024, 2, 1) };
            Output(export);

            var run = WorkflowHost.SaveAndRun("bluepark-export-orders-cancelled", null, export);

            Assert.Equal(ResultCode.Cancelled, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new DateTime(2024, 2, 1), ((ExportOrders)run.Workflow.Tasks[0]).ModifiedSince);
        }

        [Fact]
        public void ExportProductsTakesTheActiveOfTheSkusGivenAndWarnsOfSkusThatAreNotAList()
        {
            var shop = Start();
            shop.AddProduct(Json(new { sku = "MUG", title = "Mug", active = true, selling_price = 5.0, quantity_in_stock = 3 }));
            shop.AddProduct(Json(new { sku = "TEA", title = "Tea", active = true, selling_price = 10.0 }));
            shop.AddProduct(Json(new { sku = "CUP", title = "Cup", active = true }));
            shop.AddProduct(Json(new { sku = "HAT", title = "Hat", active = false }));
            var export = new ExportProducts { ExportType = ExportType.All, Active = true, SKUs = new QuaberiaObject(QuaberiaObjectType.StaticValue, "MUG,TEA,HAT") };
            Output(export);

            var run = WorkflowHost.SaveAndRun("bluepark-export-products", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = Records(export.OutputFile);
            Assert.Equal(new[] { "MUG", "TEA" }, products.Select(p => p.Element("SKU").Value));
            Assert.Equal(new[] { "3", "5" }, new[] { products[0].Element("QuantityInStock").Value, products[0].Element("SellingPrice").Value });
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);

            export.SKUs = new QuaberiaObject(QuaberiaObjectType.VariableValue, "SKUS");
            run = WorkflowHost.SaveAndRun("bluepark-export-products-variable", null, export);
            Assert.Equal(new[] { "MUG", "TEA", "CUP" }, Records(export.OutputFile).Select(p => p.Element("SKU").Value));
            Assert.Contains("The Order IDs task setting must be a type of list, text or script or file.", run.Log.Warnings);
        }

        [Fact]
        public void ImportProductsUpdatesThoseFoundBySkuCreatesTheOthersAndKeepsThoseRejected()
        {
            var shop = Start();
            var mug = shop.AddProduct(Json(new { sku = "MUG", title = "Mug", selling_price = 5.0, quantity_in_stock = 3 }));
            var jug = shop.AddProduct(Json(new { sku = "JUG", title = "Jug", quantity_in_stock = 1 }));
            var import = new ImportProducts();
            Files(import, "Products",
                "<Product><ExternalID>P1</ExternalID><SKU>MUG</SKU><SellingPrice>6.5</SellingPrice><QuantityInStock>12</QuantityInStock></Product>" +
                $"<Product><ExternalID>P5</ExternalID><ID>{jug["id"]}</ID><QuantityInStock>20</QuantityInStock></Product>" +
                "<Product><ExternalID>P2</ExternalID><SKU>TEA</SKU><Title>Tea</Title><SellingPrice>10</SellingPrice><QuantityInStock>4</QuantityInStock></Product>" +
                "<Product><ExternalID>P3</ExternalID><SKU>CUP</SKU></Product>" +
                "<Product><ExternalID>P4</ExternalID><SKU>HAT</SKU><Title>Hat</Title><SellingPrice>-1</SellingPrice></Product>");

            // The run is on a German machine: the task's root element names are still English plurals.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            var run = WorkflowHost.SaveAndRun("bluepark-import-products", null, import);
            System.Globalization.CultureInfo.CurrentCulture = culture;

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "JUG", "TEA" }, shop.Store["products"].Select(p => (string)p["sku"]));
            Assert.Equal(new[] { "6.5", "12", "Mug" }, new[] { (string)mug["selling_price"], (string)mug["quantity_in_stock"], (string)mug["title"] });
            // A record with its ID updates that product.
            Assert.Equal("20", (string)jug["quantity_in_stock"]);
            Assert.Equal(new[] { "Tea", "4" }, new[] { (string)shop.Store["products"][2]["title"], (string)shop.Store["products"][2]["quantity_in_stock"] });
            var success = Records(import.SuccessFile);
            Assert.Equal(shop.Store["products"].Select(p => (string)p["id"]), success.Select(p => p.Element("ID").Value));
            Assert.Equal(new[] { "P1", "P5", "P2" }, success.Select(p => p.Element("ExternalID").Value));
            Assert.Equal(new[] { "You must provide a Title value when creating a new product.", "The Bluepark API responded with status code 400 (BadRequest): The selling_price of the product 'HAT' cannot be negative." },
                Records(import.FailFile).Select(p => p.Element("Errors").Element("Error").Element("Message").Value));
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ImportOrderUpdatesSetsStatusesAndPaymentsOfOrdersFoundByNumberAndKeepsThoseRejected()
        {
            var shop = Start();
            var despatched = shop.AddStatus("Despatched");
            var packed = shop.AddStatus("Packed", custom: true);
            var first = shop.AddOrder(Json(new { order_number = "B-1", payment_total = 20.0, status = new { id = "1", name = "Pending" } }));
            var second = shop.AddOrder(Json(new { order_number = "B-2", payment_total = 30.0, payment_taken = 30.0 }));
            var import = new ImportOrderUpdates();
            Files(import, "OrderUpdates",
                "<OrderUpdate><ExternalID>U1</ExternalID><Number>B-1</Number><Status><Name>despatched</Name></Status><IsPaid>true</IsPaid><Pay>true</Pay><PayAmount>20</PayAmount></OrderUpdate>" +
                $"<OrderUpdate><ExternalID>U2</ExternalID><Number>B-2</Number><CustomStatus><ID>{packed["id"]}</ID></CustomStatus><InvoiceNumber>INV-2</InvoiceNumber><RefundPayment>true</RefundPayment><RefundAmount>5</RefundAmount></OrderUpdate>" +
                "<OrderUpdate><ExternalID>U3</ExternalID><Number>B-9</Number><InvoiceNumber>INV-9</InvoiceNumber></OrderUpdate>" +
                "<OrderUpdate><ExternalID>U4</ExternalID><Number>B-2</Number><RefundPayment>true</RefundPayment><RefundAmount>50</RefundAmount></OrderUpdate>");

            var run = WorkflowHost.SaveAndRun("bluepark-import-order-updates", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { (string)despatched["id"], "True", "20" }, new[] { (string)first["status"]["id"], (string)first["paid"], (string)first["payment_taken"] });
            Assert.Equal(new[] { "Packed", "INV-2", "5" }, new[] { (string)second["custom_status"]["name"], (string)second["invoice_number"], (string)second["payment_refunded"] });
            Assert.Equal(new[] { "B-1", "B-2" }, Records(import.SuccessFile).Select(o => o.Element("Number").Value));
            Assert.Equal(new[] { "No match could not be found with criteria, \"order_number = 'B-9'\".", "The Bluepark API responded with status code 400 (BadRequest): The refund of 50 for the order 'B-2' is more than the payment taken." },
                Records(import.FailFile).Select(o => o.Element("Errors").Element("Error").Element("Message").Value));
        }
    }
}
