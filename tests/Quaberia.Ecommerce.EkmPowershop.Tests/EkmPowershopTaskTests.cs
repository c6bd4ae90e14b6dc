using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EkmPowershopApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.EkmPowershop.Tests
{
    /// <summary>
    /// The EKM Powershop tasks run in workflows against the stand-in shop, reached through the
    /// connection's API Endpoint; one connection has the shop's API key, the other a wrong one.
    /// </summary>
    public class EkmPowershopTaskTests
    {
        const string Key = "ekm-key-4711";
        static readonly XNamespace Ekm = "http://publicapi.ekmpowershop.com/";
        static EkmPowershopStandIn _shop;
        static EkmConnection _good, _wrong;

        static EkmPowershopStandIn Start()
        {
            if (_shop == null)
            {
                WorkflowHost.InitDatabases();
                _shop = new EkmPowershopStandIn(Key);
                _good = Save(Key);
                _wrong = Save("not-the-key");
            }
            _shop.Reset();
            return _shop;
        }

        static EkmConnection Save(string key)
        {
            var connection = new EkmConnection { Title = "EKM Powershop " + Guid.NewGuid().ToString("N").Substring(0, 6), Endpoint = _shop.Endpoint, ApiKey = key };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return connection;
        }

        static ConnectionPointer<EkmConnection> Pointer(EkmConnection connection) => new ConnectionPointer<EkmConnection>(connection);

        static QuaberiaObject NewFile(string task, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task), name));

        static XDocument Output(QuaberiaObject file) => XDocument.Load((string)file.Value);

        static string[] Values(XDocument doc, string record, string field) => doc.Descendants(Ekm + record).Select(r => (string)r.Element(Ekm + field)).ToArray();

        [Fact]
        public void ExportOrdersTakesThoseChangedSinceTheLastRunWithTheirDetailsFiltersByStatusAndStopsAtAWrongKey()
        {
            var shop = Start();
            shop.AddOrder(new JObject { ["Status"] = "PENDING", ["LastModified"] = "2024-01-01T09:00:00Z", ["EmailAddress"] = "old@shop.test" });
            var second = shop.AddOrder(new JObject { ["Status"] = "PENDING", ["LastModified"] = "2024-03-01T10:00:00Z", ["EmailAddress"] = "ann@shop.test",
                ["Items"] = new JArray(new JObject { ["ItemName"] = "Mug", ["Quantity"] = 2 }) });
            var third = shop.AddOrder(new JObject { ["Status"] = "DISPATCHED", ["LastModified"] = "2024-03-02T11:30:00Z", ["EmailAddress"] = "bob@shop.test" });
            var export = new DownloadOrders { ConnectionPointer = Pointer(_good), OutputFile = NewFile("ExportOrders", "orders.xml"),
                DownloadFrom = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime() };

            var run = WorkflowHost.SaveAndRun("ekm-powershop-export-orders", null, export);

            var task = (DownloadOrders)run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            var orders = Output(export.OutputFile);
            Assert.Equal(new[] { (string)second["OrderNumber"], (string)third["OrderNumber"] }, Values(orders, "Order", "OrderNumber"));
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, Values(orders, "Order", "EmailAddress"));
            Assert.Equal("Mug", Values(orders, "Item", "ItemName").Single());
            Assert.Contains(shop.Requests, r => r.Text.Contains("<FromDate>2024-02-01T00:00:00</FromDate>"));
            // The next run starts from the shop's time of this one, so it finds nothing new.
            Assert.True(task.DownloadFrom > DateTime.Now.AddMinutes(-1));
            export.DownloadFrom = task.DownloadFrom;
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-orders-again", null, export);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);

            export.DownloadAll = true;
            export.Details = false;
            export.OrderStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "DISPATCHED");
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-dispatched", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { (string)third["OrderID"] }, Values(Output(export.OutputFile), "Order", "OrderID"));
            Assert.Equal(1, run.Workflow.Tasks[0].OutCount);

            export.ConnectionPointer = Pointer(_wrong);
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-orders-wrong-key", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("The API key is invalid."));
        }

        [Fact]
        public void ExportCustomersWritesEachCustomerWithItsDetailsOrTheListAndStopsAtAWrongKey()
        {
            var shop = Start();
            shop.AddCustomer(new JObject { ["FirstName"] = "Ann", ["EmailAddress"] = "ann@shop.test",
                ["Addresses"] = new JArray(new JObject { ["Town"] = "Leeds" }, new JObject { ["Town"] = "York" }) });
            shop.AddCustomer(new JObject { ["FirstName"] = "Bob", ["EmailAddress"] = "bob@shop.test" });
            var export = new DownloadCustomers { ConnectionPointer = Pointer(_good), OutputFile = NewFile("ExportCustomers", "customers.xml") };

            var run = WorkflowHost.SaveAndRun("ekm-powershop-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var customers = Output(export.OutputFile);
            Assert.Equal(new[] { "Ann", "Bob" }, Values(customers, "Customer", "FirstName"));
            Assert.Equal(new[] { "Leeds", "York" }, Values(customers, "Address", "Town"));
            Assert.Equal(3, shop.Requests.Count);

            export.Details = false;
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-customer-list", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "ann@shop.test", "bob@shop.test" }, Values(Output(export.OutputFile), "Customer", "EmailAddress"));

            export.ConnectionPointer = Pointer(_wrong);
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-customers-wrong-key", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("The API key is invalid."));
        }

        [Fact]
        public void ExportStockLevelWritesTheStockOfEachProductWarnsOfAnUnknownCodeAndRefusesAnEmptyOne()
        {
            var shop = Start();
            shop.AddProduct(new JObject { ["ProductCode"] = "MUG-1", ["ProductStock"] = 12 });
            shop.AddProduct(new JObject { ["ProductCode"] = "TEA-1", ["ProductStock"] = 7 });
            DownloadStock Stock(string code) => new DownloadStock { ConnectionPointer = Pointer(_good), ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, code), OutputFile = NewFile("ExportStock", "stock.xml") };
            var mug = Stock("MUG-1");
            var tea = Stock("TEA-1");

            var run = WorkflowHost.SaveAndRun("ekm-powershop-export-stock", null, mug, tea);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal("12", Values(Output(mug.OutputFile), "GetProductStockResult", "ProductStock").Single());
            Assert.Equal("7", Values(Output(tea.OutputFile), "GetProductStockResult", "ProductStock").Single());

            var unknown = Stock("CUP-1");
            var empty = Stock("");
            run = WorkflowHost.SaveAndRun("ekm-powershop-export-stock-unknown", null, unknown, empty);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("No product with code 'CUP-1' exists on EKM Powershop.", run.Log.Warnings);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains("No product code was specified", run.Log.Errors);
            Assert.Equal(3, shop.Requests.Count);
        }
    }
}
