using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Tasks.Rest;
using System.Xml.Linq;
using Quaberia.VelriRen.Tasks.REST_API_Tasks;
using Xunit;
using static Quaberia.VelriRen.Tests.VelriRenSite;
using ExportTypeEnum = Quaberia.VelriRen.Settings.ExportTypeEnum;

namespace Quaberia.VelriRen.Tests
{
    public class ExportTaskTests
    {
        [Fact]
        public void ExportCompaniesTakesThoseModifiedSinceTheLastRunPageByPageWithTheirStatusFiltersByConditionsAndAWrongKeyIsRefused()
        {
            var site = Start();
            var active = site.Add("company/companies/statuses", new { name = "Active" });
            site.Add("company/companies", new { identifier = "OLD", name = "Old Ltd", status = new { id = active["id"], name = "Active" } }, "2024-01-01T09:00:00Z");
            site.Add("company/companies", new { identifier = "ACME", name = "Acme Ltd", status = new { id = active["id"], name = "Active" } }, "2024-03-01T10:00:00Z");
            site.Add("company/companies", new { identifier = "TEA", name = "Tea Co", status = new { id = active["id"], name = "Active" } }, "2024-03-02T11:30:00Z");
            site.Add("company/companies", new { identifier = "MUG", name = "Mug Co" }, "2024-03-03T08:00:00Z");
            var export = new ExportCompanies { ConnectionPointer = new ConnectionPointer<VelriRenRestConnection>(Rest), OutputFile = NewFile("ExportCompanies", "companies.xml") };
            export.ExportSettings.DateTimeModified = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            export.ExportSettings.PageSize = 2;
            export.ReferencesToFetch.Add("status");

            var run = WorkflowHost.SaveAndRun("velriren-export-companies", null, export);

            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            var companies = Records(export.OutputFile);
            Assert.Equal(new[] { "ACME", "TEA", "MUG" }, companies.Select(c => c.Value("identifier")));
            Assert.Equal("Active", companies[0].Element("status").Element("record").Value("name"));
            Assert.Null(companies[2].Element("status"));
            Assert.Contains(site.Requests, r => r.Path.EndsWith("/company/companies") && r.Query["page"] == "2");
            Assert.Equal(new DateTime(2024, 3, 3, 8, 0, 1), ((ExportCompanies)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.Conditions.Add(new Condition { Field = "name", Comparison = ComparisonEnum.Like, Value = "\"%Co\"" });
            run = WorkflowHost.SaveAndRun("velriren-export-companies-like", null, export);
            Assert.Equal(new[] { "TEA", "MUG" }, Records(export.OutputFile).Select(c => c.Value("identifier")));

            export.ConnectionPointer = new ConnectionPointer<VelriRenRestConnection>(WrongKey);
            run = WorkflowHost.SaveAndRun("velriren-export-companies-refused", null, export);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Invalid company or member API key"));
        }
            /// <summary>Sets the export to take all records into a new output file, runs it and gives the records written.</summary>
        internal static XElement[] Export<T>(BaseVelriRenRestExport<T> task, params string[] references) where T : BaseVelriRenRestObject, new()
        {
            task.ConnectionPointer = new ConnectionPointer<VelriRenRestConnection>(Rest);
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            task.OutputFile = NewFile(task.GetType().Name, "records.xml");
            task.ReferencesToFetch.AddRange(references);
            var run = WorkflowHost.SaveAndRun("velriren-" + task.GetType().Name, null, task);
            Assert.True(run.Workflow.Tasks[0].LastResult == ResultCode.Success, run.Log.All);
            return Records(task.OutputFile);
        }

        /// <summary>Runs the export again with the wrong member key: the service answers 401 and the task ends as a failed connection.</summary>
        internal static void RefusedWithWrongKey<T>(BaseVelriRenRestExport<T> task) where T : BaseVelriRenRestObject, new()
        {
            task.ConnectionPointer = new ConnectionPointer<VelriRenRestConnection>(WrongKey);
            var run = WorkflowHost.SaveAndRun("velriren-refused-" + task.GetType().Name, null, task);
            Assert.Equal(ResultCode.ConnectionFailed, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void TheSettingsExportsListTheirRecordsWithTheReferencesAskedForAndAWrongKeyIsRefused()
        {
            var site = Start();
            var boss = site.Add("system/members", new { identifier = "boss", firstName = "Bea", lastName = "Boss" });
            site.Add("system/members", new { identifier = "ann", firstName = "Ann", lastName = "Clerk", reportsTo = new { id = boss["id"], identifier = "boss" } });
            var hq = site.Add("system/locations", new { name = "Head Office", manager = new { id = boss["id"], name = "Bea Boss" } });
            site.Add("system/locations", new { name = "North", reportsTo = new { id = hq["id"], name = "Head Office" } });
            site.Add("system/departments", new { identifier = "SVC", name = "Services" });
            site.Add("system/departments", new { identifier = "PRO", name = "Projects" });
            site.Add("finance/billingCycles", new { identifier = "M", name = "Monthly", billingOptions = "ProrateFirst" });
            site.Add("finance/billingCycles", new { identifier = "Y", name = "Yearly", billingOptions = "RegularPayment" });
            site.Add("finance/accounting/batches", new { batchIdentifier = "B-1", exportInvoicesFlag = true, closedFlag = true });
            site.Add("finance/accounting/batches", new { batchIdentifier = "B-2", exportInvoicesFlag = false, closedFlag = false });
            var gold = site.Add("service/SLAs", new { name = "Gold" });
            site.Add("finance/agreements/types", new { name = "Block Hours", sla = new { id = gold["id"], name = "Gold" } });
            site.Add("finance/agreements/types", new { name = "Retainer" });

            var members = Export(new ExportMembers(), "reportsTo");
            Assert.Equal(new[] { "boss", "ann" }, members.Select(m => m.Value("identifier")));
            Assert.Equal("Bea", members[1].Element("reportsTo").Element("record").Value("firstName"));
            var locations = Export(new ExportLocations(), "manager", "reportsTo");
            Assert.Equal(new[] { "Head Office", "North" }, locations.Select(l => l.Value("name")));
            Assert.Equal("boss", locations[0].Element("manager").Element("record").Value("identifier"));
            Assert.Equal("Bea Boss", locations[1].Element("reportsTo").Element("record").Element("manager").Value("name"));
            Assert.Equal(new[] { "Services", "Projects" }, Export(new ExportDepartments()).Select(d => d.Value("name")));
            var cycles = Export(new ExportBillingCycles());
            Assert.Equal(new[] { "Monthly", "Yearly" }, cycles.Select(c => c.Value("name")));
            Assert.Equal("ProrateFirst", cycles[0].Value("billingOptions"));
            var batches = Export(new ExportBatches());
            Assert.Equal(new[] { "B-1", "B-2" }, batches.Select(b => b.Value("batchIdentifier")));
            Assert.Equal("false", batches[1].Value("closedFlag"));
            var types = Export(new ExportAgreementTypes(), "sla");
            Assert.Equal(new[] { "Block Hours", "Retainer" }, types.Select(t => t.Value("name")));
            Assert.Equal("Gold", types[0].Element("sla").Element("record").Value("name"));

            RefusedWithWrongKey(new ExportMembers());
            RefusedWithWrongKey(new ExportLocations());
            RefusedWithWrongKey(new ExportDepartments());
            RefusedWithWrongKey(new ExportBillingCycles());
            RefusedWithWrongKey(new ExportBatches());
            RefusedWithWrongKey(new ExportAgreementTypes());
        }

        [Fact]
        public void TheSalesAndFinanceExportsListTheirRecordsWithTheirLinesAndReferencesAndAWrongKeyIsRefused()
        {
            var site = Start();
            var acme = site.Add("company/companies", new { identifier = "ACME", name = "Acme Ltd" });
            var tea = site.Add("company/companies", new { identifier = "TEA", name = "Tea Co" });
            var mug = site.Add("procurement/catalog", new { identifier = "MUG", description = "Mug" });
            var inv1 = site.Add("finance/invoices", new { invoiceNumber = "INV-1", company = new { id = acme["id"], identifier = "ACME" }, total = 120.0 });
            site.Add("finance/invoices", new { invoiceNumber = "INV-2", company = new { id = tea["id"], identifier = "TEA" }, total = 30.0, applyToType = "Agreement", applyToId = 999 });
            var rollout = site.Add("project/projects", new { name = "Rollout", company = new { id = acme["id"], identifier = "ACME" } });
            site.Add("procurement/products", new { description = "Mugs", quantity = 10, price = 12.0, invoice = new { id = inv1["id"] }, catalogItem = new { id = mug["id"], identifier = "MUG" }, project = new { id = rollout["id"] } });
            site.Add("procurement/products", new { description = "Other", quantity = 1, price = 5.0, invoice = new { id = 999 } });
            var po = site.Add("procurement/purchaseorders", new { poNumber = "PO-1", vendorCompany = new { id = tea["id"], identifier = "TEA" } });
            site.Add("procurement/purchaseorders", new { poNumber = "PO-2" });
            site.Add("procurement/purchaseorders/" + po["id"] + "/lineitems", new { description = "Tea chests", quantity = 4, product = new { id = mug["id"], identifier = "MUG" } });
            site.Add("finance/agreements", new { name = "Acme support", company = new { id = acme["id"], identifier = "ACME" } });
            site.Add("finance/agreements", new { name = "Tea support", company = new { id = tea["id"], identifier = "TEA" } });
            site.Add("project/projects", new { name = "Audit", company = new { id = tea["id"], identifier = "TEA" } });
            site.Add("procurement/catalog", new { identifier = "TEAPOT", description = "Teapot", vendor = new { id = tea["id"], identifier = "TEA" } });
            site.Add("sales/activities", new { name = "Call Acme", company = new { id = acme["id"], identifier = "ACME" } });
            site.Add("sales/activities", new { name = "Visit Tea", company = new { id = tea["id"], identifier = "TEA" } });

            var invoices = Export(new ExportInvoices(), "invoiceItems", "invoiceItem/catalogItem", "invoiceItem/project", "company", "agreement", "agreement/agreementAdditions");
            Assert.Equal(new[] { "INV-1", "INV-2" }, invoices.Select(i => i.Value("invoiceNumber")));
            var line = invoices[0].Element("invoiceItems").Elements().Single();
            Assert.Equal("Mugs", line.Value("description"));
            Assert.Equal("Mug", line.Element("catalogItem").Element("record").Value("description"));
            Assert.Equal("Rollout", line.Element("project").Element("record").Value("name"));
            Assert.Empty(invoices[1].Element("invoiceItems").Elements());
            Assert.Equal("Tea Co", invoices[1].Element("company").Element("record").Value("name"));
            Assert.Null(invoices[1].Element("agreement").Element("record"));
            var orders = Export(new ExportPurchaseOrders(), "purchaseOrderItems", "purchaseOrderItem/product");
            Assert.Equal(new[] { "PO-1", "PO-2" }, orders.Select(o => o.Value("poNumber")));
            Assert.Equal("Tea chests", orders[0].Element("purchaseOrderItems").Elements().Single().Value("description"));
            var agreements = Export(new ExportAgreements(), "company");
            Assert.Equal(new[] { "Acme support", "Tea support" }, agreements.Select(a => a.Value("name")));
            Assert.Equal("Acme Ltd", agreements[0].Element("company").Element("record").Value("name"));
            var projects = Export(new ExportProjects(), "company");
            Assert.Equal(new[] { "Rollout", "Audit" }, projects.Select(p => p.Value("name")));
            Assert.Equal("Tea Co", projects[1].Element("company").Element("record").Value("name"));
            var catalog = Export(new ExportCatalogItems(), "vendor");
            Assert.Equal(new[] { "MUG", "TEAPOT" }, catalog.Select(c => c.Value("identifier")));
            Assert.Equal("Tea Co", catalog[1].Element("vendor").Element("record").Value("name"));
            var activities = Export(new ExportActivities(), "company");
            Assert.Equal(new[] { "Call Acme", "Visit Tea" }, activities.Select(a => a.Value("name")));
            Assert.Equal("Acme Ltd", activities[0].Element("company").Element("record").Value("name"));

            RefusedWithWrongKey(new ExportInvoices());
            RefusedWithWrongKey(new ExportPurchaseOrders());
            RefusedWithWrongKey(new ExportAgreements());
            RefusedWithWrongKey(new ExportProjects());
            RefusedWithWrongKey(new ExportCatalogItems());
            RefusedWithWrongKey(new ExportActivities());
        }

        [Fact]
        public void TheProductManagerReadsAndCreatesTheProductsOfTheCatalog()
        {
            var site = Start();
            site.Add("procurement/catalog", new { identifier = "MUG", description = "Mug" });
            site.Add("procurement/productClasses", new { name = "Hardware" });
            var client = new VelriRenRestClient(Rest);

            Assert.Equal(new[] { "MUG" }, client.Get<ProductManager>().Data.Select(p => p.identifier));
            client.Post(new ProductManager { identifier = "TEAPOT", description = "Teapot" });
            Assert.Equal(new[] { "MUG", "TEAPOT" }, site.Store["procurement/catalog"].Select(c => (string)c["identifier"]));
        }

        [Fact]
        public void ADayEntryKeepsAnOverrideTicketWithLetters()
        {
            var site = Start();
            site.Add("time/entries", new { memberId = 7, overrideTicket = "TKT-42a" });
            var client = new VelriRenRestClient(Rest);

            Assert.Equal("TKT-42a", client.Get<Quaberia.VelriRen.Objects.Rest.Time.DayEntry>().Data.Single().overrideTicket);
        }
    }
}
