using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    public class CustomerTests
    {
        [Fact]
        public void ImportSavesCustomersWithAddressesAndExportReadsThemBack()
        {
            var pvx = Peoplevox.Start();
            var import = new ImportCustomers
            {
                ConnectionPointer = Peoplevox.Connection(),
                InputFile = Peoplevox.NewFile("customers.xml", "<Customers>"
                    + "<Customer><CustomerType>Business</CustomerType><Name>Ann's Cafe</Name><Reference>C001</Reference><Email>ann@example.com</Email><CustomerAddresses><CustomerAddress><AddressLine1>1 High St</AddressLine1><AddressCity>Leeds</AddressCity><AddressPostcode>LS1 1AA</AddressPostcode></CustomerAddress></CustomerAddresses></Customer>"
                    + "<Customer><CustomerType>Individual</CustomerType><Name>Bob Baker</Name><Reference>C002</Reference><Phone>0113 555</Phone></Customer>"
                    + "<Customer><CustomerType>Business</CustomerType><Reference>C003</Reference></Customer>"
                    + "</Customers>"),
                SuccessFile = Peoplevox.NewFile("success.xml"),
                FailFile = Peoplevox.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("peoplevox-import-customers", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C001", "C002" }, pvx.Records("Customers").Select(c => (string)c["Reference"]));
            Assert.Equal("Ann's Cafe", (string)pvx.Records("Customers")[0]["Name"]);
            var address = Assert.Single(pvx.Records("Customer addresses"));
            Assert.Equal("C001", (string)address["CustomerReference"]);
            Assert.Equal("Leeds", (string)address["AddressCity"]);
            Assert.Equal(new[] { "C001", "C002" }, Peoplevox.Records(import.SuccessFile).Select(r => (string)r.Element("Reference")).OrderBy(r => r));
            var failed = Assert.Single(Peoplevox.Records(import.FailFile));
            Assert.Contains("'Name' is a required field on Customers", failed.ToString());

            var export = new ExportCustomers { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("export.xml"), ApiCallDelay = 0 };
            run = WorkflowHost.SaveAndRun("peoplevox-export-customers", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var exported = Peoplevox.Records(export.OutputFile);
            Assert.Equal(new[] { "Ann's Cafe", "Bob Baker" }, exported.Select(r => (string)r.Element("Name")));
            Assert.Equal("LS1 1AA", (string)exported[0].Element("CustomerAddresses").Element("CustomerAddress").Element("AddressPostcode"));

            export.ConnectionPointer = Peoplevox.Connection("wrong-pass");
            run = WorkflowHost.SaveAndRun("peoplevox-export-customers-refused", null, export);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authentication failed"));

            // Without a Reference, the customer found by its email (Reference is the template's third column) is updated.
            import.MatchCustomersOn.Add(Enums.MatchCustomersSuppliersOnEnum.Email);
            import.InputFile = Peoplevox.NewFile("matched.xml", "<Customers><Customer><CustomerType>Business</CustomerType><Name>Ann's Cafe Ltd</Name><Email>ann@example.com</Email></Customer></Customers>");
            run = WorkflowHost.SaveAndRun("peoplevox-import-customers-matched", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "C001:Ann's Cafe Ltd", "C002:Bob Baker" }, pvx.Records("Customers").Select(c => c["Reference"] + ":" + c["Name"]));
        }

        [Fact]
        public void ImportMatchedOnEmailUpdatesTheCustomerWhoseNameHasAComma()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Customers", "CustomerType", "Individual", "Name", "Baker, Bob", "Reference", "C002", "Email", "bob@example.com");
            var import = new ImportCustomers { ConnectionPointer = Peoplevox.Connection(), SuccessFile = Peoplevox.NewFile("success.xml"), FailFile = Peoplevox.NewFile("fail.xml") };
            import.MatchCustomersOn.Add(Enums.MatchCustomersSuppliersOnEnum.Email);
            import.InputFile = Peoplevox.NewFile("matched.xml", "<Customers><Customer><CustomerType>Individual</CustomerType><Name>Bob Baker</Name><Email>bob@example.com</Email></Customer></Customers>");
            WorkflowHost.SaveAndRun("peoplevox-import-customers-comma", null, import);

            Assert.Equal(new[] { "C002:Bob Baker" }, pvx.Records("Customers").Select(c => c["Reference"] + ":" + c["Name"]));
        }

        [Fact]
        public void ImportWithRetryLeavesNoTemporaryFileWhenTheRetryFolderHasNoFileOrAnEmptyOne()
        {
            Peoplevox.Start();
            var retryFolder = WorkflowHost.NewFolder("retry");
            var import = new ImportCustomers { ConnectionPointer = Peoplevox.Connection(), InputFile = Peoplevox.NewFile("customers.xml", "<Customers />"), SuccessFile = Peoplevox.NewFile("success.xml"), FailFile = Peoplevox.NewFile("fail.xml") };
            import.RetrySettings.RetryEnabled = true;
            import.RetrySettings.Folder = new QuaberiaObject(QuaberiaObjectType.UriValue, retryFolder);
            var tempFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");

            WorkflowHost.SaveAndRun("peoplevox-import-customers-retry-empty", null, import);
            File.WriteAllText(Path.Combine(retryFolder, "retry_customers_C9.xml"), "");
            var run = WorkflowHost.SaveAndRun("peoplevox-import-customers-retry-unreadable", null, import);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Except(tempFiles));
        }

        [Fact]
        public void UpdateCustomerNameFindsTheOrdersCustomerByAReferenceWithQuotes()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Customers", "Reference", "The \"Red\" Lion", "Name", "Red Lion");
            var connection = new PeoplevoxConnection { ClientId = "qtest", Username = "integrator", Password = "pvx-pass", Website = pvx.Website };
            connection.Connect(PersistentConnectionService.Instance, new MemoryLog());

            var order = new SalesOrder { SalesOrderNumber = "SO-1", Customer = "The \"Red\" Lion", ContactName = "Red Lion Inn" };
            Assert.True(PeoplevoxCustomerSupplierHelper.UpdateCustomerNameFromSalesOrderData(connection, order, out var error), error);
            Assert.Equal("Red Lion Inn", (string)Assert.Single(pvx.Records("Customers"))["Name"]);
            connection.Close();
        }

        [Fact]
        public void ExportCustomersReadsTheAddressesOfAReferenceWithQuotes()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Customers", "Reference", "The \"Red\" Lion", "Name", "Red Lion");
            pvx.Add("Customer addresses", "CustomerReference", "The \"Red\" Lion", "AddressLine1", "1 High St");
            var export = new ExportCustomers { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("export.xml"), ApiCallDelay = 0 };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-customers-quoted", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("1 High St", (string)Assert.Single(Peoplevox.Records(export.OutputFile)).Element("CustomerAddresses").Element("CustomerAddress").Element("AddressLine1"));
        }
    }
}
