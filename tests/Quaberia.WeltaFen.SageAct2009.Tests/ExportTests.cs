using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using WeltaFen.SageAct2009;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static Quaberia.Tests.ActStandIn.ActTestDatabase;

namespace Quaberia.WeltaFen.SageAct2009.Tests
{
    /// <summary>
    /// The Sage ACT! 2009 exports against a stand-in Act! database: every record, records edited
    /// since the last run, and a refused logon.
    /// </summary>
    public class ExportTests
    {
        static ConnectionPointer<SageActCompany> Connection(string database, string password = Password)
        {
            var company = new SageActCompany { Username = User, Password = password, Company = database };
            using (var service = new ConnectionService())
            {
                company.Title = "ACT! 2009 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            return new ConnectionPointer<SageActCompany>(company);
        }

        static QuaberiaObject List(params string[] values) => new QuaberiaObject(QuaberiaObjectType.ListValue, values.ToList());

        [Fact]
        public void ExportContactsWritesEachContactWithBothAddressesAndNothingOnARefusedLogon()
        {
            string database = Create("act2009-contacts");
            using (var framework = LogOn(database))
            {
                Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Ann"), ("TBL_CONTACT.LASTNAME", "Lee"), ("TBL_CONTACT.COMPANYNAME", "Lee Ltd"),
                    ("TBL_CONTACT.BUSINESS_CITY", "Leeds"), ("TBL_CONTACT.BUSINESS_COUNTRYNAME", "United Kingdom"), ("TBL_CONTACT.BUSINESS_EMAIL", "ann@lee.example"),
                    ("TBL_CONTACT.HOME_CITY", "York"), ("TBL_CONTACT.PERSONAL_EMAIL", "ann@home.example"));
                Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Bob"), ("TBL_CONTACT.LASTNAME", "Ray"), ("TBL_CONTACT.BUSINESS_CITY", "Hull"));
            }
            string folder = WorkflowHost.NewFolder("act2009-contacts");

            var (workflow, log) = Run("act2009-export-contacts", new ExportContacts { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var customers = Output(Path.Combine(folder, "all.xml")).Customers.Cast<Customer>().OrderBy(c => c.CustomerInvoiceAddress.Forename).ToList();
            Assert.Equal(new[] { "Ann", "Bob" }, customers.Select(c => c.CustomerInvoiceAddress.Forename));
            Assert.Equal("Lee Ltd", customers[0].CompanyName);
            Assert.Equal("Leeds", customers[0].CustomerInvoiceAddress.Town);
            Assert.Equal("GB", customers[0].CustomerInvoiceAddress.Country);
            Assert.Equal("ann@lee.example", customers[0].CustomerInvoiceAddress.Email);
            Assert.Equal("York", customers[0].CustomerDeliveryAddress.Town);
            Assert.Equal("ann@home.example", customers[0].CustomerDeliveryAddress.Email);
            Assert.All(customers, c => Assert.True(Guid.TryParse(c.UniqueId, out _)));
            Assert.Equal(2, workflow.Tasks[0].OutCount);

            (workflow, log) = Run("act2009-export-contacts-refused", new ExportContacts { ConnectionPointer = Connection(database, "wrong"), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "refused.xml")) });

            Assert.False(workflow.Tasks[0].Success);
            Assert.Contains("No connection to Sage ACT!", log.All);
            Assert.Empty(Output(Path.Combine(folder, "refused.xml")).Customers);
        }

        [Fact]
        public void ExportOpportunitiesWritesAllWithTheirContactAndProductsOrThoseOfTheFilterFile()
        {
            string database = Create("act2009-opportunities");
            AddStage(database, "Sales", "Lead", 10);
            AddCustomField(database, "opportunity", "USER1", "Region");
            using (var framework = LogOn(database))
            {
                var contact = Save(framework.Contacts.CreateContact(), ("TBL_CONTACT.FIRSTNAME", "Ann"), ("TBL_CONTACT.LASTNAME", "Lee"), ("TBL_CONTACT.COMPANYNAME", "Lee Ltd"),
                    ("TBL_CONTACT.BUSINESS_CITY", "Leeds"), ("TBL_CONTACT.BUSINESS_COUNTRYNAME", "United Kingdom"));
                var stage = new Act.Framework.Opportunities.StageManager(framework).Processes[0].Stages[0];
                var first = framework.Opportunities.CreateOpportunity("Deal A", Act.Framework.Opportunities.OpportunityStatus.Open, stage, new DateTime(2026, 3, 1), false);
                first.UpdateContacts(new[] { contact.ID }, null);
                first.AddProduct("Widget", "W-1", 4m, 12.5m, 2m, 10m);
                first.AddProduct("Gadget", "G-1", 15m, 40m, 1m, 0m);
                first.SetOpportunityField(0, "North");
                first.Update();
                var second = framework.Opportunities.CreateOpportunity("Deal B", Act.Framework.Opportunities.OpportunityStatus.Won, stage, new DateTime(2026, 4, 1), false);
                second.AddProduct("Widget", "W-1", 4m, 12.5m, 5m, 0m);
                second.Update();
            }
            string folder = WorkflowHost.NewFolder("act2009-opportunities");
            string filter = Write(folder, "filter.xml", "<Lookup><Criteria logical=\"None\" column=\"TBL_OPPORTUNITY.NAME\" operator=\"EqualTo\" value=\"Deal B\"/></Lookup>");

            var (workflow, log) = Run("act2009-export-opportunities", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var orders = Output(Path.Combine(folder, "all.xml")).SalesOrders.Cast<SalesOrder>().OrderBy(o => o.SalesOrderDate).ToList();
            Assert.Equal(new[] { "Open", "Won" }, orders.Select(o => o.Status));
            Assert.All(orders, o => Assert.Equal("Sales", o.Process));
            Assert.All(orders, o => Assert.Equal("Lead", o.Stage));
            Assert.All(orders, o => Assert.Equal(User, o.TakenBy));
            Assert.Equal("Leeds", orders[0].SalesOrderAddress.Town);
            Assert.Equal("GB", orders[0].SalesOrderDeliveryAddress.Country);
            Assert.Null(orders[1].SalesOrderAddress?.Town);
            var items = orders[0].SalesOrderItems.Cast<Item>().OrderBy(i => i.Sku).ToList();
            Assert.Equal(new[] { "G-1", "W-1" }, items.Select(i => i.Sku));
            Assert.Equal(new double?[] { 1, 2 }, items.Select(i => i.QtyOrdered));
            Assert.Equal(new double?[] { 40, 12.5 }, items.Select(i => i.UnitPrice));
            Assert.Equal(new double?[] { 0, 10 }, items.Select(i => i.UnitDiscountPercentage));
            Assert.Equal("North", orders[0].CustomFields.Cast<CustomField>().Single(f => f.Name == "Region").Value);
            Assert.Empty(orders[1].CustomFields);

            (workflow, log) = Run("act2009-export-opportunities-filter", new ExportOpportunities { ConnectionPointer = Connection(database), FilterFile = FileValue(filter), OutputFile = FileValue(Path.Combine(folder, "filtered.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var filtered = Output(Path.Combine(folder, "filtered.xml")).SalesOrders.Cast<SalesOrder>().Single();
            Assert.Equal(5.0, filtered.SalesOrderItems.Cast<Item>().Single().QtyOrdered);
        }

        [Fact]
        public void ExportOpportunitiesWritesOnlyTheChosenCustomFields()
        {
            string database = Create("act2009-opportunity-fields");
            AddStage(database, "Sales", "Lead", 10);
            AddCustomField(database, "opportunity", "USER1", "Region");
            AddCustomField(database, "opportunity", "USER2", "Budget");
            using (var framework = LogOn(database))
            {
                var stage = new Act.Framework.Opportunities.StageManager(framework).Processes[0].Stages[0];
                var deal = framework.Opportunities.CreateOpportunity("Deal C", Act.Framework.Opportunities.OpportunityStatus.Open, stage, new DateTime(2026, 5, 1), false);
                deal.SetOpportunityField(0, "North");
                deal.SetOpportunityField(1, "5000");
                deal.Update();
            }
            string folder = WorkflowHost.NewFolder("act2009-opportunity-fields");

            var (workflow, log) = Run("act2009-export-opportunity-fields", new ExportOpportunities { ConnectionPointer = Connection(database), ExportAll = true, OpportunityCustomFields = List("Region"), OutputFile = FileValue(Path.Combine(folder, "chosen.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var fields = Output(Path.Combine(folder, "chosen.xml")).SalesOrders.Cast<SalesOrder>().Single().CustomFields.Cast<CustomField>();
            Assert.Equal(new[] { "Region:North" }, fields.Select(f => f.Name + ":" + f.Value));
        }

        [Fact]
        public void ExportProductsWritesAllOrOnlyTheProductsEditedSinceTheLastRun()
        {
            string database = Create("act2009-products");
            using (var framework = LogOn(database))
            {
                framework.Products.CreateProduct("Widget", "W-1", 12.5m, 4m);
                framework.Products.CreateProduct("Gadget", "G-1", 40m, 15m);
            }
            string folder = WorkflowHost.NewFolder("act2009-products");

            var (workflow, log) = Run("act2009-export-products", new ExportProducts { ConnectionPointer = Connection(database), ExportAll = true, OutputFile = FileValue(Path.Combine(folder, "all.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var products = Output(Path.Combine(folder, "all.xml")).Products.Cast<Product>().OrderBy(p => p.Sku).ToList();
            Assert.Equal(new[] { "G-1", "W-1" }, products.Select(p => p.Sku));
            Assert.Equal(new[] { "Gadget", "Widget" }, products.Select(p => p.Name));
            Assert.Equal(new double?[] { 40.0, 12.5 }, products.Select(p => p.SalePrice));
            Assert.Equal(new double?[] { 15.0, 4.0 }, products.Select(p => p.LastCostPrice));

            (workflow, log) = Run("act2009-export-products-since", new ExportProducts { ConnectionPointer = Connection(database), LastRan = DateTime.Now.AddDays(1), OutputFile = FileValue(Path.Combine(folder, "since.xml")) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Equal(2, workflow.Tasks[0].InCount);
            Assert.Empty(Output(Path.Combine(folder, "since.xml")).Products);
        }
    }
}
