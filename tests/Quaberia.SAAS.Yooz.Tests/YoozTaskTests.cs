using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Model;
using Quaberia.SAAS.Yooz.Objects;
using Quaberia.SAAS.Yooz.Tasks;
using Quaberia.Tests.Shared;
using YoozApi;
using Xunit;

namespace Quaberia.SAAS.Yooz.Tests
{
    /// <summary>
    /// Each task runs in a workflow against the Yooz stand-in, reached through the connection's URL,
    /// with the connections a user would save (one per organisation).
    /// </summary>
    public class YoozTaskTests
    {
        static YoozStandIn _api;

        static YoozStandIn Start()
        {
            if (_api == null)
            {
                _api = new YoozStandIn("app-1", "ap@example.com", "secret");
                WorkflowHost.InitDatabases(true);
            }
            _api.Reset();
            _api.AddOrgUnit("ACME");
            _api.AddOrgUnit("BETA");
            return _api;
        }

        static ConnectionPointer<YoozConnection> Connection(string orgCode, string password = "secret")
        {
            var connection = new YoozConnection
            {
                BaseUrl = _api.Url, ApplicationId = "app-1", Username = "ap@example.com", Password = password,
                Organisation = new OrganisationalUnit { Code = orgCode }
            };
            using (var service = new ConnectionService())
            {
                connection.Title = "Yooz " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<YoozConnection>(connection);
        }

        static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        [Fact]
        public void ExportFilesDownloadsTheNewFilesOfTheOrganisationAndMarksThemAndRefusesAFilterWithoutOrganisationOrAWrongPassword()
        {
            var api = Start();
            api.AddExportFile("ACME", "AP", "inv-1.csv", "INV-1;100.00");
            api.AddExportFile("ACME", "AP", "inv-2.csv", "INV-2;250.00");
            api.AddExportFile("ACME", "AP", "old.csv", "OLD", alreadyDownloaded: true);
            api.AddExportFile("BETA", "AP", "beta.csv", "BETA");
            var folder = WorkflowHost.NewFolder("exports");
            var task = new ExportFiles
            {
                ConnectionPointer = Connection("ACME"),
                OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, folder),
                MarkFilesAsDownloaded = true
            };

            var run = WorkflowHost.SaveAndRun("yooz-export-files", null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "inv-1.csv", "inv-2.csv" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("INV-2;250.00", System.IO.File.ReadAllText(Path.Combine(folder, "inv-2.csv")));
            Assert.True((bool)api.ExportFile("inv-1.csv")["alreadyDownloaded"]);
            Assert.False((bool)api.ExportFile("beta.csv")["alreadyDownloaded"]);
            Assert.All(api.Requests.Where(r => r.Path.StartsWith("/yooz/v2/api/exportResults/")), r => Assert.Equal("false", r.Query["ignoreMarkAsDownloaded"]));

            task.ConnectionPointer = Connection("[Global]");
            task.ExportConfigurationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "AP");
            run = WorkflowHost.SaveAndRun("yooz-export-files-filter", null, task);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("A specific Organisation Code must be selected"));

            task.ConnectionPointer = Connection("BETA", "wrong");
            run = WorkflowHost.SaveAndRun("yooz-export-files-refused", null, task);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid user credentials"));
            Assert.False((bool)api.ExportFile("beta.csv")["alreadyDownloaded"]);
        }

        [Fact]
        public void MarkFilesAsDownloadedMarksTheFilesFoundByIdOrNameAndFailsAnUnknownName()
        {
            var api = Start();
            var first = api.AddExportFile("ACME", "AP", "inv-1.csv", "INV-1");
            api.AddExportFile("BETA", "GL", "gl-1.csv", "GL-1");
            api.AddExportFile("BETA", "GL", "gl-2.csv", "GL-2");
            var folder = WorkflowHost.NewFolder("mark");
            System.IO.File.WriteAllText(Path.Combine(folder, "files.xml"), $@"<ExportFiles>
  <ExportFile><Id>{first["generatedFileId"]}</Id></ExportFile>
  <ExportFile><Name>gl-2.csv</Name></ExportFile>
  <ExportFile><Name>gl-9.csv</Name></ExportFile>
</ExportFiles>");
            var task = new MarkFilesAsDownloaded
            {
                ConnectionPointer = Connection("[Global]"),
                InputFile = File(folder, "files.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("yooz-mark-files", null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "inv-1.csv", "gl-2.csv" }, api.Store["exportFiles"].Where(f => (bool)f["alreadyDownloaded"]).Select(f => (string)f["name"]));
            Assert.Equal(new[] { "inv-1.csv", "gl-2.csv" }, Records(task.SuccessFile).Select(r => r.Element("Name").Value));
            var failed = Records(task.FailFile).Single();
            Assert.Equal("gl-9.csv", failed.Element("Name").Value);
            Assert.Contains("No export file was found with Name 'gl-9.csv'", failed.Descendants("Message").Single().Value);
        }

        [Fact]
        public void ImportFeedbackUpdatesTheInvoicesAndFailsADocumentWithoutFeedbackOrAnUnknownYoozNumber()
        {
            var api = Start();
            api.AddDocument("YZ-1", "ACME", new JObject { ["HEADER.INVOICE_NUMBER"] = "INV-1" });
            api.AddDocument("YZ-2", "ACME", new JObject { ["HEADER.INVOICE_NUMBER"] = "INV-2" });
            var folder = WorkflowHost.NewFolder("feedback");
            System.IO.File.WriteAllText(Path.Combine(folder, "documents.xml"), @"<Documents>
  <Document><YoozNumber>YZ-1</YoozNumber><Action><Type>PAID</Type><PaymentDataItems><PaymentDataItem><Code>PAYMENT_DATE</Code><Value>2024-03-01</Value></PaymentDataItem></PaymentDataItems></Action></Document>
  <Document><YoozNumber>YZ-2</YoozNumber><FieldsToUpdate><FieldToUpdate><DataBlockCode>HEADER</DataBlockCode><DataItemCode>ERP_REFERENCE</DataItemCode><Value>PI-77</Value></FieldToUpdate></FieldsToUpdate><MessagesToAdd><MessageToAdd><Level>INFO</Level><Values><En>Posted</En></Values></MessageToAdd></MessagesToAdd></Document>
  <Document><YoozNumber>YZ-3</YoozNumber></Document>
</Documents>");
            var task = new ImportFeedback
            {
                ConnectionPointer = Connection("ACME"),
                InputFile = File(folder, "documents.xml"),
                SuccessFile = File(folder, "success.xml"),
                FailFile = File(folder, "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("yooz-import-feedback", null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Single(api.Requests, r => r.Path == "/yooz/v2/api/feedbacks");
            Assert.Equal("PAID", (string)api.Document("YZ-1")["actions"][0]["type"]);
            Assert.Equal("2024-03-01", (string)api.Document("YZ-1")["actions"][0]["paymentDataItems"][0]["value"]);
            Assert.Equal("PI-77", (string)api.Document("YZ-2")["fields"]["HEADER.ERP_REFERENCE"]);
            Assert.Equal("Posted", (string)api.Document("YZ-2")["messages"][0]["values"]["en"]);
            Assert.Equal(new[] { "YZ-1", "YZ-2" }, Records(task.SuccessFile).Select(r => r.Element("YoozNumber").Value));
            Assert.Contains("An Action, FieldsToUpdate or MessagesToAdd must be provided", Records(task.FailFile).Single().Descendants("Message").Single().Value);

            System.IO.File.WriteAllText(Path.Combine(folder, "documents.xml"), @"<Documents>
  <Document><YoozNumber>YZ-9</YoozNumber><Action><Type>PAID</Type></Action></Document>
  <Document><YoozNumber>YZ-1</YoozNumber><Action><Type>REJECTED</Type></Action></Document>
</Documents>");
            run = WorkflowHost.SaveAndRun("yooz-import-feedback-unknown", null, task);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Single(api.Document("YZ-1")["actions"]);
            var failed = Records(task.FailFile);
            Assert.Equal(new[] { "YZ-9", "YZ-1" }, failed.Select(r => r.Element("YoozNumber").Value));
            Assert.All(failed, r => Assert.Contains("No document has the Yooz number 'YZ-9' (Code: DOCUMENT_NOT_FOUND)", r.Descendants("Message").Single().Value));
        }

        [Fact]
        public void ImportMasterDataAndPurchaseOrdersUploadTheFileAndFailWithoutOrganisationOrForAnUnknownOne()
        {
            var api = Start();
            var folder = WorkflowHost.NewFolder("imports");
            System.IO.File.WriteAllText(Path.Combine(folder, "suppliers.csv"), "CODE;NAME\nS1;Paper Co\nS2;Ink Ltd\n");
            System.IO.File.WriteAllText(Path.Combine(folder, "orders.csv"), "PO;SUPPLIER;AMOUNT\nPO-1;S1;10\nPO-2;S2;20\n");
            var masterData = new ImportMasterData
            {
                ConnectionPointer = Connection("[Global]"),
                InputFile = File(folder, "suppliers.csv"),
                ImportConfigurationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "SUPPLIERS")
            };
            var orders = new ImportPurchaseOrders { ConnectionPointer = Connection("ACME"), InputFile = File(folder, "orders.csv") };

            var run = WorkflowHost.SaveAndRun("yooz-imports", null, masterData, orders);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
            var suppliers = api.Store["masterData"].Single();
            Assert.Null((string)suppliers["orgUnit"]);
            Assert.Equal("suppliers.csv", (string)suppliers["fileName"]);
            Assert.Equal("SUPPLIERS", (string)suppliers["importConfigurationCode"]);
            Assert.Equal("CODE;NAME\nS1;Paper Co\nS2;Ink Ltd\n", (string)suppliers["content"]);
            var purchaseOrders = api.Store["purchaseOrders"].Single();
            Assert.Equal("ACME", (string)purchaseOrders["orgUnit"]);
            Assert.Null((string)purchaseOrders["importConfigurationCode"]);
            Assert.Equal("PO;SUPPLIER;AMOUNT\nPO-1;S1;10\nPO-2;S2;20\n", (string)purchaseOrders["content"]);

            masterData.ConnectionPointer = Connection("GONE");
            orders.ConnectionPointer = Connection("[Global]");
            run = WorkflowHost.SaveAndRun("yooz-imports-refused", null, masterData, orders);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("No organisational unit has the code 'GONE' (Code: ORG_UNIT_NOT_FOUND)"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[1].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("A specific organisation code must be selected"));
            Assert.Single(api.Store["masterData"]);
            Assert.Single(api.Store["purchaseOrders"]);
        }
    }
}
