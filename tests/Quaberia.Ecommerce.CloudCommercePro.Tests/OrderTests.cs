using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    public class OrderTests
    {
        [Fact]
        public void ExportOrdersSearchesTheDateWindowAndFetchesOrdersById()
        {
            var ccp = CloudCommercePro.Start();
            ccp["orders"].Add(CloudCommercePro.Record(new APIOrder { ID = 101, CustomerID = 7, OrderReceivedDate = "2024-03-01T10:00:00", Status = "ready", Customer = "Ann Smith" }));
            ccp["orders"].Add(CloudCommercePro.Record(new APIOrder { ID = 102, CustomerID = 8, OrderReceivedDate = "2024-03-02T11:30:00", Status = "shipped", Customer = "Bob Jones" }));
            ccp["orders"].Add(CloudCommercePro.Record(new APIOrder { ID = 103, CustomerID = 9, OrderReceivedDate = "2024-02-01T09:00:00", Status = "ready", Customer = "Cy Old" }));
            var export = new ExportOrders
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                OutputFile = CloudCommercePro.NewFile("orders.xml"),
                ExportDate = new DateTime(2024, 2, 28),
                ExportEndDate = new DateTime(2024, 3, 10),
                ExportOrderDetail = true
            };

            var run = WorkflowHost.SaveAndRun("ccp-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = CloudCommercePro.Records(export.OutputFile);
            Assert.Equal(new[] { "101", "102" }, orders.Select(o => (string)o.Element("ID")));
            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, orders.Select(o => (string)o.Element("Customer")));
            Assert.Equal(new DateTime(2024, 3, 2, 11, 30, 1), ((ExportOrders)run.Workflow.Tasks[0]).ExportDate);
            Assert.Equal(new[] { "TestCredentials", "Search", "getOrderDetailsById", "getOrderDetailsById" }, ccp.Operations);

            export.OrderId = new QuaberiaObject(QuaberiaObjectType.StaticValue, "103, x, 999");
            export.ExportOrderDetail = false;
            run = WorkflowHost.SaveAndRun("ccp-export-orders-by-id", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "103" }, CloudCommercePro.Records(export.OutputFile).Select(o => (string)o.Element("ID")));
            Assert.Contains(run.Log.Errors, e => e.Contains("Could not return order id ' x' as it is not a valid integer"));
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to retrieve order ' 999': The order 999 was not found."));

            export.ConnectionPointer = CloudCommercePro.Connection("wrong-hash");
            run = WorkflowHost.SaveAndRun("ccp-export-orders-refused", null, export);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authentication failed: invalid Brand ID or Security Hash."));
        }
    }
}
