using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MintsoftApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Mintsoft.Enums;
using Quaberia.SAAS.Mintsoft.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Mintsoft.Tests
{
    public class MintsoftTaskTests
    {
        static MintsoftStandIn _account;
        static MintsoftConnection SignedIn, WrongPassword, StaleKey;

        /// <summary>
        /// The stand-in as https://api.mintsoft.co.uk (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database and truth store, and the connections a user would have saved.
        /// </summary>
        static MintsoftStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new MintsoftStandIn("warehouse.user", "stock-pass");
                SignedIn = Save(new MintsoftConnection { Username = "warehouse.user", Password = "stock-pass" });
                WrongPassword = Save(new MintsoftConnection { Username = "warehouse.user", Password = "guess" });
                StaleKey = Save(new MintsoftConnection { Username = "warehouse.user", Password = "stock-pass", APIKey = "revoked-key", ExpiryDate = DateTime.Now.AddHours(12) });
            }
            _account.Reset();
            return _account;
        }

        static MintsoftConnection Save(MintsoftConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Mintsoft " + Guid.NewGuid().ToString("N").Substring(0, 6);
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

        static string[] Errors(XElement record) => record.Element("Errors").Elements("Error").Select(e => (string)e.Element("Message")).ToArray();

        static JObject Order(string number, JObject client, JObject warehouse, params string[] skus) => new JObject
        {
            ["OrderNumber"] = number, ["ClientId"] = client["ID"], ["WarehouseId"] = warehouse["ID"], ["LastName"] = "Reid", ["PostCode"] = "EH6 6AA",
            ["OrderItems"] = new JArray(skus.Select(s => new JObject { ["SKU"] = s, ["Quantity"] = 1 }))
        };

        [Fact]
        public void ImportOrdersSendsThemWithClientAndWarehousesMatchedAndFailsTheRestWithTheirReasons()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var bolt = account.AddClient("BOLT", "Bolt plc", "BLT");
            var main = account.AddWarehouse("MAIN", "Main");
            var north = account.AddWarehouse("NTH", "North");
            var import = new ImportOrders
            {
                ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn),
                InputFile = NewFile("ImportOrders", "orders.xml", "<Orders>" +
                    "<Order><ExternalID>ORD-1</ExternalID><OrderNumber>SO-1</OrderNumber><MatchClientOn>Code</MatchClientOn><Client><Code>ACME</Code></Client>" +
                    "<MatchWarehouseOn>Name</MatchWarehouseOn><Warehouse><Name>Main</Name></Warehouse><LastName>Reid</LastName>" +
                    "<Items><Item><SKU>MUG</SKU><QuantityOrdered>2</QuantityOrdered></Item><Item><SKU>CUP</SKU><QuantityOrdered>1</QuantityOrdered></Item></Items></Order>" +
                    $"<Order><ExternalID>ORD-2</ExternalID><OrderNumber>SO-2</OrderNumber><ClientID>{bolt["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID>" +
                    "<Items><Item><SKU>JUG</SKU><QuantityOrdered>3</QuantityOrdered><MatchWarehouseOn>Code</MatchWarehouseOn><Warehouse><Code>NTH</Code></Warehouse></Item></Items></Order>" +
                    "<Order><ExternalID>ORD-3</ExternalID><OrderNumber>SO-3</OrderNumber><MatchClientOn>Code</MatchClientOn><Client><Code>NOPE</Code></Client>" +
                    $"<WarehouseID>{main["ID"]}</WarehouseID><Items><Item><SKU>MUG</SKU><QuantityOrdered>1</QuantityOrdered></Item></Items></Order>" +
                    $"<Order><ExternalID>ORD-4</ExternalID><OrderNumber>SO-1</OrderNumber><ClientID>{acme["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID>" +
                    "<Items><Item><SKU>MUG</SKU><QuantityOrdered>1</QuantityOrdered></Item></Items></Order>" +
                    "</Orders>"),
                SuccessFile = NewFile("ImportOrders", "success.xml"),
                FailFile = NewFile("ImportOrders", "fail.xml")
            };

            var workflow = WorkflowHost.Save("mintsoft-import-orders", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = account.Store["orders"];
            Assert.Equal(new[] { "SO-1", "SO-2" }, orders.Select(o => (string)o["OrderNumber"]));
            Assert.Equal(new[] { (long)acme["ID"], (long)bolt["ID"] }, orders.Select(o => (long)o["ClientId"]));
            Assert.Equal(new[] { (long)main["ID"], (long)main["ID"] }, orders[0]["OrderItems"].Select(i => (long)i["WarehouseId"]));
            Assert.Equal(new[] { 2, 1 }, orders[0]["OrderItems"].Select(i => (int)i["Quantity"]));
            Assert.Equal((long)north["ID"], (long)orders[1]["OrderItems"][0]["WarehouseId"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(new[] { "ORD-1", "ORD-2" }, imported.Select(o => (string)o.Element("ExternalID")));
            Assert.Equal(orders.Select(o => (string)o["ID"]), imported.Select(o => (string)o.Element("ID")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "ORD-3", "ORD-4" }, failed.Select(o => (string)o.Element("ExternalID")));
            Assert.Equal("There was no Client found in Mintsoft matching the criteria, 'Code = \"NOPE\"'", Errors(failed[0]).Single());
            Assert.Equal("The Mintsoft API provided the following error, 'An order with OrderNumber 'SO-1' already exists for this client'.", Errors(failed[1]).Single());
            Assert.Equal(3, account.Requests.Count(r => r.Method == "PUT" && r.Path == "/api/Order"));

            // An order the workflow imported before is refused while Prevent Reprocessing is on, and
            // updated in place once it is off.
            File.WriteAllText((string)import.InputFile.Value, $"<Orders><Order><ExternalID>ORD-1</ExternalID><OrderNumber>SO-1</OrderNumber><ClientID>{acme["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID>" +
                "<Comments>Leave at the door</Comments><Items><Item><SKU>MUG</SKU><QuantityOrdered>5</QuantityOrdered></Item></Items></Order></Orders>");
            run = WorkflowHost.Run(workflow);
            Assert.Equal("Prevent Reprocessing is enabled and record with external ID, 'ORD-1', has already been imported.", Errors(Records(import.FailFile).Single()).Single());
            ((ImportOrders)run.Workflow.Tasks[0]).PreventReprocessing = false;
            SerializeHelper.Serialize(workflow, run.Workflow);
            run = WorkflowHost.Run(workflow);
            Assert.Single(Records(import.SuccessFile));
            Assert.Contains(account.Requests, r => r.Method == "POST" && r.Path == $"/api/Order/{orders[0]["ID"]}");
            Assert.Equal(2, account.Store["orders"].Count);
            Assert.Equal("Leave at the door", (string)orders[0]["Comments"]);
            Assert.Equal(5, (int)orders[0]["OrderItems"].Single()["Quantity"]);
        }

        [Fact]
        public void ImportOrdersGivesAnItemWithoutWarehouseTheOrdersWhenAnotherItemIsMatchedOnCode()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var main = account.AddWarehouse("MAIN", "Main");
            var north = account.AddWarehouse("NTH", "North");
            var import = new ImportOrders
            {
                ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn),
                InputFile = NewFile("ImportOrders", "orders.xml", $"<Orders><Order><ExternalID>ORD-5</ExternalID><OrderNumber>SO-5</OrderNumber><ClientID>{acme["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID>" +
                    "<Items><Item><SKU>JUG</SKU><QuantityOrdered>1</QuantityOrdered><MatchWarehouseOn>Code</MatchWarehouseOn><Warehouse><Code>NTH</Code></Warehouse></Item>" +
                    "<Item><SKU>MUG</SKU><QuantityOrdered>2</QuantityOrdered></Item></Items></Order></Orders>"),
                SuccessFile = NewFile("ImportOrders", "success.xml"),
                FailFile = NewFile("ImportOrders", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("mintsoft-import-orders-item-warehouses", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new long?[] { (long)north["ID"], (long)main["ID"] }, account.Store["orders"].Single()["OrderItems"].Select(i => (long?)i["WarehouseId"]));
        }

        [Fact]
        public void ExportOrdersTakesThoseModifiedSinceTheLastRunOrAClientsAllAndAWrongPasswordIsRefused()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var bolt = account.AddClient("BOLT", "Bolt plc", "BLT");
            var main = account.AddWarehouse("MAIN", "Main");
            var now = DateTime.Now;
            account.AddOrder(Order("SO-1", acme, main, "MUG"), now.AddDays(-3));
            account.AddOrder(Order("SO-2", bolt, main, "CUP", "JUG"), now.AddHours(-2));
            // Over two pages of 100, each order one second after the one before up to the newest.
            for (var i = 1; i < 100; i++) account.AddOrder(Order("SO-2-" + i, bolt, main, "MUG"), now.AddMinutes(-1).AddSeconds(i - 100));
            var newest = account.AddOrder(Order("SO-3", acme, main, "JUG"), now.AddMinutes(-1));
            var export = new ExportOrders { ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn), OutputFile = NewFile("ExportOrders", "orders.xml"), DateModified = now.AddDays(-1) };

            var run = WorkflowHost.SaveAndRun("mintsoft-export-orders", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var orders = Records(export.OutputFile);
            Assert.Equal(101, orders.Length);
            Assert.Equal(new[] { "SO-2", "SO-3" }, new[] { orders[0], orders[100] }.Select(o => (string)o.Element("OrderNumber")));
            Assert.Equal(new[] { "CUP", "JUG" }, orders[0].Element("Items").Elements("Item").Select(i => (string)i.Element("SKU")));
            Assert.Equal((string)newest["ID"], (string)orders[100].Element("ID"));
            // The next run takes what changed after the newest change exported.
            Assert.Equal(DateTime.Parse((string)newest["LastUpdated"]).AddSeconds(1), ((ExportOrders)run.Workflow.Tasks[0]).DateModified);

            export.OrderExportType = OrdersExportType.All;
            export.ClientID = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)acme["ID"]);
            run = WorkflowHost.SaveAndRun("mintsoft-export-orders-client", null, export);
            Assert.Equal(new[] { "SO-1", "SO-3" }, Records(export.OutputFile).Select(o => (string)o.Element("OrderNumber")));
            Assert.Contains(account.Requests, r => r.Path == "/api/Order/List" && r.Query["ClientId"] == (string)acme["ID"] && r.Query["SinceLastUpdated"] == null && r.Query["PageNo"] == "2");

            export.ConnectionPointer = new ConnectionPointer<MintsoftConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("mintsoft-export-orders-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to connect to Mintsoft") && e.Contains("Invalid username or password"));
        }

        [Fact]
        public void ImportASNsSendsThemWithTheirSupplierFoundByCodeOrNameAndFailsTheRestWithTheirReasons()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var main = account.AddWarehouse("MAIN", "Main");
            account.AddSupplier("SUP-1", "Clay Works");
            var glass = account.AddSupplier("SUP-2", "Glass House");
            var import = new ImportASNs
            {
                ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn),
                InputFile = NewFile("ImportASNs", "asns.xml", "<ASNs>" +
                    "<ASN><ExternalID>GI-1</ExternalID><PurchaseOrderReference>PO-1</PurchaseOrderReference><MatchClientOn>Name</MatchClientOn><Client><Name>Acme Ltd</Name></Client>" +
                    "<MatchWarehouseOn>Code</MatchWarehouseOn><Warehouse><Code>MAIN</Code></Warehouse><MatchProductSupplierOn>Code</MatchProductSupplierOn><ProductSupplier><Code>SUP-2</Code></ProductSupplier>" +
                    "<Items><Item><SKU>GLASS</SKU><Quantity>24</Quantity></Item><Item><SKU>JAR</SKU><Quantity>6</Quantity></Item></Items></ASN>" +
                    $"<ASN><ExternalID>GI-2</ExternalID><PurchaseOrderReference>PO-2</PurchaseOrderReference><ClientID>{acme["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID>" +
                    "<MatchProductSupplierOn>Name</MatchProductSupplierOn><ProductSupplier><Name>Glass House</Name></ProductSupplier><Items><Item><SKU>VASE</SKU><Quantity>2</Quantity></Item></Items></ASN>" +
                    $"<ASN><ExternalID>GI-3</ExternalID><PurchaseOrderReference>PO-3</PurchaseOrderReference><ClientID>{acme["ID"]}</ClientID><Items><Item><SKU>MUG</SKU><Quantity>1</Quantity></Item></Items></ASN>" +
                    $"<ASN><ExternalID>GI-4</ExternalID><PurchaseOrderReference>PO-4</PurchaseOrderReference><ClientID>{acme["ID"]}</ClientID><WarehouseID>{main["ID"]}</WarehouseID><Items><Item><SKU>MUG</SKU><Quantity>0</Quantity></Item></Items></ASN>" +
                    "</ASNs>"),
                SuccessFile = NewFile("ImportASNs", "success.xml"),
                FailFile = NewFile("ImportASNs", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("mintsoft-import-asns", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var asns = account.Store["asns"];
            Assert.Equal(new[] { "PO-1", "PO-2" }, asns.Select(a => (string)a["POReference"]));
            Assert.All(asns, a => Assert.Equal((long)glass["ID"], (long)a["ProductSupplierId"]));
            Assert.All(asns, a => Assert.Equal((long)acme["ID"], (long)a["ClientId"]));
            Assert.Equal((long)main["ID"], (long)asns[0]["WarehouseId"]);
            Assert.Equal(new[] { "GLASS", "JAR" }, asns[0]["Items"].Select(i => (string)i["SKU"]));
            Assert.Equal(asns.Select(a => (string)a["ID"]), Records(import.SuccessFile).Select(a => (string)a.Element("ID")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "GI-3", "GI-4" }, failed.Select(a => (string)a.Element("ExternalID")));
            Assert.StartsWith("WarehouseID is a required field for creating an ASN.", Errors(failed[0]).Single());
            Assert.Equal("The Mintsoft API provided the following error, 'The quantity of item 'MUG' must be greater than 0'.", Errors(failed[1]).Single());
            Assert.Equal(2, account.Requests.Count(r => r.Path == "/api/Product/Suppliers"));

            import.ConnectionPointer = new ConnectionPointer<MintsoftConnection>(StaleKey);
            run = WorkflowHost.SaveAndRun("mintsoft-import-asns-stale-key", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authorization has been denied for this request."));
            Assert.Equal(2, account.Store["asns"].Count);
        }

        [Fact]
        public void ExportASNsWritesThemWithTheirItemsFilteredByStatusAndWithoutAConnectionFails()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var main = account.AddWarehouse("MAIN", "Main");
            JObject Asn(string reference, int status, params string[] skus) => new JObject
            {
                ["POReference"] = reference, ["ClientId"] = acme["ID"], ["WarehouseId"] = main["ID"], ["ASNStatusId"] = status,
                ["Items"] = new JArray(skus.Select(s => new JObject { ["SKU"] = s, ["Quantity"] = 10 }))
            };
            account.AddAsn(Asn("PO-1", 1, "MUG"));
            account.AddAsn(Asn("PO-2", 2, "CUP", "JUG"));
            account.AddAsn(Asn("PO-3", 2, "JAR"));
            var export = new ExportASNs
            {
                ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn), OutputFile = NewFile("ExportASNs", "asns.xml"),
                ASNStatusID = new QuaberiaObject(QuaberiaObjectType.StaticValue, "2")
            };

            var run = WorkflowHost.SaveAndRun("mintsoft-export-asns", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var asns = Records(export.OutputFile);
            Assert.Equal(new[] { "PO-2", "PO-3" }, asns.Select(a => (string)a.Element("PurchaseOrderReference")));
            Assert.Equal(new[] { "CUP", "JUG" }, asns[0].Element("Items").Elements("Item").Select(i => (string)i.Element("SKU")));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);

            export.ConnectionPointer = new ConnectionPointer<MintsoftConnection>();
            run = WorkflowHost.SaveAndRun("mintsoft-export-asns-no-connection", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("No connection to Mintsoft has been selected in the task settings.", run.Log.Errors);
        }

        [Fact]
        public void ExportInvoicesTakesThoseSinceTheLastRunWithTheirClientsAndAStaleKeyIsRefused()
        {
            var account = Start();
            var acme = account.AddClient("ACME", "Acme Ltd", "ACM");
            var bolt = account.AddClient("BOLT", "Bolt plc", "BLT");
            var now = DateTime.Now;
            account.AddInvoice((long)acme["ID"], "INV-1", now.AddDays(-3), 10.5, 4);
            account.AddInvoice((long)bolt["ID"], "INV-2", now.AddHours(-2), 7.25, 3.5);
            // Over two pages of 100, the last one second after the one before.
            for (var i = 1; i < 99; i++) account.AddInvoice((long)bolt["ID"], "INV-2-" + i, now.AddHours(-1), 1, 1);
            account.AddInvoice((long)acme["ID"], "INV-3", now.AddMinutes(-10), 1, 2);
            var newest = account.AddInvoice((long)bolt["ID"], "INV-4", now.AddMinutes(-10).AddSeconds(1), 1, 2);
            var export = new ExportInvoices { ConnectionPointer = new ConnectionPointer<MintsoftConnection>(SignedIn), OutputFile = NewFile("ExportInvoices", "invoices.xml"), ExportClient = true, DateCreated = now.AddDays(-1) };

            var run = WorkflowHost.SaveAndRun("mintsoft-export-invoices", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var invoices = Records(export.OutputFile);
            Assert.Equal(new[] { "INV-2", "INV-3", "INV-4" }, new[] { invoices[0], invoices[99], invoices[100] }.Select(i => (string)i.Element("Name")));
            Assert.Equal(new[] { "Bolt plc", "Acme Ltd" }, new[] { invoices[0], invoices[99] }.Select(i => (string)i.Element("Client").Element("Name")));
            Assert.Equal("7.25", (string)invoices[0].Element("PickingCost"));
            Assert.Equal(DateTime.Parse((string)newest["Date"]).AddSeconds(1), ((ExportInvoices)run.Workflow.Tasks[0]).DateCreated);

            export.ConnectionPointer = new ConnectionPointer<MintsoftConnection>(StaleKey);
            run = WorkflowHost.SaveAndRun("mintsoft-export-invoices-stale-key", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authorization has been denied for this request."));
        }
    }
}
