using System;
using System.IO;
using System.Linq;
using Act.Framework.Opportunities;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Act2016;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.ActStandIn.ActTestDatabase;
using static Quaberia.Tests.Shared.TestFiles;
using static Quaberia.WeltaFen.Act2016.Tests.ImportTests;
using Product = WeltaFen.Objects.Product;

namespace Quaberia.WeltaFen.Act2016.Tests
{
    /// <summary>
    /// The ACT! 2016 exports from a stand-in Act! database: every record or those of a filter file,
    /// custom fields by name, and the errors the tasks handle.
    /// </summary>
    public class ExportTests
    {
        static QuaberiaObject List(params string[] values) => new QuaberiaObject(QuaberiaObjectType.ListValue, values.ToList());

        [Fact]
        public void ExportContactsWritesTheContactsOfTheFilterFileAndNothingOnARefusedLogon()
        {
            string database = Create("act2016-contacts");
            AddCustomField(database, "contact", "CUST_CODE", "Customer Code");
            using (var framework = LogOn(database))
            {
                foreach (var (name, city, code) in new[] { ("Ann", "Leeds", "C-1"), ("Bob", "Hull", "C-2"), ("Cat", "Leeds", "C-3") })
                {
                    var contact = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", name), ("TBL_CONTACT.BUSINESS_CITY", city), ("TBL_CONTACT.HOME_CITY", "York"), ("TBL_CONTACT.CUST_CODE", code));
                    framework.Notes.CreateNote(framework.Notes.GetNoteTypes()[0], "Called " + name, DateTime.Now, false, contact).Update();
                }
            }
            string folder = WorkflowHost.NewFolder("act2016-contacts");
            string filter = Write(folder, "leeds.xml", "<Lookup><Criteria logical=\"None\" column=\"TBL_CONTACT.BUSINESS_CITY\" operator=\"EqualTo\" value=\"Leeds\"/></Lookup>");

            var (workflow, log) = Run("act2016-export-contacts", new ExportContacts { ConnectionPointer = Connection(database), FilterFile = FileValue(filter), ContactCustomFields = List("Customer Code"), OutputFile = FileValue(Path.Combine(folder, "leeds-contacts.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var customers = Output(Path.Combine(folder, "leeds-contacts.xml")).Customers.Cast<Customer>().OrderBy(c => c.CustomerInvoiceAddress.Forename).ToList();
            Assert.Equal(new[] { "Ann", "Cat" }, customers.Select(c => c.CustomerInvoiceAddress.Forename));
            Assert.All(customers, c => Assert.Equal(("Leeds", "York"), (c.CustomerInvoiceAddress.Town, c.CustomerDeliveryAddress.Town)));
            Assert.Equal(new[] { "C-1", "C-3" }, customers.Select(c => c.CustomFields.Cast<CustomField>().Single().Value));
            Assert.Equal(new[] { "Called Ann", "Called Cat" }, customers.Select(c => c.Notes.Cast<Note>().Single().Text));

            (workflow, log) = Run("act2016-export-contacts-refused", new ExportContacts { ConnectionPointer = Connection(database, "wrong"), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "refused.xml")) });

            Assert.False(workflow.Tasks[0].Success);
            Assert.Contains("No connection to Sage ACT!", log.All);
            Assert.Empty(Output(Path.Combine(folder, "refused.xml")).Customers);
        }

        [Fact]
        public void ExportCompaniesWritesEveryCompanyWithItsContactsAndCustomField()
        {
            string database = Create("act2016-companies");
            AddCustomField(database, "company", "CUST_REGION", "Region");
            using (var framework = LogOn(database))
            {
                foreach (var (name, city, region, contact) in new[] { ("Lee Ltd", "Leeds", "North", "Ann"), ("Ray plc", "Hull", "South", "Bob") })
                {
                    var person = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", contact));
                    var company = framework.Companies.CreateCompany();
                    company.Record.GetLinks("contacts").Add(person.ID);
                    Save(company, ("TBL_COMPANY.NAME", name), ("TBL_COMPANY.BUSINESS_CITY", city), ("TBL_COMPANY.BUSINESS_COUNTRYNAME", "United Kingdom"), ("TBL_COMPANY.CUST_REGION", region));
                }
            }
            string folder = WorkflowHost.NewFolder("act2016-companies");

            var (workflow, log) = Run("act2016-export-companies", new ExportCompanies { ConnectionPointer = Connection(database), ExportAll = true, ExportAllContacts = true, CompanyCustomFields = List("TBL_COMPANY.CUST_REGION"), OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var customers = Output(Path.Combine(folder, "all.xml")).Customers.Cast<Customer>().OrderBy(c => c.CompanyName).ToList();
            Assert.Equal(new[] { "Lee Ltd", "Ray plc" }, customers.Select(c => c.CompanyName));
            Assert.Equal(new[] { "Leeds", "Hull" }, customers.Select(c => c.CustomerInvoiceAddress.Town));
            Assert.All(customers, c => Assert.Equal("GB", c.CustomerInvoiceAddress.Country));
            Assert.Equal(new[] { "North", "South" }, customers.Select(c => c.CustomFields.Cast<CustomField>().Single().Value));
            Assert.Equal(new[] { "Ann", "Bob" }, customers.Select(c => c.Contacts.Cast<Contact>().Single().Forename));
        }

        [Fact]
        public void ExportOpportunitiesWritesEachWithItsContactProductsAndFieldsAndStopsAtOneWithoutAStage()
        {
            string database = Create("act2016-opportunities");
            AddStage(database, "Sales", "Proposal", 50);
            AddCustomField(database, "opportunity", "CUST_REGION", "Region");
            using (var framework = LogOn(database))
            {
                var contact = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Ann"), ("TBL_CONTACT.BUSINESS_CITY", "Leeds"));
                var stage = new StageManager(framework).Processes[0].Stages[0];
                foreach (var (name, quantity, region) in new[] { ("Deal A", 2m, "North"), ("Deal B", 5m, "South") })
                {
                    var opportunity = framework.Opportunities.CreateOpportunity(name, OpportunityStatus.Won, stage, new DateTime(2026, 3, 1), false);
                    opportunity.UpdateContacts(new[] { contact.ID }, null);
                    opportunity.AddProduct("Widget", "W-1", 4m, 12.5m, quantity, 10m);
                    opportunity.SetRecordManager(framework.CurrentUser);
                    Save(opportunity, ("TBL_OPPORTUNITY.CUST_REGION", region));
                }
            }
            string folder = WorkflowHost.NewFolder("act2016-opportunities");

            var (workflow, log) = Run("act2016-export-opportunities", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OpportunityCustomFields = List("Region"), OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var orders = Output(Path.Combine(folder, "all.xml")).SalesOrders.Cast<SalesOrder>().ToList();
            Assert.Equal(new double?[] { 2, 5 }, orders.Select(o => o.SalesOrderItems.Cast<Item>().Single().QtyOrdered));
            Assert.All(orders, o => Assert.Equal(("Sales", "Proposal", "Won", User, "Leeds", 10.0), (o.Process, o.Stage, o.Status, o.TakenBy, o.SalesOrderAddress.Town, o.SalesOrderItems.Cast<Item>().Single().UnitDiscountPercentage)));
            Assert.Equal(new[] { "North", "South" }, orders.Select(o => o.CustomFields.Cast<CustomField>().Single().Value));

            using (var framework = LogOn(database))
            {
                framework.Opportunities.CreateOpportunity("No stage", OpportunityStatus.Open, null, DateTime.Today, false).Update();
            }
            (workflow, log) = Run("act2016-export-opportunities-no-stage", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "no-stage.xml")) });

            Assert.False(workflow.Tasks[0].Success);
            Assert.Contains("NullReferenceException", log.All);
            Assert.Equal(2, Output(Path.Combine(folder, "no-stage.xml")).SalesOrders.Count);
        }

        [Fact]
        public void ExportProductsWritesAllOrOnlyTheProductsEditedSinceTheLastRun()
        {
            string database = Create("act2016-products");
            using (var framework = LogOn(database))
            {
                framework.Products.CreateProduct("Widget", "W-1", 12.5m, 4m);
                framework.Products.CreateProduct("Gadget", "G-1", 40m, 15m);
            }
            string folder = WorkflowHost.NewFolder("act2016-products");

            var (workflow, log) = Run("act2016-export-products", new ExportProducts { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var products = Output(Path.Combine(folder, "all.xml")).Products.Cast<Product>().OrderBy(p => p.Sku).ToList();
            Assert.Equal(new[] { "G-1", "W-1" }, products.Select(p => p.Sku));
            Assert.Equal(new double?[] { 40.0, 12.5 }, products.Select(p => p.SalePrice));
            Assert.Equal(new double?[] { 15.0, 4.0 }, products.Select(p => p.LastCostPrice));

            (workflow, log) = Run("act2016-export-products-since", new ExportProducts { ConnectionPointer = Connection(database), LastRan = DateTime.Now.AddDays(1), OutputFile = FileValue(Path.Combine(folder, "since.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Empty(Output(Path.Combine(folder, "since.xml")).Products);
        }
    }
}
