using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BrightpearlApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Brightpearl.Objects;
using Quaberia.SAAS.Brightpearl.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Brightpearl.Tests
{
    public class BrightpearlTaskTests
    {
        static BrightpearlStandIn _account;
        static BrightPearlConnection SignedIn, WrongToken;

        /// <summary>
        /// The stand-in as https://ws-eu1.brightpearl.com (an /etc/hosts name for 127.0.0.1), the
        /// working directory with its database and truth store, and the connections a user would have saved.
        /// </summary>
        static BrightpearlStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new BrightpearlStandIn("acme", "acme_app", "token-1");
                SignedIn = Save(new BrightPearlConnection { AccountCode = "acme", AppReference = "acme_app", AccountToken = "token-1" });
                WrongToken = Save(new BrightPearlConnection { AccountCode = "acme", AppReference = "acme_app", AccountToken = "guess" });
            }
            _account.Reset();
            return _account;
        }

        static BrightPearlConnection Save(BrightPearlConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Brightpearl " + Guid.NewGuid().ToString("N").Substring(0, 6);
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

        [Fact]
        public void UpdateOrderStatusesSetsTheStatusOfOrdersFoundByIdOrReferenceAndFailsTheRest()
        {
            var account = Start();
            var draft = account.AddOrderStatus("Draft");
            var shipped = account.AddOrderStatus("Shipped");
            var first = account.AddOrder("SO-1", draft);
            var second = account.AddOrder("SO-2", draft);
            var update = new UpdateOrderStatuses
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                InputFile = NewFile("UpdateOrderStatuses", "updates.xml", "<ArrayOfOrderStatusUpdate>" +
                    $"<OrderStatusUpdate><order><id>{first["id"]}</id></order><orderStatus><name>Shipped</name></orderStatus><orderNote><text>Sent by courier</text></orderNote></OrderStatusUpdate>" +
                    "<OrderStatusUpdate><order><reference>SO-2</reference></order><orderStatus><name>Shipped</name></orderStatus></OrderStatusUpdate>" +
                    "<OrderStatusUpdate><order><reference>SO-9</reference></order><orderStatus><name>Shipped</name></orderStatus></OrderStatusUpdate>" +
                    $"<OrderStatusUpdate><order><id>{second["id"]}</id></order><orderStatus><name>Lost</name></orderStatus></OrderStatusUpdate>" +
                    "</ArrayOfOrderStatusUpdate>"),
                SuccessFile = NewFile("UpdateOrderStatuses", "success.xml"),
                FailFile = NewFile("UpdateOrderStatuses", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-update-order-statuses", null, update);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { (long)shipped["statusId"], (long)shipped["statusId"] }, account.Store["orders"].Select(o => (long)o["orderStatus"]["orderStatusId"]));
            Assert.Equal("Sent by courier", (string)first["notes"].Single()["text"]);
            Assert.Equal(2, Records(update.SuccessFile).Length);
            var failed = Records(update.FailFile);
            Assert.Equal(new[] { "SO-9", null }, failed.Select(f => (string)f.Element("order").Element("reference")));
            Assert.Equal(new[] { "No order found where customerRef=SO-9", "No order-status found matching 'Lost'" }, failed.Select(f => (string)f.Descendants("message").Single()));

            // A token the account does not know is refused: the run stops with the service's reason.
            update.ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("brightpearl-update-order-statuses-refused", null, update);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Not authenticated (Error Code: CMNC-401)", run.Log.All);
            Assert.Empty(Records(update.SuccessFile));
            Assert.Equal(new[] { (long)shipped["statusId"], (long)shipped["statusId"] }, account.Store["orders"].Select(o => (long)o["orderStatus"]["orderStatusId"]));
        }

        [Fact]
        public void ImportContactsCreatesThemWithTaxCodesMatchedAndCustomFieldsSetAndFailsTheRest()
        {
            var account = Start();
            var standard = account.AddTaxCode("T20", 20);
            var import = new UploadContacts
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                InputFile = NewFile("UploadContacts", "contacts.xml", "<ArrayOfContact>" +
                    "<Contact><firstName>Ann</firstName><lastName>Reid</lastName><communication><emails><PRI><email>ann@example.com</email></PRI></emails></communication>" +
                    "<financialDetails><taxCode><code>T20</code></taxCode></financialDetails><customFields><customField><op>add</op><path>/PCF_LOYALTY</path><value>gold</value></customField></customFields></Contact>" +
                    "<Contact><lastName>Bell</lastName></Contact>" +
                    "<Contact><firstName>Cy</firstName><financialDetails><taxCode><code>T99</code></taxCode></financialDetails></Contact>" +
                    "<Contact><salutation>Dr</salutation></Contact>" +
                    "</ArrayOfContact>"),
                SuccessFile = NewFile("UploadContacts", "success.xml"),
                FailFile = NewFile("UploadContacts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-import-contacts", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var contacts = account.Store["contacts"];
            Assert.Equal(new[] { "Reid", "Bell" }, contacts.Select(c => (string)c["lastName"]));
            Assert.Equal((long)standard["id"], (long)contacts[0]["financialDetails"]["taxCodeId"]);
            Assert.Equal("gold", (string)contacts[0]["customFields"]["PCF_LOYALTY"]);
            Assert.Equal(contacts.Select(c => (string)c["id"]), Records(import.SuccessFile).Select(c => (string)c.Element("contactId")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "No tax-code found matching 'T99'", "A contact needs a first name or a last name" }, failed.Select(f => (string)f.Descendants("message").Single()));
        }

        [Fact]
        public void ExportContactsWritesThoseCreatedSinceTheLastRunWithTaxCodesAndCustomFieldsAndStopsOnARefusedToken()
        {
            var account = Start();
            var standard = account.AddTaxCode("T20", 20);
            var since = DateTime.Now.AddDays(-1);
            account.AddContact("Old", "Timer", "old@example.com", since.AddDays(-3));
            var ann = account.AddContact("Ann", "Reid", "ann@example.com", since.AddHours(1), standard);
            account.AddContact("Bo", "Bell", "bo@example.com", since.AddHours(2));
            ann["customFields"]["PCF_LOYALTY"] = "gold";
            var export = new DownloadContacts
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                DownloadDetails = true,
                DownloadCustomFields = true,
                DownloadSettings = new ExportSettings { ExportType = Objects.ExportTypeEnum.New, DateTimeCreated = since },
                OutputFile = NewFile("DownloadContacts", "contacts.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-export-contacts", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var contacts = Records(export.OutputFile);
            Assert.Equal(new[] { "Reid", "Bell" }, contacts.Select(c => (string)c.Element("lastName")));
            Assert.Equal("T20", (string)contacts[0].Element("financialDetails").Element("taxCode").Element("code"));
            Assert.Equal("/PCF_LOYALTY gold", string.Join(" ", contacts[0].Descendants("customField").Elements().Skip(1).Select(e => (string)e)));

            export.ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("brightpearl-export-contacts-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Not authenticated (Error Code: CMNC-401)", run.Log.All);
        }

        [Fact]
        public void ImportProductsCreatesThemWithBrandAndTypeMatchedAndFailsTheRestAndExportProductsWritesTheNewOnes()
        {
            var account = Start();
            var acme = account.AddBrand("Acme");
            var mugs = account.AddProductType("Mugs");
            var since = DateTime.Now.AddMinutes(-1);
            var import = new UploadProducts
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                InputFile = NewFile("UploadProducts", "products.xml", "<ArrayOfProduct>" +
                    "<Product><brand><name>Acme</name></brand><productType><name>Mugs</name></productType><identity><sku>MUG-1</sku></identity></Product>" +
                    $"<Product><brand><id>{acme["id"]}</id></brand><identity><sku>MUG-2</sku></identity></Product>" +
                    "<Product><brand><name>Nope</name></brand><identity><sku>MUG-3</sku></identity></Product>" +
                    $"<Product><brand><id>{acme["id"]}</id></brand><identity><sku>MUG-1</sku></identity></Product>" +
                    "</ArrayOfProduct>"),
                SuccessFile = NewFile("UploadProducts", "success.xml"),
                FailFile = NewFile("UploadProducts", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var products = account.Store["products"];
            Assert.Equal(new[] { "MUG-1", "MUG-2" }, products.Select(p => (string)p["identity"]["sku"]));
            Assert.Equal(new[] { (long)acme["id"], (long)acme["id"] }, products.Select(p => (long)p["brandId"]));
            Assert.Equal((long)mugs["id"], (long)products[0]["productTypeId"]);
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "No brand found where brandName=Nope", "A product with SKU MUG-1 already exists" }, failed.Select(f => (string)f.Descendants("message").Single()));

            var export = new DownloadProducts
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                DownloadSettings = new ExportSettings { ExportType = Objects.ExportTypeEnum.New, DateTimeCreated = since },
                OutputFile = NewFile("DownloadProducts", "products.xml")
            };
            run = WorkflowHost.SaveAndRun("brightpearl-export-products", null, export);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            Assert.Equal(new[] { "MUG-1", "MUG-2" }, Records(export.OutputFile).Select(p => (string)p.Element("identity").Element("sku")));
            Assert.Equal(products.Select(p => (string)p["id"]), Records(export.OutputFile).Select(p => (string)p.Element("id")));
        }
    }
}
