using System;
using System.IO;
using System.Linq;
using Act.Framework;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using WeltaFen.Act2016;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.ActStandIn.ActTestDatabase;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.WeltaFen.Act2016.Tests
{
    /// <summary>
    /// The ACT! 2016 imports into a stand-in Act! database: what the database then holds, and the
    /// success and fail files.
    /// </summary>
    public class ImportTests
    {
        public static ConnectionPointer<SageActCompany> Connection(string database, string password = Password)
        {
            var company = new SageActCompany { Username = User, Password = password, Company = database };
            using (var service = new ConnectionService())
            {
                company.Title = "ACT! 2016 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            return new ConnectionPointer<SageActCompany>(company);
        }

        static Customer Customer(string id, string forename, string surname, string company, string town)
        {
            return new Customer { Id = id, CompanyName = company, CustomerInvoiceAddress = new Contact { Forename = forename, Surname = surname, Town = town, Country = "GB", Email = forename.ToLower() + "@shop.example" } };
        }

        static ImportContacts ImportContacts(string database, string input, string folder)
        {
            return new ImportContacts { ConnectionPointer = Connection(database), InputFile = FileValue(input), SuccessFile = FileValue(Path.Combine(folder, "contacts-ok.xml")), FailFile = FileValue(Path.Combine(folder, "contacts-fail.xml")), CreateFollowUp = true };
        }

        static ActRecord Stored(string database, string kind, Guid id) => ActDatabase.Open(database).Find(kind, id);

        [Fact]
        public void ImportContactsAddsContactsWithTheirFieldsGroupCompanyAndFollowUpAndFailsOneWithoutId()
        {
            string database = Create("act2016-import-contacts");
            AddCustomField(database, "contact", "CUST_CODE", "Customer Code");
            Guid group, company;
            using (var framework = LogOn(database))
            {
                group = Save(framework.Groups.CreateGroup(), ("TBL_GROUP.NAME", "VIP")).ID;
                company = Save(framework.Companies.CreateCompany(), ("TBL_COMPANY.NAME", "Lee Ltd")).ID;
            }
            var ann = Customer("C1", "Ann", "Lee", "Lee Ltd", "Leeds");
            ann.CustomerDeliveryAddress = new Contact { Town = "York", Country = "FR" };
            ann.CustomFields.Add(new CustomField("Customer Code", "C-1"));
            ann.Groups.Add(new Group { Name = "VIP" });
            var input = Input("act2016-import-contacts", new Company { Customers = new CustomerCollection { ann, Customer("C2", "Bob", "Ray", null, "Hull"), Customer("", "No", "Id", null, "Nowhere") } });
            string folder = Path.GetDirectoryName(input);

            var (workflow, log) = Run("act2016-import-contacts", ImportContacts(database, input, folder));

            Assert.True(workflow.Tasks[0].Success, log.All);
            var imported = Output(Path.Combine(folder, "contacts-ok.xml")).Customers.Cast<Customer>().ToList();
            Assert.Equal(new[] { "C1", "C2" }, imported.Select(c => c.Id));
            var stored = imported.Select(c => Stored(database, "contact", Guid.Parse(c.UniqueId))).ToList();
            Assert.Equal(new[] { "Ann Lee", "Bob Ray" }, stored.Select(r => r["TBL_CONTACT.FULLNAME"]));
            Assert.Equal(new[] { "Leeds", "Hull" }, stored.Select(r => r["TBL_CONTACT.BUSINESS_CITY"]));
            Assert.Equal("United Kingdom", stored[0]["TBL_CONTACT.BUSINESS_COUNTRYNAME"]);
            Assert.Equal("York", stored[0]["TBL_CONTACT.HOME_CITY"]);
            Assert.Equal("France", stored[0]["TBL_CONTACT.HOME_COUNTRYNAME"]);
            Assert.Equal("C-1", stored[0]["TBL_CONTACT.CUST_CODE"]);
            Assert.Equal(company, stored[0]["TBL_CONTACT.COMPANYID"]);
            Assert.Equal(new[] { stored[0].Id }, Stored(database, "group", group).GetLinks("contacts"));
            var followUps = ActDatabase.Open(database).Records("activity");
            Assert.Equal(stored.Select(r => r.Id).OrderBy(i => i), followUps.SelectMany(a => a.GetLinks("contacts")).OrderBy(i => i));
            Assert.All(followUps, a => Assert.Equal("Follow-up", a["TBL_ACTIVITY.REGARDING"]));
            var failed = Output(Path.Combine(folder, "contacts-fail.xml")).Customers.Cast<Customer>().Single();
            Assert.Contains("cannot be null", failed.Errors.Cast<Error>().Single().Description);
        }

        [Fact]
        public void ImportContactsAddsEachContactToTheGroupNamedInTheSettings()
        {
            string database = Create("act2016-import-contacts-group");
            Guid group;
            using (var framework = LogOn(database))
                group = Save(framework.Groups.CreateGroup(), ("TBL_GROUP.NAME", "VIP")).ID;
            var input = Input("act2016-import-contacts-group", new Company { Customers = new CustomerCollection { Customer("C1", "Ann", "Lee", null, "Leeds") } });
            var task = ImportContacts(database, input, Path.GetDirectoryName(input));
            task.GroupName = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "VIP");

            var (workflow, log) = Run("act2016-import-contacts-group", task);

            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Equal(ActDatabase.Open(database).Records("contact").Select(r => r.Id), Stored(database, "group", group).GetLinks("contacts"));
        }

        [Fact]
        public void ImportCompaniesAddsCompaniesWithTheirContactsAndFailsOneWithoutName()
        {
            string database = Create("act2016-import-companies");
            Guid group;
            using (var framework = LogOn(database))
                group = Save(framework.Groups.CreateGroup(), ("TBL_GROUP.NAME", "VIP")).ID;
            var lee = new Customer { Id = "A1", CompanyName = "Lee Ltd", CustomerInvoiceAddress = new Contact { Town = "Leeds", Country = "GB" } };
            lee.Contacts.Add(new Contact { Id = "A1-1", Forename = "Ann", Surname = "Lee", Company = "Lee Ltd" });
            var ray = new Customer { Id = "A2", CompanyName = "Ray plc", CustomerInvoiceAddress = new Contact { Town = "Hull" } };
            ray.Contacts.Add(new Contact { Id = "A2-1", Forename = "Bob", Surname = "Ray", Company = "Ray plc" });
            var input = Input("act2016-import-companies", new Company { Customers = new CustomerCollection { lee, ray, new Customer { Id = "A3" } } });
            string folder = Path.GetDirectoryName(input);

            var (workflow, log) = Run("act2016-import-companies", new ImportCompanies { ConnectionPointer = Connection(database), InputFile = FileValue(input), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")), GroupName = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "VIP") });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var imported = Output(Path.Combine(folder, "ok.xml")).Customers.Cast<Customer>().ToList();
            Assert.Equal(new[] { "A1", "A2" }, imported.Select(c => c.Id));
            var companies = imported.Select(c => Stored(database, "company", Guid.Parse(c.UniqueId))).ToList();
            Assert.Equal(new[] { "Lee Ltd", "Ray plc" }, companies.Select(r => r["TBL_COMPANY.NAME"]));
            Assert.Equal(new[] { "Leeds", "Hull" }, companies.Select(r => r["TBL_COMPANY.BUSINESS_CITY"]));
            Assert.Equal("United Kingdom", companies[0]["TBL_COMPANY.BUSINESS_COUNTRYNAME"]);
            var contacts = ActDatabase.Open(database).Records("contact");
            Assert.Equal(new[] { ("Ann Lee", companies[0].Id), ("Bob Ray", companies[1].Id) }, contacts.Select(r => ((string)r["TBL_CONTACT.FULLNAME"], (Guid)r["TBL_CONTACT.COMPANYID"])).OrderBy(c => c.Item1));
            Assert.Equal(contacts.Select(r => r.Id).OrderBy(i => i), Stored(database, "group", group).GetLinks("contacts").OrderBy(i => i));
            var failed = Output(Path.Combine(folder, "fail.xml")).Customers.Cast<Customer>().Single();
            Assert.Equal("A3", failed.Id);
            Assert.Contains("company name specified was empty", failed.Errors.Cast<Error>().Single().Description);
        }

        [Fact]
        public void ImportOpportunitiesAddsOpportunitiesForImportedContactsAndFailsAnUnknownCustomer()
        {
            string database = Create("act2016-import-opportunities");
            AddStage(database, "Sales", "Lead", 10);
            AddCustomField(database, "opportunity", "CUST_REGION", "Region");
            var pat = ActDatabase.Open(database);
            Guid patId = pat.AddUser("Pat", "pw", "Pat Jones").Id;
            pat.Save();
            using (var framework = LogOn(database))
            {
                framework.Products.CreateProduct("Widget", "W-1", 12.5m, 4m);
            }
            var contacts = Input("act2016-import-opportunities", new Company { Customers = new CustomerCollection { Customer("C1", "Ann", "Lee", null, "Leeds") } });
            string folder = Path.GetDirectoryName(contacts);
            SalesOrder Order(string id, string customer, string sku, string name, double quantity, double price)
            {
                var order = new SalesOrder { Id = id, SalesOrderAddress = new Contact { Forename = "Order", Surname = id }, CustomerId = customer, SalesOrderDate = new DateTime(2026, 3, 1), Status = "Won", TakenBy = "Pat Jones" };
                order.SalesOrderItems.Add(new Item { Sku = sku, Name = name, QtyOrdered = quantity, UnitPrice = price });
                order.CustomFields.Add(new CustomField("TBL_OPPORTUNITY.CUST_REGION", "North"));
                return order;
            }
            var orders = Input("act2016-import-opportunities", new Company { SalesOrders = new SalesOrderCollection { Order("SO-1", "C1", "W-1", "Widget", 2, 12.5), Order("SO-2", "C1", "G-9", "Gadget", 1, 40), Order("SO-3", "NOPE", "W-1", "Widget", 1, 12.5) } });
            var task = new ImportOpportunities { ConnectionPointer = Connection(database), InputFile = FileValue(orders), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")), AutoCreateProducts = true };

            var (workflow, log) = Run("act2016-import-opportunities", ImportContacts(database, contacts, folder), task);

            Assert.True(workflow.Tasks[1].Success, log.All);
            var imported = Output(Path.Combine(folder, "ok.xml")).SalesOrders.Cast<SalesOrder>().ToList();
            Assert.Equal(new[] { "SO-1", "SO-2" }, imported.Select(o => o.Id));
            var ann = Guid.Parse(Output(Path.Combine(folder, "contacts-ok.xml")).Customers.Cast<Customer>().Single().UniqueId);
            var stored = imported.Select(o => Stored(database, "opportunity", Guid.Parse(o.SalesOrderNumber))).ToList();
            Assert.Equal(new[] { "Order SO-1", "Order SO-2" }, stored.Select(r => r["TBL_OPPORTUNITY.NAME"]));
            Assert.All(stored, r => Assert.Equal((1, 10, patId, "North", ann), ((int)r["TBL_OPPORTUNITY.STATUS"], (int)r["TBL_OPPORTUNITY.PROBABILITY"], (Guid)r["TBL_OPPORTUNITY.RECORDMANAGERID"], (string)r["TBL_OPPORTUNITY.CUST_REGION"], r.GetLinks("contacts").Single())));
            var lines = ActDatabase.Open(database).Records("opportunityproduct");
            Assert.Equal(new[] { ("W-1", 2m, 12.5m, stored[0].Id), ("G-9", 1m, 40m, stored[1].Id) }, lines.Select(l => ((string)l["TBL_OPPORTUNITY_PRODUCT.ITEMNUMBER"], (decimal)l["TBL_OPPORTUNITY_PRODUCT.QUANTITY"], (decimal)l["TBL_OPPORTUNITY_PRODUCT.PRICE"], (Guid)l["TBL_OPPORTUNITY_PRODUCT.OPPORTUNITYID"])));
            Assert.Contains(ActDatabase.Open(database).Records("product"), p => (string)p["TBL_PRODUCT.NAME"] == "Gadget" && (decimal)p["TBL_PRODUCT.PRICE"] == 40m);
            var failed = Output(Path.Combine(folder, "fail.xml")).SalesOrders.Cast<SalesOrder>().Single();
            Assert.Equal("SO-3", failed.Id);
            Assert.Contains("No Contact record was found", failed.Errors.Cast<Error>().Single().Description);
        }
    }
}
