using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ProSKU.Tasks;
using Quaberia.Tests.Shared;
using ProSKUApi;
using Xunit;

namespace Quaberia.SAAS.ProSKU.Tests
{
    public class ProSKUTaskTests
    {
        static ProSKUStandIn _warehouse;
        static ProSKUConnection Company, WrongReference;

        /// <summary>
        /// The stand-in as https://api.prosku.com (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database, and the connections a user would have saved.
        /// </summary>
        static ProSKUStandIn Start()
        {
            if (_warehouse == null)
            {
                WorkflowHost.InitDatabases();
                _warehouse = new ProSKUStandIn("QUAY-01");
                Company = Save(new ProSKUConnection { CompanyReference = "QUAY-01" });
                WrongReference = Save(new ProSKUConnection { CompanyReference = "QUAY-99" });
            }
            _warehouse.Reset();
            return _warehouse;
        }

        static ProSKUConnection Save(ProSKUConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "ProSKU " + Guid.NewGuid().ToString("N").Substring(0, 6);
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

        static T Import<T>(T task, string input) where T : ProSKUBaseImport
        {
            task.ConnectionPointer = new ConnectionPointer<ProSKUConnection>(Company);
            task.InputFile = NewFile(task.Name, "input.xml", input);
            task.SuccessFile = NewFile(task.Name, "success.xml");
            task.FailFile = NewFile(task.Name, "fail.xml");
            return task;
        }

        static T Export<T>(T task) where T : ProSKUBaseExport
        {
            task.ConnectionPointer = new ConnectionPointer<ProSKUConnection>(Company);
            task.OutputFile = NewFile(task.Name, "output.xml");
            return task;
        }

        static XElement Load(QuaberiaObject file) => XElement.Load((string)file.Value);

        /// <summary>Now, to the second, as the warehouse writes its times.</summary>
        static DateTime Now()
        {
            var now = DateTime.Now;
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }

        /// <summary>The task run with the wrong company reference: the connection test refuses it and nothing is sent.</summary>
        static void RefusedWithTheWrongReference(ProSKUBase task, ProSKUStandIn warehouse)
        {
            task.ConnectionPointer = new ConnectionPointer<ProSKUConnection>(WrongReference);
            warehouse.Requests.Clear();
            var run = WorkflowHost.SaveAndRun("prosku-refused-" + task.GetType().Name, null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The company reference 'QUAY-99' is not recognised"));
            Assert.Equal(new[] { "/test" }, warehouse.Requests.Select(r => r.Path));
        }

        [Fact]
        public void ImportProductsSendsEachLineAsAProductAndExportStockReadsWhatTheWarehouseHolds()
        {
            var warehouse = Start();
            warehouse.AddProduct("MUG-1", "Mug", 5);
            var import = Import(new ImportProducts(), "<products>" +
                "<product><product_lines><product_line><product_code>MUG-1</product_code><description>Blue mug</description></product_line>" +
                "<product_line><product_code>CUP-2</product_code><description>Cup</description></product_line></product_lines></product>" +
                "<product><product_lines><product_line><description>No code</description></product_line></product_lines></product></products>");
            var mugStock = Export(new ExportStock { ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "MUG-1") });
            var cupStock = Export(new ExportStock { ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "CUP-2") });

            var run = WorkflowHost.SaveAndRun("prosku-products", null, import, mugStock, cupStock);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "MUG-1:Blue mug:5", "CUP-2:Cup:0" }, warehouse.Store["products"].Select(p => $"{p["product_code"]}:{p["description"]}:{p["on_hand"]}"));
            // Each request carries one line, wrapped in product and product_lines.
            var sent = warehouse.Requests.Where(r => r.Method == "POST").Select(r => XElement.Load(new MemoryStream(r.Body))).ToList();
            Assert.Equal(3, sent.Count);
            Assert.All(sent, p => Assert.Single(p.Element("product_lines").Elements("product_line")));
            var imported = Load(import.SuccessFile).Elements("product").Select(p => p.Element("product_lines").Element("product_line")).ToList();
            Assert.Equal(new[] { "MUG-1", "CUP-2" }, imported.Select(l => (string)l.Element("product_code")));
            Assert.Equal(new[] { "Success", "Success" }, imported.Select(l => (string)l.Element("APIResponse").Element("status")));
            var failed = Load(import.FailFile).Elements("product").Single().Element("product_lines").Element("product_line");
            Assert.Equal("No code", (string)failed.Element("description"));
            Assert.Equal("product_code is required", (string)failed.Element("APIResponse").Element("message"));
            Assert.Equal(3, run.Workflow.Tasks[0].InCount);
            Assert.Equal(new[] { 2, 1 }, new[] { run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount });
            Assert.Equal("5", (string)Load(mugStock.OutputFile).Element("on_hand"));
            Assert.Equal("0", (string)Load(cupStock.OutputFile).Element("available"));

            // A product the warehouse does not know is answered 404.
            var unknown = Export(new ExportStock { ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "NOPE") });
            run = WorkflowHost.SaveAndRun("prosku-stock-unknown", null, unknown);
            Assert.Equal(ResultCode.Break, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("404"));

            RefusedWithTheWrongReference(import, warehouse);
            Assert.Equal(2, warehouse.Store["products"].Count);
        }

        [Fact]
        public void ImportOrdersAllocatesStockAndExportDespatchesTakesTheNotesConfirmedSinceTheLastOne()
        {
            var warehouse = Start();
            warehouse.AddProduct("MUG-1", "Mug", 10);
            warehouse.AddProduct("CUP-2", "Cup", 4);
            var import = Import(new ImportOrders(), "<orders>" +
                "<order><order_reference>SO-1</order_reference><name>Reid</name><lines><line><product_code>MUG-1</product_code><quantity>2</quantity></line><line><product_code>CUP-2</product_code><quantity>1</quantity></line></lines></order>" +
                "<order><order_reference>SO-2</order_reference><name>Shaw</name><lines><line><product_code>MUG-1</product_code><quantity>3</quantity></line></lines></order>" +
                "<order><order_reference>SO-3</order_reference><name>Kerr</name><lines><line><product_code>NOPE</product_code><quantity>1</quantity></line></lines></order></orders>");
            var stock = Export(new ExportStock { ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "MUG-1") });

            var run = WorkflowHost.SaveAndRun("prosku-orders", null, import, stock);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var orders = warehouse.Store["orders"];
            Assert.Equal(new[] { "SO-1:Reid:2", "SO-2:Shaw:1" }, orders.Select(o => $"{o["order_reference"]}:{o["name"]}:{o["lines"].Count()}"));
            Assert.Equal(new[] { "SO-1", "SO-2" }, Load(import.SuccessFile).Elements("order").Select(o => (string)o.Element("APIResponse").Element("order_reference")));
            Assert.Equal((string)orders[1]["id"], (string)Load(import.SuccessFile).Elements("order").Last().Element("APIResponse").Element("id"));
            var failed = Load(import.FailFile).Elements("order").Single();
            Assert.Equal("SO-3", (string)failed.Element("order_reference"));
            Assert.Equal("Product 'NOPE' was not found", (string)failed.Element("APIResponse").Element("message"));
            Assert.Equal(new[] { "10", "5", "5" }, new[] { "on_hand", "allocated", "available" }.Select(f => (string)Load(stock.OutputFile).Element(f)));

            var now = Now();
            warehouse.Despatch("SO-1", now.AddHours(-2));
            warehouse.Despatch("SO-2", now.AddHours(-1));
            var export = Export(new ExportDespatches { ExportDate = now.AddHours(-3) });
            var workflow = WorkflowHost.Save("prosku-despatches", export);
            run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var notes = Load(export.OutputFile).Element("Despatch_notes").Elements("Despatch_note").ToList();
            Assert.Equal(new[] { "SO-1", "SO-2" }, notes.Select(n => (string)n.Element("order_reference")));
            Assert.Equal(new[] { "MUG-1:2", "CUP-2:1" }, notes[0].Element("lines").Elements("line").Select(l => $"{l.Element("product_code")?.Value}:{l.Element("quantity")?.Value}"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(now.AddHours(-1), ((ExportDespatches)run.Workflow.Tasks[0]).ExportDate);
            Assert.Equal(5, (int)warehouse.Store["products"][0]["on_hand"]);

            // The next run asks from the last note's time: nothing newer, and the date stays.
            run = WorkflowHost.Run(workflow);
            Assert.Equal(now.AddHours(-1).ToString("yyyy/MM/dd HH:mm:ss"), warehouse.Requests.Last().Query["from_date"]);
            Assert.Empty(Load(export.OutputFile).Element("Despatch_notes").Elements());
            Assert.Equal(now.AddHours(-1), ((ExportDespatches)run.Workflow.Tasks[0]).ExportDate);

            RefusedWithTheWrongReference(import, warehouse);
            RefusedWithTheWrongReference(export, warehouse);
            Assert.Equal(2, warehouse.Store["orders"].Count);
        }

        [Fact]
        public void ImportPreReceiptsSendsTheExpectedDeliveriesAndExportReceiptsTakesThoseProcessedSince()
        {
            var warehouse = Start();
            warehouse.AddProduct("MUG-1", "Mug", 1);
            warehouse.AddProduct("CUP-2", "Cup", 0);
            var import = Import(new ImportPreReceipts(), "<pre_receipts>" +
                "<pre_receipt><reference>PR-1</reference><supplier>Potter</supplier><lines><line><product_code>MUG-1</product_code><quantity>12</quantity></line><line><product_code>CUP-2</product_code><quantity>6</quantity></line></lines></pre_receipt>" +
                "<pre_receipt><reference>PR-2</reference><supplier>Kiln</supplier><lines><line><product_code>CUP-2</product_code><quantity>24</quantity></line></lines></pre_receipt>" +
                "<pre_receipt><reference>PR-3</reference><supplier>Kiln</supplier><lines><line><product_code>CUP-2</product_code><quantity>0</quantity></line></lines></pre_receipt></pre_receipts>");

            var run = WorkflowHost.SaveAndRun("prosku-pre-receipts", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "PR-1:Potter:Expected", "PR-2:Kiln:Expected" }, warehouse.Store["pre_receipts"].Select(p => $"{p["reference"]}:{p["supplier"]}:{p["status"]}"));
            Assert.Equal(new[] { "PR-1", "PR-2" }, Load(import.SuccessFile).Elements("pre_receipt").Select(p => (string)p.Element("APIResponse").Element("reference")));
            var failed = Load(import.FailFile).Elements("pre_receipt").Single();
            Assert.Equal("PR-3", (string)failed.Element("reference"));
            Assert.Equal("The quantity of 'CUP-2' must be a whole number above 0", (string)failed.Element("APIResponse").Element("message"));

            var now = Now();
            warehouse.Receive("PR-1", now.AddHours(-2));
            warehouse.Receive("PR-2", now.AddHours(-1));
            var export = Export(new ExportReceipts { ExportDate = now.AddHours(-3) });
            // Run on a German machine: from_date is still sent as yyyy/MM/dd HH:mm:ss.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            run = WorkflowHost.SaveAndRun("prosku-receipts", null, export);
            System.Globalization.CultureInfo.CurrentCulture = culture;

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("/receipts/get_processed", warehouse.Requests.Last().Path);
            var receipts = Load(export.OutputFile).Element("receipts").Elements("receipt").ToList();
            Assert.Equal(new[] { "PR-1", "PR-2" }, receipts.Select(r => (string)r.Element("reference")));
            Assert.Equal(new[] { "MUG-1:12", "CUP-2:6" }, receipts[0].Element("lines").Elements("line").Select(l => $"{l.Element("product_code")?.Value}:{l.Element("quantity")?.Value}"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(now.AddHours(-1), ((ExportReceipts)run.Workflow.Tasks[0]).ExportDate);
            Assert.Equal(new[] { 13, 30 }, warehouse.Store["products"].Select(p => (int)p["on_hand"]));

            RefusedWithTheWrongReference(import, warehouse);
            RefusedWithTheWrongReference(export, warehouse);
            Assert.Equal(2, warehouse.Store["pre_receipts"].Count);
        }

        [Fact]
        public void ExportAdjustmentsAndStockChangesTakeWhatChangedSinceTheExportDateAndMoveItOn()
        {
            var warehouse = Start();
            warehouse.AddProduct("MUG-1", "Mug", 10);
            warehouse.AddProduct("CUP-2", "Cup", 10);
            var now = Now();
            warehouse.Adjust("MUG-1", -1, "Damaged", now.AddHours(-3));
            warehouse.Adjust("MUG-1", 4, "Stock count", now.AddHours(-2));
            warehouse.Adjust("CUP-2", -2, "Damaged", now.AddMinutes(-90));
            var adjustments = Export(new ExportAdjustments { ExportDate = now.AddMinutes(-150) });
            var changes = Export(new ExportStockChanges { ExportDate = now.AddMinutes(-150) });

            var run = WorkflowHost.SaveAndRun("prosku-adjustments", null, adjustments, changes);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var adjusted = Load(adjustments.OutputFile);
            Assert.Equal(new[] { "MUG-1:4:Stock count", "CUP-2:-2:Damaged" }, adjusted.Element("adjustments").Elements("adjustment").Select(a => $"{a.Element("product_code")?.Value}:{a.Element("quantity")?.Value}:{a.Element("reason")?.Value}"));
            Assert.Equal(now.AddMinutes(-90), ((ExportAdjustments)run.Workflow.Tasks[0]).ExportDate);
            var changed = Load(changes.OutputFile).Element("stock_changes").Elements("stock_change").ToList();
            Assert.Equal(new[] { "MUG-1:4", "CUP-2:-2" }, changed.Select(c => $"{c.Element("product_code")?.Value}:{c.Element("quantity")?.Value}"));
            Assert.Equal(now.AddMinutes(-90), ((ExportStockChanges)run.Workflow.Tasks[1]).ExportDate);
            Assert.Equal(new[] { 13, 8 }, warehouse.Store["products"].Select(p => (int)p["on_hand"]));

            RefusedWithTheWrongReference(adjustments, warehouse);
            RefusedWithTheWrongReference(changes, warehouse);
        }
    }
}
