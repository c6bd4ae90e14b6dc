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
        public void ImportContactsSendsAContactAgainOnceTheThrottlePeriodThatRefusedItIsOver()
        {
            var account = Start();
            account.RequestsPerPeriod = 1;
            account.ThrottlePeriod = TimeSpan.FromSeconds(5);
            // Another app on the account spends the period's one request.
            using (var other = new System.Net.WebClient())
            {
                other.Headers["brightpearl-app-ref"] = "acme_app";
                other.Headers["brightpearl-account-token"] = "token-1";
                other.DownloadString($"https://{BrightpearlStandIn.Host}/2.0.0/acme/accounting-service/tax-code");
            }
            var import = new UploadContacts
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                InputFile = NewFile("UploadContactsThrottled", "contacts.xml", "<ArrayOfContact><Contact><lastName>Bell</lastName></Contact></ArrayOfContact>"),
                SuccessFile = NewFile("UploadContactsThrottled", "success.xml"),
                FailFile = NewFile("UploadContactsThrottled", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-import-contacts-throttled", null, import);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            Assert.Equal(new[] { "Bell" }, account.Store["contacts"].Select(c => (string)c["lastName"]));
            Assert.Equal(2, account.Requests.Count(r => r.Method == "POST"));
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

            // In New York the newest contact moves the saved date.
            using (new LocalZone("America/New_York"))
            {
                var cy = account.AddContact("Cy", "Cole", "cy@example.com", DateTime.Now.AddHours(1));
                export.ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn);
                export.DownloadSettings.DateTimeCreated = DateTime.Now;
                run = WorkflowHost.SaveAndRun("brightpearl-export-contacts-next", null, export);
                Assert.Equal(new[] { "Cole" }, Records(export.OutputFile).Select(c => (string)c.Element("lastName")));
                Assert.Equal((string)cy["createdOn"], ((DownloadContacts)run.Workflow.Tasks[0]).DownloadSettings.DateTimeCreated.ToString("s"));
            }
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

        [Fact]
        public void ImportOrdersCreatesThemWithRowsTaxedAndReferencesMatchedAndFailsTheRestAndExportOrdersWritesThemWithTheirDetails()
        {
            var account = Start();
            var draft = account.AddOrderStatus("Draft");
            var standard = account.AddTaxCode("T20", 20);
            var zero = account.AddTaxCode("T0", 0);
            var retail = account.AddPriceList("RETAIL", "Retail");
            var main = account.AddWarehouse("Main");
            var nextDay = account.AddShippingMethod("NEXT", "Next day");
            var ann = account.AddContact("Ann", "Reid", "ann@example.com", DateTime.Now, standard);
            var supplier = account.AddContact("Sam", "Cole", "buy@supplier.com", DateTime.Now);
            supplier["relationshipToAccount"] = new Newtonsoft.Json.Linq.JObject { ["isSupplier"] = true };
            var mug = account.AddProduct("MUG-1", "Mug", standard);
            var misc = account.AddProduct("MISC", "Sundries", standard);
            var jug = account.AddProduct("JUG-1", "Jug", zero);
            var since = DateTime.Now.AddMinutes(-1);
            string Row(int key, string sku, double net) => $"<item><key><int>{key}</int></key><value><orderRow>" + (sku == null ? "" : $"<product><identity><sku>{sku}</sku></identity></product>") +
                $"<quantity><magnitude>2</magnitude></quantity><rowValue><rowNet><value>{net}</value></rowNet></rowValue></orderRow></value></item>";
            var import = new UploadOrders
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                DefaultSku = new QuaberiaObject(QuaberiaObjectType.StaticValue, "MISC"),
                InputFile = NewFile("UploadOrders", "orders.xml", "<ArrayOfOrder>" +
                    "<Order><orderTypeCode>SO</orderTypeCode><reference>SO-1</reference><orderStatus><name>Draft</name></orderStatus><priceList><code>RETAIL</code></priceList>" +
                    "<delivery><shippingMethod><code>NEXT</code></shippingMethod></delivery><parties><customer><contact><communication><emails><PRI><email>ann@example.com</email></PRI></emails></communication></contact></customer></parties>" +
                    "<orderRows>" + Row(1, "MUG-1", 10) + Row(2, "NOPE", 5) + Row(3, null, 1) + "</orderRows><warehouse><name>Main</name></warehouse>" +
                    "<customFields><customField><op>add</op><path>/PCF_CHANNEL</path><value>web</value></customField></customFields></Order>" +
                    "<Order><orderTypeCode>PO</orderTypeCode><reference>PO-1</reference><parties><supplier><contact><communication><emails><PRI><email>buy@supplier.com</email></PRI></emails></communication></contact></supplier></parties>" +
                    "<orderRows>" + Row(1, "JUG-1", 7) + "</orderRows></Order>" +
                    "<Order><orderTypeCode>SO</orderTypeCode><reference>SO-2</reference><parties><customer><contact><communication><emails><PRI><email>buy@supplier.com</email></PRI></emails></communication></contact></customer></parties><orderRows /></Order>" +
                    "<Order><reference>SO-3</reference><parties><customer><contact><communication><emails><PRI><email>ann@example.com</email></PRI></emails></communication></contact></customer></parties><orderRows /></Order>" +
                    "</ArrayOfOrder>"),
                SuccessFile = NewFile("UploadOrders", "success.xml"),
                FailFile = NewFile("UploadOrders", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-import-orders", null, import);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            var orders = account.Store["orders"];
            Assert.Equal(new[] { "SO-1", "PO-1" }, orders.Select(o => (string)o["reference"]));
            Assert.Equal(new long?[] { (long)draft["statusId"], null }, orders.Select(o => (long?)o["orderStatus"]?["orderStatusId"]));
            Assert.Equal(new[] { (long)ann["id"], (long)supplier["id"] }, orders.Select(o => (long)(o["parties"]["customer"] ?? o["parties"]["supplier"])["contactId"]));
            Assert.Equal(new[] { (long)retail["id"], (long)main["id"], (long)nextDay["id"] }, new[] { (long)orders[0]["priceListId"], (long)orders[0]["warehouseId"], (long)orders[0]["delivery"]["shippingMethodId"] });
            // The unknown SKU took the default one; tax came from the customer's code, else the product's.
            var rows = orders.SelectMany(o => ((Newtonsoft.Json.Linq.JObject)o["orderRows"]).Properties().Select(p => p.Value)).ToList();
            Assert.Equal(new[] { (long)mug["id"], (long)misc["id"], (long)jug["id"] }, rows.Select(r => (long)r["productId"]));
            Assert.Equal(new[] { "T20 2", "T20 1", "T0 0" }, rows.Select(r => $"{r["rowValue"]["taxCode"]} {r["rowValue"]["rowTax"]["value"]}"));
            Assert.Equal("web", (string)orders[0]["customFields"]["PCF_CHANNEL"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(orders.Select(o => (string)o["id"]), imported.Select(o => (string)o.Element("id")));
            // The row the service refused stays on the order with its reason, under key -1.
            var refusedRow = imported[0].Element("orderRows").Elements("item").Single(i => (string)i.Element("key").Element("int") == "-1");
            Assert.Equal("An order row needs a product or a product name", (string)refusedRow.Descendants("message").Single());
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "No contact found where primaryEmail=buy@supplier.com and isCustomer=true", "An order needs an order type code: SO, PO, SC or PC" },
                failed.Select(f => (string)f.Element("errors").Descendants("message").Single()));

            var payment = account.AddPayment(orders[0], "CARD", 24.00m);
            var export = new DownloadOrders
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                DownloadDetails = true,
                DownloadCustomFields = true,
                ExportPayments = true,
                DownloadSettings = new ExportSettings { ExportType = Objects.ExportTypeEnum.New, DateTimeCreated = since },
                OutputFile = NewFile("DownloadOrders", "orders.xml")
            };
            run = WorkflowHost.SaveAndRun("brightpearl-export-orders", null, export);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            var exported = Records(export.OutputFile);
            Assert.Equal(new[] { "SO-1", "PO-1" }, exported.Select(o => (string)o.Element("reference")));
            Assert.Equal(new[] { "RETAIL", "Main", "NEXT" }, new[] { (string)exported[0].Element("priceList").Element("code"), (string)exported[0].Element("warehouse").Element("name"), (string)exported[0].Element("delivery").Element("shippingMethod").Element("code") });
            Assert.Equal(new[] { "Reid", "Cole" }, exported.Select(o => (string)o.Element("parties").Elements().Single().Element("contact").Element("lastName")));
            Assert.Equal(new[] { "MUG-1", "MISC", "JUG-1" }, exported.SelectMany(o => o.Element("orderRows").Descendants("sku")).Select(e => (string)e));
            Assert.Equal("/PCF_CHANNEL web", string.Join(" ", exported[0].Descendants("customField").Elements().Skip(1).Select(e => (string)e)));
            Assert.Equal(new[] { (string)payment["id"] + " 24.00", "" }, exported.Select(o => string.Join(" ", o.Descendants("payment").Select(p => (string)p.Element("id") + " " + (string)p.Element("amountPaid")))));

            // Orders asked for by id set are paged by the service; a token the account does not know stops the export.
            export.IdSet = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)orders[1]["id"]);
            export.DownloadDetails = export.DownloadCustomFields = export.ExportPayments = false;
            run = WorkflowHost.SaveAndRun("brightpearl-export-orders-by-id", null, export);
            Assert.Equal(new[] { "PO-1" }, Records(export.OutputFile).Select(o => (string)o.Element("reference")));
            export.ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(WrongToken);
            run = WorkflowHost.SaveAndRun("brightpearl-export-orders-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Not authenticated (Error Code: CMNC-401)", run.Log.All);
        }

        [Fact]
        public void ImportOrdersLeavesTheRowsTaxCodeEmptyWhereNeitherContactNorProductGivesOne()
        {
            var account = Start();
            var supplier = account.AddContact("Sam", "Cole", "buy@supplier.com", DateTime.Now);
            supplier["relationshipToAccount"] = new Newtonsoft.Json.Linq.JObject { ["isSupplier"] = true };
            var jug = account.AddProduct("JUG-1", "Jug", account.AddTaxCode("T0", 0));
            ((Newtonsoft.Json.Linq.JObject)jug["financialDetails"]).Remove("taxCode");
            var import = new UploadOrders
            {
                ConnectionPointer = new ConnectionPointer<BrightPearlConnection>(SignedIn),
                InputFile = NewFile("UploadOrdersUntaxed", "orders.xml", "<ArrayOfOrder><Order><orderTypeCode>PO</orderTypeCode><reference>PO-1</reference>" +
                    "<parties><supplier><contact><communication><emails><PRI><email>buy@supplier.com</email></PRI></emails></communication></contact></supplier></parties>" +
                    "<orderRows><item><key><int>1</int></key><value><orderRow><product><identity><sku>JUG-1</sku></identity></product><quantity><magnitude>2</magnitude></quantity>" +
                    "<rowValue><rowNet><value>7</value></rowNet></rowValue></orderRow></value></item></orderRows></Order></ArrayOfOrder>"),
                SuccessFile = NewFile("UploadOrdersUntaxed", "success.xml"),
                FailFile = NewFile("UploadOrdersUntaxed", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("brightpearl-import-orders-untaxed", null, import);

            Assert.True(ResultCode.Success == run.Workflow.Tasks[0].LastResult, run.Log.All);
            var row = ((Newtonsoft.Json.Linq.JObject)account.Store["orders"].Single()["orderRows"]).Properties().Single().Value;
            Assert.Equal((long)jug["id"], (long)row["productId"]);
            Assert.Null((string)row["rowValue"]["taxCode"]);
            Assert.Empty(Records(import.FailFile));
        }
    }
}
