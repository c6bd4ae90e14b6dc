using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Tasks.Rest;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;

namespace Quaberia.VelriRen.Tests
{
    public class ImportTaskTests
    {
        static (Core.Workflow Workflow, MemoryLog Log) Import<T>(BaseVelriRenRestImport<T> task, string xml) where T : BaseVelriRenRestObject, new()
        {
            var name = task.GetType().Name;
            task.ConnectionPointer = new ConnectionPointer<VelriRenRestConnection>(Rest);
            task.InputFile = NewFile(name, "input.xml", xml);
            task.SuccessFile = NewFile(name, "success.xml");
            task.FailFile = NewFile(name, "fail.xml");
            return WorkflowHost.SaveAndRun("velriren-" + name, null, task);
        }

        static string ErrorOf(System.Xml.Linq.XElement record) => (string)record.Element("error").Element("errors")?.Element("Error")?.Element("message") ?? (string)record.Element("error").Element("message");

        [Fact]
        public void ImportCompaniesUpdatesTheCompanyMatchedByIdentifierCreatesTheNewOneAndTheServiceRefusesOneWithoutAName()
        {
            var site = Start();
            site.Required["company/companies"] = new[] { "identifier", "name" };
            var acme = site.Add("company/companies", new { identifier = "ACME", name = "Acme Ltd", city = "Leeds" });
            var import = new ImportCompanies { MatchFields = { MatchFieldsEnum.identifier } };

            var run = Import(import, "<Companies><Company><identifier>ACME</identifier><name>Acme Holdings</name></Company>" +
                "<Company><identifier>NEW</identifier><name>New Co</name><city>York</city></Company>" +
                "<Company><identifier>BAD</identifier></Company></Companies>");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "ACME", "NEW" }, site.Store["company/companies"].Select(c => (string)c["identifier"]));
            Assert.Equal("Acme Holdings", (string)acme["name"]);
            Assert.Equal("Leeds", (string)acme["city"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(site.Store["company/companies"].Select(c => (string)c["id"]), imported.Select(c => c.Value("id")));
            Assert.Equal("York", imported[1].Value("city"));
            var failed = Records(import.FailFile).Single();
            Assert.Equal("BAD", failed.Value("identifier"));
            Assert.Equal("name may not be null.", ErrorOf(failed));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal(1, run.Workflow.Tasks[0].ErrorCount);
        }

        [Fact]
        public void ImportCompaniesUpdatesTheCompanyFoundByALookupOnANameWithADoubleQuote()
        {
            var site = Start();
            var screens = site.Add("company/companies", new { identifier = "SCR", name = "12\" Screens" });
            var import = new ImportCompanies();

            var run = Import(import, "<Companies><Company><city>Hull</city><lookups><lookup><matches>" +
                "<match type='Field' fieldName='name' comparison='Equals' valueType='String' value='12&quot; Screens' /></matches></lookup></lookups></Company></Companies>");

            Assert.True(run.Workflow.Tasks[0].ErrorCount == 0, run.Log.All);
            Assert.Equal("Hull", (string)screens["city"]);
        }

        [Fact]
        public void ImportActivitiesAndAgreementsCreateTheirRecordsWithTheAgreementAdditionsAndTheServiceRefusesIncompleteOnes()
        {
            var site = Start();
            site.Required["sales/activities"] = new[] { "name" };
            site.Required["finance/agreements"] = new[] { "name", "company" };
            var acme = site.Add("company/companies", new { identifier = "ACME", name = "Acme Ltd" });
            var call = site.Add("sales/activities", new { name = "Call Acme", notes = "first" });

            var activities = new ImportActivities();
            var run = Import(activities, "<Activities><Activity><id>" + call["id"] + "</id><notes>called back</notes></Activity>" +
                "<Activity><name>Visit Acme</name><company><id>" + acme["id"] + "</id></company></Activity>" +
                "<Activity><notes>no name</notes></Activity></Activities>");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "Call Acme", "Visit Acme" }, site.Store["sales/activities"].Select(a => (string)a["name"]));
            Assert.Equal("called back", (string)call["notes"]);
            Assert.Equal((string)acme["id"], (string)site.Store["sales/activities"][1]["company"]["id"]);
            Assert.Equal(new[] { "Call Acme", "Visit Acme" }, Records(activities.SuccessFile).Select(a => a.Value("name")));
            Assert.Equal("name may not be null.", ErrorOf(Records(activities.FailFile).Single()));

            var agreements = new ImportAgreements();
            run = Import(agreements, "<Agreements><Agreement><name>Acme support</name><company><id>" + acme["id"] + "</id></company>" +
                "<agreementAdditions><agreementAddition><product><id>7</id></product><quantity>2</quantity></agreementAddition>" +
                "<agreementAddition><product><id>8</id></product><quantity>1</quantity></agreementAddition></agreementAdditions></Agreement>" +
                "<Agreement><name>Acme hosting</name><company><id>" + acme["id"] + "</id></company></Agreement>" +
                "<Agreement><name>Nobody's</name></Agreement></Agreements>");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var stored = site.Store["finance/agreements"];
            Assert.Equal(new[] { "Acme support", "Acme hosting" }, stored.Select(a => (string)a["name"]));
            Assert.Equal(new[] { "7", "8" }, site.Store["finance/agreements/" + stored[0]["id"] + "/additions"].Select(a => (string)a["product"]["id"]));
            var imported = Records(agreements.SuccessFile);
            Assert.Equal(2, imported[0].Element("agreementAdditions").Elements().Count());
            Assert.Equal("company may not be null.", ErrorOf(Records(agreements.FailFile).Single()));
        }

        [Fact]
        public void ImportInvoicePaymentsAddsAPaymentToTheInvoiceNamedCapsItAtTheTotalAddsToTheExistingOneOnUpdateAndFailsForAnUnknownInvoice()
        {
            var site = Start();
            var inv1 = site.Add("finance/invoices", new { invoiceNumber = "INV-1", total = 100.0 });
            var inv2 = site.Add("finance/invoices", new { invoiceNumber = "INV-2", total = 50.0 });
            var paid = site.Add("finance/invoices/" + inv2["id"] + "/payments", new { type = "P", amount = 20.0, invoice = new { id = inv2["id"] } });
            var import = new ImportInvoicePayments();

            var run = Import(import, "<InvoicePayments>" +
                "<InvoicePayment><type>payment</type><invoice><identifier>INV-1</identifier></invoice><amount>140</amount><paymentDate>2024-03-01T00:00:00</paymentDate></InvoicePayment>" +
                "<InvoicePayment><type>payment</type><invoice><id>" + inv2["id"] + "</id></invoice><amount>10</amount><operation>update</operation></InvoicePayment>" +
                "<InvoicePayment><type>payment</type><invoice><identifier>INV-9</identifier></invoice><amount>5</amount></InvoicePayment></InvoicePayments>");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var payment = site.Store["finance/invoices/" + inv1["id"] + "/payments"].Single();
            Assert.Equal(100.0, (double)payment["amount"]);
            Assert.Equal("P", (string)payment["type"]);
            Assert.Equal(30.0, (double)paid["amount"]);
            Assert.Single(site.Store["finance/invoices/" + inv2["id"] + "/payments"]);
            Assert.Equal(2, Records(import.SuccessFile).Length);
            Assert.Equal("Couldn't find an invoice on VelriRen with identifier (invoiceNumber) of INV-9.", ErrorOf(Records(import.FailFile).Single()));
        }

        [Fact]
        public void CreateAccountingBatchBatchesTheUnpostedRecordsNamedAndRefusesBadIdsAndAUsedIdentifier()
        {
            var site = Start();
            var inv1 = site.Add("finance/accounting/unpostedinvoices", new { invoiceNumber = "INV-1" });
            var inv2 = site.Add("finance/accounting/unpostedinvoices", new { invoiceNumber = "INV-2" });
            var taxi = site.Add("finance/accounting/unpostedexpenses", new { description = "Taxi", documentDate = "2024-03-01T00:00:00Z", member = new { identifier = "ann" } });
            var batch = new CreateAccountingBatch();

            var run = Import(batch, "<Batches>" +
                "<Batch><batchIdentifier>B-100</batchIdentifier><glRecIds><glRecId>" + inv1["id"] + "</glRecId><glRecId>" + taxi["id"] + "</glRecId></glRecIds></Batch>" +
                "<Batch><batchIdentifier>B-101</batchIdentifier><glRecId>" + inv2["id"] + ",x</glRecId></Batch>" +
                "<Batch><batchIdentifier>B-100</batchIdentifier><glRecId>" + inv2["id"] + "</glRecId></Batch>" +
                "<Batch><batchIdentifier>B-102</batchIdentifier><glRecId>999</glRecId></Batch></Batches>");

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            Assert.Equal(new[] { "B-100" }, site.Store["finance/accounting/batches"].Select(b => (string)b["batchIdentifier"]));
            Assert.Equal(new[] { "INV-2" }, site.Store["finance/accounting/unpostedinvoices"].Select(i => (string)i["invoiceNumber"]));
            Assert.Empty(site.Store["finance/accounting/unpostedexpenses"]);
            var results = Records(batch.SuccessFile).Single().Element("batchItemResults").Elements().ToArray();
            Assert.Equal(new[] { "Invoice", "Expense" }, results.Select(r => r.Value("type")));
            Assert.Equal(new[] { "INV-1", "ann - Taxi - " + new System.DateTime(2024, 3, 1) }, results.Select(r => r.Value("description")));
            var failed = Records(batch.FailFile);
            Assert.Equal(3, failed.Length);
            Assert.StartsWith("The following values provided as glRecIds were invalid 'x'", ErrorOf(failed[0]));
            Assert.Equal("A record with this name already exists.", ErrorOf(failed[1]));
            Assert.Equal("The ids 999 are not unposted records.", ErrorOf(failed[2]));
        }
    }
}
