using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Quikflw.Objects;
using Quaberia.SAAS.Quikflw.Tasks;
using Quaberia.Tests.Shared;
using QuikflwApi;
using Xunit;

namespace Quaberia.SAAS.Quikflw.Tests
{
    /// <summary>
    /// Each task runs in a workflow against the Quikflw stand-in, as https://api.quikflw.com (an
    /// /etc/hosts name for 127.0.0.1), with the connections a user would save.
    /// </summary>
    public class QuikflwTaskTests
    {
        static QuikflwStandIn _api;
        static QuikflwConnection _valid, _wrongKey;

        static QuikflwStandIn Start()
        {
            if (_api == null)
            {
                _api = new QuikflwStandIn("key-1");
                WorkflowHost.InitDatabases();
                _valid = Save(new QuikflwConnection { ApiKey = "key-1" });
                _wrongKey = Save(new QuikflwConnection { ApiKey = "key-2" });
            }
            _api.Reset();
            return _api;
        }

        static QuikflwConnection Save(QuikflwConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Zigaflow " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static JObject Json(object value) => JObject.FromObject(value);

        static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void ImportProductsCreatesNewCodesUpdatesKnownOnesWithTheirLookupsAndFailsAnUnknownPriceList()
        {
            var api = Start();
            var vat = api.Add("taxcodes", Json(new { name = "VAT20" }));
            var sales = api.Add("accountcodes", Json(new { name = "Sales" }));
            var retail = api.Add("pricelist", Json(new { name = "Retail" }));
            var mug = api.Add("products", Json(new { product_code = "MUG", description = "Old mug" }));
            var folder = WorkflowHost.NewFolder("products");
            System.IO.File.WriteAllText(Path.Combine(folder, "products.xml"), @"<Products>
  <Product><ProductCode>MUG</ProductCode><Description>Blue mug</Description><Prices><Price><PriceList><Value>Retail</Value></PriceList><Price>9.5</Price><BreakPoint>1</BreakPoint></Price></Prices></Product>
  <Product><ProductCode>TEA</ProductCode><Description>Tea</Description><SalesTaxCode><Value>VAT20</Value></SalesTaxCode><SalesAccountCode><Value>Sales</Value></SalesAccountCode><Prices /></Product>
  <Product><ProductCode>POT</ProductCode><Prices><Price><PriceList><Value>Trade</Value></PriceList><Price>20</Price><BreakPoint>1</BreakPoint></Price></Prices></Product>
</Products>");
            var task = new ImportProducts
            {
                ConnectionPointer = new ConnectionPointer<QuikflwConnection>(_valid),
                InputFile = File(folder, "products.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("quikflw-import-products", null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "MUG", "TEA" }, api.Store["products"].Select(p => (string)p["product_code"]));
            Assert.Equal("Blue mug", (string)mug["description"]);
            Assert.Equal((string)retail["id"], (string)mug["additional_prices"][0]["price_list"]["id"]);
            Assert.Equal(9.5, (double)mug["additional_prices"][0]["price"]);
            var tea = api.Store["products"][1];
            Assert.Equal((string)vat["id"], (string)tea["sales_tax_code"]["id"]);
            Assert.Equal((string)sales["id"], (string)tea["sales_account_code"]["id"]);
            Assert.Single(api.Requests, r => r.Method == "PUT");
            Assert.Equal(new[] { "MUG", "TEA" }, Records(task.SuccessFile).Select(r => r.Element("ProductCode").Value));
            var failed = Records(task.FailFile);
            Assert.Equal("POT", failed.Single().Element("ProductCode").Value);
            Assert.Contains("does not exist on Zigaflow", failed[0].Descendants("Error").Single().Value);
        }

        [Fact]
        public void ExportQuotationsPagesThroughTheNewQuotationsOfAStatusWithTheirClientsAndFailsOnAnUnknownStatusOrAWrongKey()
        {
            var api = Start();
            var draft = api.Add("quotationstatuses", Json(new { name = "Draft" }));
            var accepted = api.Add("quotationstatuses", Json(new { name = "Accepted" }));
            var acme = api.Add("clients", Json(new { name = "Acme Ltd", town = "Leeds" }));
            api.Add("quotations", Json(new { number = 1, reference = "Q-1", status = new { id = accepted["id"], value = "Accepted" }, client = new { id = acme["id"] }, created = "2024-03-01T10:00:00", last_updated = "2024-03-02T10:00:00" }));
            api.Add("quotations", Json(new { number = 2, reference = "Q-2", status = new { id = draft["id"], value = "Draft" }, created = "2024-03-01T11:00:00", last_updated = "2024-03-01T11:00:00" }));
            api.Add("quotations", Json(new { number = 3, reference = "Q-3", status = new { id = accepted["id"], value = "Accepted" }, client = new { id = acme["id"] }, created = "2024-03-03T09:00:00", last_updated = "2024-03-04T09:00:00" }));
            var task = new ExportQuotations
            {
                ConnectionPointer = new ConnectionPointer<QuikflwConnection>(_valid),
                OutputFile = File(WorkflowHost.NewFolder("quotations"), "quotations.xml"),
                ExportSettings = new ExportSettings { ExportType = Quikflw.Objects.ExportTypeEnum.New, DateTimeCreated = new DateTime(2024, 3, 1) },
                ExportStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Accepted"),
                ExportClients = true,
                PageSize = 1
            };

            var run = WorkflowHost.SaveAndRun("quikflw-export-quotations", null, task);

            Assert.Equal(ResultCode.SuccessData, run.Workflow.Tasks[0].LastResult);
            var quotations = Records(task.OutputFile);
            Assert.Equal(new[] { "Q-1", "Q-3" }, quotations.Select(q => q.Element("Reference").Value));
            Assert.All(quotations, q => Assert.Equal("Acme Ltd", q.Element("Client").Element("Name").Value));
            Assert.Equal(new[] { "0", "1", "2" }, api.Requests.Where(r => r.Path == "/v1/quotations").Select(r => r.Query["skip"]));
            Assert.All(api.Requests.Where(r => r.Path == "/v1/quotations"), r => Assert.Equal("2024-03-01 00:00:00", r.Query["createdFrom"]));
            // The next run takes the quotations created from a second after the newest exported.
            Assert.Equal(new DateTime(2024, 3, 3, 9, 0, 1), ((ExportQuotations)run.Workflow.Tasks[0]).ExportSettings.DateTimeCreated);

            task.ExportStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Won");
            run = WorkflowHost.SaveAndRun("quikflw-export-quotations-unknown", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unable to find Zigaflow Quotation Status with name 'Won'"));

            task.ConnectionPointer = new ConnectionPointer<QuikflwConnection>(_wrongKey);
            run = WorkflowHost.SaveAndRun("quikflw-export-quotations-refused", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The API key is not valid."));
        }

        /// <summary>Cancels once the first page of quotations has been read, as a user's Cancel does mid-export.</summary>
        class CancelAfterFirstPage : Core.Interfaces.IProgress
        {
            public bool Cancelled { get { lock (_api.Requests) return _api.Requests.Any(r => r.Path == "/v1/quotations"); } set { } }
            public void Cancel() { }
            public void Complete() { }
            public void Update(int progress) { }
        }

        [Fact]
        public void ExportQuotationsCancelledAfterTheFirstPageKeepsTheSavedModifiedDate()
        {
            var api = Start();
            api.Add("quotations", Json(new { number = 1, reference = "Q-1", created = "2024-03-01T10:00:00", last_updated = "2024-03-05T10:00:00" }));
            api.Add("quotations", Json(new { number = 2, reference = "Q-2", created = "2024-03-01T11:00:00", last_updated = "2024-03-02T10:00:00" }));
            var task = new ExportQuotations
            {
                ConnectionPointer = new ConnectionPointer<QuikflwConnection>(_valid),
                OutputFile = File(WorkflowHost.NewFolder("quotations"), "quotations.xml"),
                ExportSettings = new ExportSettings { ExportType = Quikflw.Objects.ExportTypeEnum.Modified, DateTimeModified = new DateTime(2024, 3, 1) },
                PageSize = 1
            };

            Core.RunTime.RunWorkflow(WorkflowHost.Save("quikflw-export-quotations-cancelled", task), new CancelAfterFirstPage(), new MemoryLog());

            // Q-2, updated before Q-1 but on the page left unread, is still taken by the next run.
            Assert.Equal(new DateTime(2024, 3, 1), ((ExportQuotations)Core.RunTime.ActiveWorkflow.Tasks[0]).ExportSettings.DateTimeModified);
        }
    }
}
