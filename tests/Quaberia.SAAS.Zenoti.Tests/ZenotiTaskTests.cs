using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Objects;
using Quaberia.SAAS.Zenoti.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using ZenotiApi;

namespace Quaberia.SAAS.Zenoti.Tests
{
    /// <summary>
    /// Each export runs in a workflow against the Zenoti stand-in, as https://api.zenoti.com (an
    /// /etc/hosts name for 127.0.0.1), with the connections a user would save.
    /// </summary>
    public class ZenotiTaskTests
    {
        static ZenotiStandIn _api;
        static ZenotiConnection _valid, _wrongPassword;

        static ZenotiStandIn Start()
        {
            if (_api == null)
            {
                _api = new ZenotiStandIn("demo", "ann", "s3cret");
                WorkflowHost.InitDatabases();
                _valid = Save(new ZenotiConnection { AccountName = "demo", Username = "ann", Password = "s3cret" });
                _wrongPassword = Save(new ZenotiConnection { AccountName = "demo", Username = "ann", Password = "guess" });
            }
            _api.Reset();
            _api.Store["centers"].Add(JObject.FromObject(new { id = "c-1", code = "LDS", name = "Leeds", display_name = "Leeds Spa", catalog_enabled = true }));
            _api.Store["centers"].Add(JObject.FromObject(new { id = "c-2", code = "YRK", name = "York", display_name = "York Spa", catalog_enabled = false }));
            return _api;
        }

        static ZenotiConnection Save(ZenotiConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Zenoti " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        /// <summary>Runs the export on the connection; returns the result, the records written and the log.</summary>
        static (ResultCode Result, XElement[] Records, MemoryLog Log) Export<T>(BaseExportTask<T> task, ZenotiConnection connection) where T : new()
        {
            task.ConnectionPointer = new ConnectionPointer<ZenotiConnection>(connection);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, System.IO.Path.Combine(WorkflowHost.NewFolder(task.Name), "output.xml"));
            var run = WorkflowHost.SaveAndRun("zenoti-" + task.Name, null, task);
            var file = (string)task.OutputFile.Value;
            return (run.Workflow.Tasks[0].LastResult, System.IO.File.Exists(file) ? XElement.Load(file).Elements().ToArray() : new XElement[0], run.Log);
        }

        [Fact]
        public void ExportCentersListsAllOrTheCatalogEnabledCentersAndAWrongPasswordIsRefused()
        {
            var api = Start();

            var all = Export(new ExportCenters(), _valid);
            Assert.Equal(ResultCode.Success, all.Result);
            Assert.Equal(new[] { "Leeds", "York" }, all.Records.Select(r => r.Element("Name").Value));
            Assert.Equal("LDS", all.Records[0].Element("Code").Value);

            var enabled = Export(new ExportCenters { ExportCatalogEnabledCenters = true }, _valid);
            Assert.Equal(new[] { "Leeds" }, enabled.Records.Select(r => r.Element("Name").Value));
            Assert.Contains(api.Requests, r => r.Path == "/v1/centers" && r.Query["catalog_enabled"] == "true");

            var refused = Export(new ExportCenters(), _wrongPassword);
            Assert.Equal(ResultCode.ConnectionFailed, refused.Result);
            Assert.Contains(refused.Log.Errors, e => e.Contains("Failed to connect to Zenoti"));
        }

        [Fact]
        public void ExportSalesTakesTheClosedSalesOfTheNamedCentersInTheDatesSkipsAnUnknownCenterAndFailsOnABadDate()
        {
            var api = Start();
            api.Store["sales"].Add(JObject.FromObject(new { invoice_no = "I-1", sold_on = "2024-03-01T10:00:00", status = 2, center = new { center_code = "LDS", center_name = "Leeds" }, item = new { type = 0, name = "Massage", code = "MSG" }, final_sale_price = 40.5 }));
            api.Store["sales"].Add(JObject.FromObject(new { invoice_no = "I-2", sold_on = "2024-03-02T11:00:00", status = 2, center = new { center_code = "YRK", center_name = "York" }, item = new { type = 1, name = "Oil", code = "OIL" }, final_sale_price = 12 }));
            api.Store["sales"].Add(JObject.FromObject(new { invoice_no = "I-3", sold_on = "2024-03-02T12:00:00", status = 3, center = new { center_code = "LDS", center_name = "Leeds" }, item = new { type = 0, name = "Facial", code = "FAC" } }));
            api.Store["sales"].Add(JObject.FromObject(new { invoice_no = "I-4", sold_on = "2024-04-01T12:00:00", status = 2, center = new { center_code = "LDS", center_name = "Leeds" }, item = new { type = 0, name = "Facial", code = "FAC" } }));

            var sales = Export(new ExportSales { Centers = Text("Leeds,c-2,Nowhere"), StartDate = Text("2024-03-01"), EndDate = Text("2024-03-02"), InvoiceStatus = Model.InvoiceStatusEnum.Closed }, _valid);

            Assert.Equal(ResultCode.Success, sales.Result);
            Assert.Equal(new[] { "I-1", "I-2" }, sales.Records.Select(r => r.Element("InvoiceNo").Value));
            Assert.Equal("40.5", sales.Records[0].Element("FinalSalePrice").Value);
            Assert.Equal("York", sales.Records[1].Element("Center").Element("CenterName").Value);
            Assert.Contains(sales.Log.Errors, e => e.Contains("'Nowhere' was not found"));
            Assert.Equal(new[] { "c-1", "c-2" }, api.Requests.Where(r => r.Path == "/v1/sales/salesreport").Select(r => r.Query["center_id"]));

            var badDate = Export(new ExportSales { StartDate = Text("not a date") }, _valid);
            Assert.Equal(ResultCode.Fail, badDate.Result);
            Assert.Contains(badDate.Log.Errors, e => e.Contains("'not a date' specified for the Start Date setting is invalid"));
        }

        [Fact]
        public void ExportStockTakesEachCentersLevelsAsOfTheInventoryDateAndFailsOnABadDate()
        {
            var api = Start();
            api.Store["stock"].Add(JObject.FromObject(new { center_code = "LDS", product_code = "OIL", product_name = "Oil", date = "2024-03-01T00:00:00", total_quantity = 5 }));
            api.Store["stock"].Add(JObject.FromObject(new { center_code = "LDS", product_code = "OIL", product_name = "Oil", date = "2024-03-05T00:00:00", total_quantity = 3 }));
            api.Store["stock"].Add(JObject.FromObject(new { center_code = "YRK", product_code = "CRM", product_name = "Cream", date = "2024-02-01T00:00:00", total_quantity = 7.5 }));

            var stock = Export(new ExportStock { InventoryDate = Text("2024-03-04") }, _valid);

            Assert.Equal(ResultCode.Success, stock.Result);
            Assert.Equal(new[] { "OIL:5", "CRM:7.5" }, stock.Records.Select(r => r.Element("ProductCode").Value + ":" + r.Element("TotalQuantity").Value));
            Assert.All(api.Requests.Where(r => r.Path == "/v1/inventory/stock"), r => Assert.Equal("2024-03-04 00:00:00", r.Query["inventory_date"]));

            var failed = Export(new ExportStock { InventoryDate = Text("soon") }, _valid);
            Assert.Equal(ResultCode.Fail, failed.Result);
            Assert.Contains(failed.Log.Errors, e => e.Contains("'soon' specified for the Inventory Date setting is invalid"));
        }
    }
}
