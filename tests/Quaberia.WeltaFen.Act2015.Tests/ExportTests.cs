using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Act.Framework.Opportunities;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Act2015;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.ActStandIn.ActTestDatabase;
using static Quaberia.Tests.Shared.TestFiles;
using Product = WeltaFen.Objects.Product;

namespace Quaberia.WeltaFen.Act2015.Tests
{
    /// <summary>
    /// The ACT! 2015 exports against a stand-in Act! database: records edited since the last run or
    /// every record, custom fields by name, and the errors the tasks handle.
    /// </summary>
    public class ExportTests
    {
        static ConnectionPointer<SageActCompany> Connection(string database)
        {
            var company = new SageActCompany { Username = User, Password = Password, Company = database };
            using (var service = new ConnectionService())
            {
                company.Title = "ACT! 2015 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            return new ConnectionPointer<SageActCompany>(company);
        }

        static QuaberiaObject List(params string[] values) => new QuaberiaObject(QuaberiaObjectType.ListValue, values.ToList());

        [Fact]
        public void ExportCompaniesWritesTheCompaniesEditedSinceTheLastRunWithTheirContactsAndNothingFromAMissingDatabase()
        {
            string database = Create("act2015-companies");
            AddCustomField(database, "company", "CUST_REGION", "Region");
            using (var framework = LogOn(database))
            {
                foreach (var (name, city, region, contact) in new[] { ("Lee Ltd", "Leeds", "North", "Ann"), ("Ray plc", "Hull", null, "Bob") })
                {
                    var person = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", contact), ("TBL_CONTACT.COMPANYNAME", name));
                    var company = framework.Companies.CreateCompany();
                    company.Record.GetLinks("contacts").Add(person.ID);
                    Save(company, ("TBL_COMPANY.NAME", name), ("TBL_COMPANY.BUSINESS_CITY", city), ("TBL_COMPANY.BUSINESS_COUNTRYNAME", "United Kingdom"), ("TBL_COMPANY.CUST_REGION", region));
                }
            }
            // The window ends at the run's time to the second: the records are a second older.
            System.Threading.Thread.Sleep(1000);
            string folder = WorkflowHost.NewFolder("act2015-companies");

            var (workflow, log) = Run("act2015-export-companies", new ExportCompanies { ConnectionPointer = Connection(database), LastRan = DateTime.Now.AddHours(-1), CompanyCustomFields = List("TBL_COMPANY.CUST_REGION"), OutputFile = FileValue(Path.Combine(folder, "since.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var customers = Output(Path.Combine(folder, "since.xml")).Customers.Cast<Customer>().OrderBy(c => c.CompanyName).ToList();
            Assert.Equal(new[] { "Lee Ltd", "Ray plc" }, customers.Select(c => c.CompanyName));
            Assert.Equal(new[] { "Leeds", "Hull" }, customers.Select(c => c.CustomerInvoiceAddress.Town));
            Assert.All(customers, c => Assert.Equal("GB", c.CustomerInvoiceAddress.Country));
            Assert.Equal("North", customers[0].CustomFields.Cast<CustomField>().Single().Value);
            Assert.Empty(customers[1].CustomFields);
            Assert.Equal(new[] { "Ann", "Bob" }, customers.Select(c => c.Contacts.Cast<Contact>().Single().Forename));

            var missing = new SageActCompany { Username = User, Password = Password, Company = database + "-missing", Title = "ACT! 2015 missing " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(missing);
            (workflow, log) = Run("act2015-export-companies-missing", new ExportCompanies { ConnectionPointer = new ConnectionPointer<SageActCompany>(missing), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "missing.xml")) });

            Assert.False(workflow.Tasks[0].Success);
            Assert.Contains("could not be found", log.All);
            Assert.Empty(Output(Path.Combine(folder, "missing.xml")).Customers);
        }

        [Fact]
        public void ExportContactsWritesTheContactsEditedSinceTheLastRunAndMarksAnUnknownCustomField()
        {
            string database = Create("act2015-contacts");
            AddCustomField(database, "contact", "CUST_CODE", "Customer Code");
            using (var framework = LogOn(database))
            {
                Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Ann"), ("TBL_CONTACT.COMPANYNAME", "Lee Ltd"), ("TBL_CONTACT.BUSINESS_CITY", "Leeds"),
                    ("TBL_CONTACT.HOME_CITY", "York"), ("TBL_CONTACT.CUST_CODE", "C-1"));
                Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Bob"), ("TBL_CONTACT.BUSINESS_CITY", "Hull"), ("TBL_CONTACT.CUST_CODE", "C-2"));
            }
            System.Threading.Thread.Sleep(1000);
            string folder = WorkflowHost.NewFolder("act2015-contacts");

            var (workflow, log) = Run("act2015-export-contacts", new ExportContacts { ConnectionPointer = Connection(database), LastRan = DateTime.Now.AddHours(-1), ContactCustomFields = List("Customer Code", "Nope"), OutputFile = FileValue(Path.Combine(folder, "since.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var customers = Output(Path.Combine(folder, "since.xml")).Customers.Cast<Customer>().OrderBy(c => c.CustomerInvoiceAddress.Forename).ToList();
            Assert.Equal(new[] { "Ann", "Bob" }, customers.Select(c => c.CustomerInvoiceAddress.Forename));
            Assert.Equal(new[] { "Leeds", "Hull" }, customers.Select(c => c.CustomerInvoiceAddress.Town));
            Assert.Equal("Lee Ltd", customers[0].CompanyName);
            Assert.Equal("York", customers[0].CustomerDeliveryAddress.Town);
            Assert.Equal(new[] { "C-1", "C-2" }, customers.Select(c => c.CustomFields.Cast<CustomField>().Single(f => f.Name == "Customer Code").Value));
            Assert.All(customers, c => Assert.Contains(c.Errors.Cast<Error>(), e => e.Description.Contains("Nope")));
        }

        [Fact]
        public void ExportOpportunitiesWritesEachWithItsContactProductsAndFieldsAndStopsAtOneWithoutAStage()
        {
            string database = Create("act2015-opportunities");
            AddStage(database, "Sales", "Proposal", 50);
            AddCustomField(database, "opportunity", "CUST_REGION", "Region");
            using (var framework = LogOn(database))
            {
                var contact = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Ann"), ("TBL_CONTACT.BUSINESS_CITY", "Leeds"));
                var stage = new StageManager(framework).Processes[0].Stages[0];
                foreach (var (name, quantity) in new[] { ("Deal A", 2m), ("Deal B", 5m) })
                {
                    var opportunity = framework.Opportunities.CreateOpportunity(name, OpportunityStatus.Open, stage, new DateTime(2026, 3, 1), false);
                    opportunity.UpdateContacts(new[] { contact.ID }, null);
                    opportunity.AddProduct("Widget", "W-1", 4m, 12.5m, quantity, 0m);
                    opportunity.SetRecordManager(framework.CurrentUser);
                    Save(opportunity, ("TBL_OPPORTUNITY.CUST_REGION", name == "Deal A" ? "North" : "South"));
                }
            }
            string folder = WorkflowHost.NewFolder("act2015-opportunities");

            var (workflow, log) = Run("act2015-export-opportunities", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OpportunityCustomFields = List("Region"), OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var orders = Output(Path.Combine(folder, "all.xml")).SalesOrders.Cast<SalesOrder>().ToList();
            Assert.Equal(new double?[] { 2, 5 }, orders.Select(o => o.SalesOrderItems.Cast<Item>().Single().QtyOrdered));
            Assert.All(orders, o => Assert.Equal(("Sales", "Proposal", "Open", User, "Leeds"), (o.Process, o.Stage, o.Status, o.TakenBy, o.SalesOrderAddress.Town)));
            Assert.Equal(new[] { "North", "South" }, orders.Select(o => o.CustomFields.Cast<CustomField>().Single(f => f.Name == "Region").Value));

            using (var framework = LogOn(database))
            {
                framework.Opportunities.CreateOpportunity("No stage", OpportunityStatus.Open, null, DateTime.Today, false).Update();
            }
            (workflow, log) = Run("act2015-export-opportunities-no-stage", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "no-stage.xml")) });

            Assert.False(workflow.Tasks[0].Success);
            Assert.Contains("NullReferenceException", log.All);
            Assert.Equal(2, Output(Path.Combine(folder, "no-stage.xml")).SalesOrders.Count);
        }

        [Fact]
        public void ExportProductsWritesAllOrOnlyTheProductsEditedSinceTheLastRun()
        {
            string database = Create("act2015-products");
            using (var framework = LogOn(database))
            {
                framework.Products.CreateProduct("Widget", "W-1", 12.5m, 4m);
                framework.Products.CreateProduct("Gadget", "G-1", 40m, 15m);
            }
            string folder = WorkflowHost.NewFolder("act2015-products");

            var (workflow, log) = Run("act2015-export-products", new ExportProducts { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var products = Output(Path.Combine(folder, "all.xml")).Products.Cast<Product>().OrderBy(p => p.Sku).ToList();
            Assert.Equal(new[] { "G-1", "W-1" }, products.Select(p => p.Sku));
            Assert.Equal(new double?[] { 40.0, 12.5 }, products.Select(p => p.SalePrice));
            Assert.Equal(new double?[] { 15.0, 4.0 }, products.Select(p => p.LastCostPrice));

            (workflow, log) = Run("act2015-export-products-since", new ExportProducts { ConnectionPointer = Connection(database), LastRan = DateTime.Now.AddDays(1), OutputFile = FileValue(Path.Combine(folder, "since.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Empty(Output(Path.Combine(folder, "since.xml")).Products);
        }
    }
}
