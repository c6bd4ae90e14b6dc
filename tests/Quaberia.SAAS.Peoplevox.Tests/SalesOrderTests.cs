using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class SalesOrderTests
    {
        [Fact]
        public void ExportSalesOrdersWithLinesItemsAndDespatchesAndDespatchesSinceADateWithTheirOrders()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Item types", "ItemCode", "MUG-1", "Name", "Blue mug", "Barcode", "5000002");
            pvx.Add("Sales orders", "SalesOrderNumber", "SO-1", "Customer", "C001", "Email", "ann@example.com", "Status", "Despatched");
            pvx.Add("Sales orders", "SalesOrderNumber", "SO-2", "Customer", "C002", "Status", "Open");
            pvx.Add("Sales order items", "SalesOrderNumber", "SO-1", "Line", "1", "ItemCode", "MUG-1", "QuantityOrdered", "2", "SalePrice", "9.5");
            pvx.Add("Sales order items", "SalesOrderNumber", "SO-2", "Line", "1", "ItemCode", "MUG-1", "QuantityOrdered", "1", "SalePrice", "9.5");
            pvx.Add("Despatch summary", "Salesorder number", "SO-1", "Despatch number", "D-1", "Despatch date", "02/07/2024 15:00:00", "Carrier", "DPD", "Tracking number", "TRK1");
            pvx.Add("Despatch summary", "Salesorder number", "SO-9", "Despatch number", "D-0", "Despatch date", "01/07/2024 00:30:00", "Carrier", "DPD", "Tracking number", "TRK0");
            pvx.Add("Despatch summary", "Salesorder number", "SO-2", "Despatch number", "D-2", "Despatch date", "04/07/2024 09:15:00", "Carrier", "Royal Mail", "Tracking number", "TRK2");

            var orders = new ExportSalesOrders { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("orders.xml"), ApiCallDelay = 0, ExportItemTypes = true, ExportDespatchSummary = true };
            var despatches = new ExportDespatches { ConnectionPointer = orders.ConnectionPointer, OutputFile = Peoplevox.NewFile("despatches.xml"), ApiCallDelay = 0, CreatedSince = new DateTime(2024, 7, 1), ExportSalesOrders = true };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-sales-orders-and-despatches", null, orders, despatches);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Peoplevox.Records(orders.OutputFile);
            Assert.Equal(new[] { "SO-1", "SO-2" }, exported.Select(o => (string)o.Element("SalesOrderNumber")));
            var line = exported[0].Element("SalesOrderItems").Elements().Single();
            Assert.Equal("2", (string)line.Element("QuantityOrdered"));
            Assert.Equal("Blue mug", (string)line.Element("ItemTypes").Element("ItemType").Element("Name"));
            Assert.Equal("TRK2", (string)exported[1].Element("DespatchSummary").Element("Despatch").Element("Tracking_number"));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var sent = Peoplevox.Records(despatches.OutputFile);
            Assert.Equal(new[] { "D-1", "D-2" }, sent.Select(d => (string)d.Element("Despatch_number")));
            Assert.Equal("ann@example.com", (string)sent[0].Element("SalesOrder").Element("Email"));
            Assert.Equal(new DateTime(2024, 7, 4, 8, 15, 1, DateTimeKind.Utc).ToLocalTime(), ((ExportDespatches)run.Workflow.Tasks[1]).CreatedSince);

            orders.ConnectionPointer = Peoplevox.Connection("wrong-pass");
            run = WorkflowHost.SaveAndRun("peoplevox-export-sales-orders-refused", null, orders);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authentication failed"));

            despatches.Columns = new QuaberiaObject(QuaberiaObjectType.ListValue, new System.Collections.Generic.List<string> { "Despatch number", "Weight" });
            run = WorkflowHost.SaveAndRun("peoplevox-export-despatches-bad-column", null, despatches);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The column 'Weight' is not in the report."));
        }
    }
}
