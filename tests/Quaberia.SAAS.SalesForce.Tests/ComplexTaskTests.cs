using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.SAAS.SalesForce.Tests.SalesforceOrg;

namespace Quaberia.SAAS.SalesForce.Tests
{
    public class ComplexTaskTests
    {
        [Fact]
        public void ComplexImportUpsertsByKeyWithLookupsAndChildRecordsAndFailsInvalidRecords()
        {
            var org = Start();
            var acme = org.Add("Account", new { Name = "Acme", AccountNumber = "C001" });
            var import = new SalesforceComplexObjectUploadV2
            {
                RestConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ComplexImport", "accounts.xml", "<SalesforceObjects Type=\"Account\" Key=\"AccountNumber\">" +
                    "<SalesforceObject><Field Name=\"AccountNumber\" Value=\"C001\" /><Field Name=\"Name\" Value=\"Acme Ltd\" />" +
                    "<RelatedObject Type=\"Contact\" Key=\"Email\"><Field Name=\"Email\" Value=\"ann@acme.test\" /><Field Name=\"LastName\" Value=\"Smith\" /><Field Name=\"AccountId\" Value=\"{ParentId}\" /></RelatedObject></SalesforceObject>" +
                    "<SalesforceObject><Field Name=\"AccountNumber\" Value=\"C002\" /><Field Name=\"Name\" Value=\"Globex\" /><Field Name=\"Industry\" Value=\"banking\" PicklistValueCaseSensitive=\"false\" />" +
                    "<LookupField Name=\"ParentId\" Select=\"Id\" From=\"Account\"><WhereField Name=\"AccountNumber\" Value=\"C001\" /></LookupField></SalesforceObject>" +
                    "<SalesforceObject><Field Name=\"AccountNumber\" Value=\"C003\" /><Field Name=\"Name\" Value=\"Initech\" /><Field Name=\"Industry\" Value=\"Shipping\" /></SalesforceObject>" +
                    "</SalesforceObjects>"),
                SuccessFile = NewFile("ComplexImport", "success.xml"),
                FailFile = NewFile("ComplexImport", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-complex-import", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "Acme Ltd", "Globex" }, org.Names("Account"));
            var globex = org.Records("Account")[1];
            Assert.Equal("Banking", (string)globex["Industry"]);
            Assert.Equal((string)acme["Id"], (string)globex["ParentId"]);
            var contact = org.Records("Contact").Single();
            Assert.Equal(("Smith", (string)acme["Id"]), ((string)contact["LastName"], (string)contact["AccountId"]));
            var succeeded = Load(import.SuccessFile).Elements("SalesforceObject").ToList();
            Assert.Equal(new[] { (string)acme["Id"], (string)globex["Id"] }, succeeded.Select(o => (string)o.Elements("Field").First(f => (string)f.Attribute("Name") == "Id").Attribute("Value")));
            var failed = Load(import.FailFile).Elements("SalesforceObject").Single();
            Assert.Contains("'Shipping'", (string)failed.Element("Error").Element("Description"));
            Assert.Equal((2, 1), (run.Workflow.Tasks[0].OutCount, run.Workflow.Tasks[0].ErrorCount));
        }
    
        [Fact]
        public void ComplexImportUploadsTheChildrenOfChildRecords()
        {
            var org = Start();
            var import = new SalesforceComplexObjectUploadV2
            {
                RestConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ComplexImportTree", "accounts.xml", "<SalesforceObjects Type=\"Account\"><SalesforceObject><Field Name=\"Name\" Value=\"Acme\" />" +
                    "<RelatedObject Type=\"Opportunity\"><Field Name=\"Name\" Value=\"Renewal\" /><Field Name=\"StageName\" Value=\"Prospecting\" /><Field Name=\"CloseDate\" Value=\"2025-06-30\" /><Field Name=\"AccountId\" Value=\"{ParentId}\" />" +
                    "<RelatedObject Type=\"Quote\"><Field Name=\"Name\" Value=\"Renewal quote\" /><Field Name=\"OpportunityId\" Value=\"{ParentId}\" /></RelatedObject></RelatedObject>" +
                    "</SalesforceObject></SalesforceObjects>"),
                SuccessFile = NewFile("ComplexImportTree", "success.xml"),
                FailFile = NewFile("ComplexImportTree", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-complex-import-tree", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var quote = org.Records("Quote").Single();
            Assert.Equal(("Renewal quote", (string)org.Records("Opportunity").Single()["Id"]), ((string)quote["Name"], (string)quote["OpportunityId"]));
        }

        [Fact]
        public void ImportFilesUploadsEachFileAsAVersionLinksItToItsRecordsAndFailsAFileWithoutATitle()
        {
            var org = Start();
            var acme = org.Add("Account", new { Name = "Acme" });
            org.Add("Account", new { Name = "Globex" });
            var terms = NewFile("ImportFiles", "terms.txt", "Terms and conditions");
            var brochure = NewFile("ImportFiles", "brochure.txt", "Our brochure");
            var import = new SalesforceImportFiles
            {
                RestConnectionPointer = Pointer(SignedIn),
                InputFile = NewFile("ImportFiles", "files.xml", "<Files>" +
                    $"<File><Title>Terms</Title><FilePath>{terms.Value}</FilePath><FileLinks><FileLink><LinkedEntityId>{acme["Id"]}</LinkedEntityId><ShareType>V</ShareType><Visibility>AllUsers</Visibility></FileLink></FileLinks></File>" +
                    $"<File><Title>Brochure</Title><FilePath>{brochure.Value}</FilePath><IsMajorVersion>true</IsMajorVersion><FileLinks><FileLink><LinkedEntityLookup Select=\"Id\" From=\"Account\"><WhereField Name=\"Name\" Value=\"Globex\" /></LinkedEntityLookup><ShareType>C</ShareType></FileLink></FileLinks></File>" +
                    $"<File><FilePath>{terms.Value}</FilePath></File>" +
                    "</Files>"),
                SuccessFile = NewFile("ImportFiles", "success.xml"),
                FailFile = NewFile("ImportFiles", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("salesforce-import-files", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var versions = org.Records("ContentVersion");
            Assert.Equal(new[] { "Terms", "Brochure" }, versions.Select(v => (string)v["Title"]));
            Assert.Equal("Our brochure", System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String((string)versions[1]["VersionData"])));
            var links = org.Records("ContentDocumentLink");
            Assert.Equal(new[] { ((string)versions[0]["ContentDocumentId"], (string)acme["Id"], "V"), ((string)versions[1]["ContentDocumentId"], (string)org.Records("Account")[1]["Id"], "C") },
                links.Select(l => ((string)l["ContentDocumentId"], (string)l["LinkedEntityId"], (string)l["ShareType"])));
            var succeeded = Load(import.SuccessFile).Elements("File").ToList();
            Assert.Equal(versions.Select(v => (string)v["Id"]), succeeded.Select(f => (string)f.Element("ContentVersionId")));
            Assert.Equal((string)links[1]["Id"], (string)succeeded[1].Element("FileLinks").Element("FileLink").Element("ContentDocumentLinkId"));
            var failed = Load(import.FailFile).Elements("File").Single();
            Assert.Equal("A Title must be provided for the file", (string)failed.Element("Error").Element("Description"));
        }
}
}
