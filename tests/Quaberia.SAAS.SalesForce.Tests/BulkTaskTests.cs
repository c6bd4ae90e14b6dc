using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.SalesForce.Tests.SalesforceOrg;
using File = System.IO.File;

namespace Quaberia.SAAS.SalesForce.Tests
{
    public class BulkTaskTests
    {
        const string Namespace = "http://www.force.com/2009/06/asyncapi/dataload";

        [Fact]
        public void BulkOperationSendsEachFileAsABatchAndWritesTheResultsAndAWrongPasswordIsRefused()
        {
            var org = Start();
            var acme = org.Add("Account", new { Name = "Acme", AccountNumber = "C001" });
            var folder = WorkflowHost.NewFolder("BulkSalesforce");
            var first = Path.Combine(folder, "accounts1.xml");
            var second = Path.Combine(folder, "accounts2.xml");
            File.WriteAllText(first, $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><sObjects xmlns=\"{Namespace}\"><sObject><Name>Globex</Name><AccountNumber>C002</AccountNumber></sObject><sObject><AccountNumber>C003</AccountNumber></sObject></sObjects>");
            File.WriteAllText(second, $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><sObjects xmlns=\"{Namespace}\"><sObject><Name>Hooli</Name><AnnualRevenue>125000.5</AnnualRevenue></sObject></sObjects>");
            var bulk = new BulkSalesforce
            {
                ConnectionPointer = Pointer(Bulk), OperationType = OperationTypeEnum.insert, ObjectType = Text("Account"),
                InputFiles = new List<string> { first, second }, OutputLocation = new QuaberiaObject(QuaberiaObjectType.UriValue, Path.Combine(folder, "results"))
            };

            var run = WorkflowHost.SaveAndRun("salesforce-bulk", null, bulk);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme", "Globex", "Hooli" }, org.Names("Account"));
            Assert.Equal(125000.5, (double)org.Records("Account")[2]["AnnualRevenue"]);
            var results = Directory.GetFiles(Path.Combine(folder, "results")).OrderBy(f => File.GetLastWriteTimeUtc(f)).Select(File.ReadAllText).ToList();
            Assert.Equal(2, results.Count);
            Assert.Contains("<id>" + org.Records("Account")[1]["Id"] + "</id><success>true</success>", results.Single(r => r.Contains("C003") || r.Contains("REQUIRED_FIELD_MISSING")));
            Assert.Contains("<message>Required fields are missing: [Name]</message><statusCode>REQUIRED_FIELD_MISSING</statusCode>", string.Concat(results));
            Assert.Contains(org.Requests, r => r.Path.EndsWith("/job") && r.Text.Contains("<operation>insert</operation><object>Account</object>"));

            bulk.ConnectionPointer = Pointer(WrongPassword);
            run = WorkflowHost.SaveAndRun("salesforce-bulk-refused", null, bulk);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("INVALID_LOGIN: Invalid username, password, security token; or user locked out."));
            Assert.Equal(3, org.Records("Account").Count);
        }

        const string AccountsXslt = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\">" +
            "<sObjects xmlns=\"" + Namespace + "\"><xsl:for-each select=\"Customers/Customer\"><sObject>" +
            "<xsl:if test=\"Id\"><Id><xsl:value-of select=\"Id\" /></Id></xsl:if><AccountNumber><xsl:value-of select=\"Code\" /></AccountNumber><Name><xsl:value-of select=\"Name\" /></Name>" +
            "</sObject></xsl:for-each></sObjects></xsl:template></xsl:stylesheet>";

        [Fact]
        public void ImportRecordsUpdatesThoseWithAKeyInSalesforceInsertsTheRestAndRefusesARecordWithoutAKey()
        {
            var org = Start();
            var acme = org.Add("Account", new { Name = "Acme", AccountNumber = "C001" });
            var import = new UploadRecords
            {
                ConnectionPointer = Pointer(Bulk),
                InputFile = NewFile("UploadRecords", "customers.xml", "<Customers><Customer><Code>C001</Code><Name>Acme Ltd</Name></Customer><Customer><Code>C002</Code><Name>Globex</Name></Customer><Customer><Code>C003</Code><Name>Hooli</Name></Customer></Customers>"),
                XsltFile = NewFile("UploadRecords", "accounts.xslt", AccountsXslt),
                XPathQuery = Text("/Customers/Customer"), XmlKeyField = Text("Code"), SalesforceObject = Text("Account"), SalesforceKeyField = Text("AccountNumber")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-import-records", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Globex", "Hooli" }, org.Names("Account"));
            Assert.Equal(new[] { "C001", "C002", "C003" }, org.Names("Account", "AccountNumber"));
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
            Assert.Contains(org.Requests, r => r.Path.EndsWith("/job") && r.Text.Contains("<operation>update</operation>"));

            import.InputFile = NewFile("UploadRecords", "nokey.xml", "<Customers><Customer><Code></Code><Name>Initech</Name></Customer></Customers>");
            run = WorkflowHost.SaveAndRun("salesforce-import-records-refused", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("XML key field node 'Code' cannot be empty."));
            Assert.Equal(3, org.Records("Account").Count);
        }

        [Fact]
        public void ImportRecordsPassesOverOtherElementsBesideTheRecords()
        {
            var org = Start();
            org.Add("Account", new { Name = "Acme", AccountNumber = "C001" });
            var import = new UploadRecords
            {
                ConnectionPointer = Pointer(Bulk),
                InputFile = NewFile("UploadRecordsHeader", "customers.xml", "<Customers><Customer><Code>C001</Code><Name>Acme Ltd</Name></Customer><Customer><Code>C002</Code><Name>Globex</Name></Customer><Batch>7</Batch></Customers>"),
                XsltFile = NewFile("UploadRecordsHeader", "accounts.xslt", AccountsXslt),
                XPathQuery = Text("/Customers/Customer"), XmlKeyField = Text("Code"), SalesforceObject = Text("Account"), SalesforceKeyField = Text("AccountNumber")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-import-records-header", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Globex" }, org.Names("Account"));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
        }
    
        const string ProductsXslt = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\">" +
            "<sObjects xmlns=\"" + Namespace + "\"><xsl:for-each select=\"Products/Product\"><sObject>" +
            "<xsl:if test=\"Id\"><Id><xsl:value-of select=\"Id\" /></Id></xsl:if><ProductCode><xsl:value-of select=\"Sku\" /></ProductCode><Name><xsl:value-of select=\"Name\" /></Name><IsActive>true</IsActive>" +
            "</sObject></xsl:for-each></sObjects></xsl:template></xsl:stylesheet>";

        [Fact]
        public void ImportProductsUpdatesKnownSkusInsertsNewOnesWithTheirStandardPricesAndRefusesAProductWithoutASku()
        {
            var org = Start();
            var standard = org.Add("Pricebook2", new { Name = "Standard Price Book", IsStandard = true, IsActive = true });
            var mug = org.Add("Product2", new { Name = "Mug", ProductCode = "SKU1", IsActive = true });
            var mugPrice = org.Add("PricebookEntry", new { Pricebook2Id = standard["Id"], Product2Id = mug["Id"], UnitPrice = 5.0, IsActive = true });
            var import = new UploadProducts
            {
                ConnectionPointer = Pointer(Bulk),
                InputFile = NewFile("UploadProducts", "products.xml", "<Products><Product><Sku>SKU1</Sku><Name>Mug Large</Name><Price>6.5</Price></Product><Product><Sku>SKU2</Sku><Name>Teapot</Name><Price>20</Price></Product></Products>"),
                XsltFile = NewFile("UploadProducts", "products.xslt", ProductsXslt),
                XPathQuery = Text("/Products/Product"), XmlSkuField = Text("Sku"), XmlPriceField = Text("Price")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-import-products", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Mug Large", "Teapot" }, org.Names("Product2"));
            var teapot = org.Records("Product2")[1];
            Assert.Equal("SKU2", (string)teapot["ProductCode"]);
            Assert.Equal(6.5, (double)mugPrice["UnitPrice"]);
            var teapotPrice = org.Records("PricebookEntry").Single(p => (string)p["Product2Id"] == (string)teapot["Id"]);
            Assert.Equal(20.0, (double)teapotPrice["UnitPrice"]);
            Assert.Equal((string)standard["Id"], (string)teapotPrice["Pricebook2Id"]);

            import.InputFile = NewFile("UploadProducts", "nosku.xml", "<Products><Product><Name>Cup</Name></Product></Products>");
            run = WorkflowHost.SaveAndRun("salesforce-import-products-refused", null, import);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Sku node cannot be null."));
            Assert.Equal(2, org.Records("Product2").Count);
        }

        const string PricesXslt = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\">" +
            "<sObjects xmlns=\"" + Namespace + "\"><xsl:for-each select=\"Prices/Price\"><sObject>" +
            "<xsl:if test=\"Id\"><Id><xsl:value-of select=\"Id\" /></Id></xsl:if><xsl:if test=\"Product2Id\"><Pricebook2Id><xsl:value-of select=\"Pricebook2Id\" /></Pricebook2Id><Product2Id><xsl:value-of select=\"Product2Id\" /></Product2Id><IsActive>true</IsActive></xsl:if>" +
            "<UnitPrice><xsl:value-of select=\"Amount\" /></UnitPrice></sObject></xsl:for-each></sObjects></xsl:template></xsl:stylesheet>";

        [Fact]
        public void ImportPricesUpdatesTheEntriesOfAPricebookAddsTheMissingOnesAndReportsUnknownSkus()
        {
            var org = Start();
            org.Add("Pricebook2", new { Name = "Standard Price Book", IsStandard = true, IsActive = true });
            var trade = org.Add("Pricebook2", new { Name = "Trade", IsActive = true });
            var mug = org.Add("Product2", new { Name = "Mug", ProductCode = "SKU1", IsActive = true });
            var teapot = org.Add("Product2", new { Name = "Teapot", ProductCode = "SKU2", IsActive = true });
            var mugPrice = org.Add("PricebookEntry", new { Pricebook2Id = trade["Id"], Product2Id = mug["Id"], UnitPrice = 5.0, IsActive = true });
            var import = new UploadPrices
            {
                ConnectionPointer = Pointer(Bulk),
                InputFile = NewFile("UploadPrices", "prices.xml", "<Prices><Price><Sku>SKU1</Sku><Pricebook>Trade</Pricebook><Amount>4.5</Amount></Price><Price><Sku>SKU2</Sku><Pricebook>Trade</Pricebook><Amount>18</Amount></Price><Price><Sku>SKU9</Sku><Pricebook>Trade</Pricebook><Amount>1</Amount></Price></Prices>"),
                XsltFile = NewFile("UploadPrices", "prices.xslt", PricesXslt),
                XPathQuery = Text("/Prices/Price"), XmlSkuField = Text("Sku"), XmlPricebookField = Text("Pricebook")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-import-prices", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(4.5, (double)mugPrice["UnitPrice"]);
            var teapotPrice = org.Records("PricebookEntry").Single(p => (string)p["Product2Id"] == (string)teapot["Id"]);
            Assert.Equal(18.0, (double)teapotPrice["UnitPrice"]);
            Assert.Equal((string)trade["Id"], (string)teapotPrice["Pricebook2Id"]);
            Assert.Equal(2, org.Records("PricebookEntry").Count);
            Assert.Contains("No product found in Salesforce with Sku SKU9. ", run.Log.Errors);
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);
        }
}
}
