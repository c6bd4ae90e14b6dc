using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DDTrackPlusApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DDTrackPlus.Enums;
using Quaberia.SAAS.DDTrackPlus.Model;
using Quaberia.SAAS.DDTrackPlus.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.DDTrackPlus.Tests
{
    public class DDTrackPlusTaskTests
    {
        static DDTrackPlusStandIn _supplier;
        static DDTrackPlusConnection SignedIn, WrongPassword;

        /// <summary>
        /// The stand-in as https://ddtrackplus.co.uk (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database, and the connections a user would have saved.
        /// </summary>
        static DDTrackPlusStandIn Start()
        {
            if (_supplier == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _supplier = new DDTrackPlusStandIn("dropship", "track-pass", "SUP01");
                SignedIn = Save(new DDTrackPlusConnection { Username = "dropship", Password = "track-pass", SupplierCode = "SUP01" });
                WrongPassword = Save(new DDTrackPlusConnection { Username = "dropship", Password = "guess", SupplierCode = "SUP01" });
            }
            _supplier.Reset();
            return _supplier;
        }

        static DDTrackPlusConnection Save(DDTrackPlusConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "DD Track+ " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string Line(JObject order, int index) => (string)order["OrderLines"][index]["OrderLineId"];

        [Fact]
        public void ExportOrdersWritesTheOrdersWithLinesInTheStatusAndAWrongPasswordIsRefused()
        {
            var supplier = Start();
            var first = supplier.AddOrder("PO-1", "Reid", ("MUG-1", 2), ("CUP-2", 1));
            supplier.AddOrder("PO-2", "Shaw", ("MUG-1", 1));
            var third = supplier.AddOrder("PO-3", "Kerr", ("PLATE-3", 4));
            first["OrderLines"][0]["Status"] = "Pending";
            third["OrderLines"][0]["Status"] = "Pending";
            var export = new ExportOrders { ConnectionPointer = new ConnectionPointer<DDTrackPlusConnection>(SignedIn), OrderStatus = OrderStatus.Pending, OutputFile = NewFile("ExportOrders", "orders.xml") };

            var run = WorkflowHost.SaveAndRun("ddtrackplus-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(new[] { "PO-1", "PO-3" }, orders.Select(o => (string)o.Element("OrderReference")));
            Assert.Equal(new[] { Line(first, 0) }, orders[0].Element("OrderLines").Elements("OrderLine").Select(l => (string)l.Element("OrderLineID")));
            Assert.Equal("4", (string)orders[1].Element("OrderLines").Element("OrderLine").Element("Quantity"));
            Assert.Equal("Kerr", (string)orders[1].Element("DeliveryName"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.StartsWith("Bearer ", supplier.Requests.Single(r => r.Path == "/api/GetPendingOrders").Headers["Authorization"]);

            // Any status other than the three named ones fetches the new orders.
            export.OrderStatus = OrderStatus.All;
            run = WorkflowHost.SaveAndRun("ddtrackplus-export-new-orders", null, export);
            Assert.Equal(new[] { "PO-1", "PO-2" }, Records(export.OutputFile).Select(o => (string)o.Element("OrderReference")));
            Assert.Equal("CUP-2", (string)Records(export.OutputFile)[0].Element("OrderLines").Element("OrderLine").Element("Sku"));

            export.ConnectionPointer = new ConnectionPointer<DDTrackPlusConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("ddtrackplus-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The username, password or supplier code is not correct"));
        }

        [Fact]
        public void ExportOrdersOfASandboxConnectionLogsOnToTheSandbox()
        {
            var supplier = Start();
            supplier.AddOrder("PO-1", "Reid", ("MUG-1", 2));
            var sandbox = Save(new DDTrackPlusConnection { Environment = EnvironmentType.Sandbox, Username = "dropship", Password = "track-pass", SupplierCode = "SUP01" });
            var export = new ExportOrders { ConnectionPointer = new ConnectionPointer<DDTrackPlusConnection>(sandbox), OrderStatus = OrderStatus.All, OutputFile = NewFile("ExportOrdersSandbox", "orders.xml") };

            var run = WorkflowHost.SaveAndRun("ddtrackplus-export-orders-sandbox", null, export);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            Assert.Equal(new[] { "PO-1" }, Records(export.OutputFile).Select(o => (string)o.Element("OrderReference")));
            Assert.Equal(new[] { "/api/demo/Logon", "/api/demo/GetNewOrders" }, supplier.Requests.Select(r => r.Path));
        }

        [Fact]
        public void ImportOrderStatusUpdatesMovesTheLinesAndFailsUnknownLinesAndRecordsWithoutAStatus()
        {
            var supplier = Start();
            var first = supplier.AddOrder("PO-1", "Reid", ("MUG-1", 2), ("CUP-2", 1));
            var second = supplier.AddOrder("PO-2", "Shaw", ("MUG-1", 1));
            var import = new ImportOrderStatusUpdates
            {
                ConnectionPointer = new ConnectionPointer<DDTrackPlusConnection>(SignedIn),
                InputFile = NewFile("ImportOrderStatusUpdates", "updates.xml", "<OrderStatusUpdates>" +
                    $"<OrderStatusUpdate><ExternalID>ORD-1</ExternalID><OrderLineID>{Line(first, 0)}</OrderLineID><Status>Despatched</Status></OrderStatusUpdate>" +
                    $"<OrderStatusUpdate><OrderLineID>{Line(second, 0)}</OrderLineID><Status>Processing</Status></OrderStatusUpdate>" +
                    "<OrderStatusUpdate><ExternalID>ORD-9</ExternalID><OrderLineID>9999-1</OrderLineID><Status>Pending</Status></OrderStatusUpdate>" +
                    $"<OrderStatusUpdate><OrderLineID>{Line(first, 1)}</OrderLineID></OrderStatusUpdate>" +
                    "</OrderStatusUpdates>"),
                SuccessFile = NewFile("ImportOrderStatusUpdates", "success.xml"),
                FailFile = NewFile("ImportOrderStatusUpdates", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ddtrackplus-import-order-status-updates", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Despatched", "New", "Processing" }, supplier.Lines.Select(l => (string)l["Status"]));
            Assert.Equal(new[] { Line(first, 0) }, supplier.Requests.Single(r => r.Path == "/api/SetOrderToDespatched").Json()["OrderLineIds"].Select(i => (string)i));
            Assert.Equal(new[] { Line(first, 0), Line(second, 0) }, Records(import.SuccessFile).Select(r => (string)r.Element("OrderLineID")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "9999-1", Line(first, 1) }, failed.Select(r => (string)r.Element("OrderLineID")));
            Assert.Equal("The order line '9999-1' was not found", (string)failed[0].Element("Errors").Element("Error").Element("Message"));
            Assert.Equal("You must provide the Status. The options are Pending, Processing and Despatched.", (string)failed[1].Element("Errors").Element("Error").Element("Message"));
            Assert.Contains("There was an error importing ORD-9: The order line '9999-1' was not found", run.Log.Errors);
            Assert.Equal(3, supplier.Requests.Count(r => r.Path.StartsWith("/api/SetOrderTo")));
        }
    }
}
