using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The account imports create and update customers and suppliers through the sales and
    /// purchase ledgers; an account the code rejects goes to the fail file with its message.
    /// </summary>
    public class AccountTests
    {
        private static T Import<T>(T task, string name, WeltaFen.Objects.Company records, out string success, out string fail) where T : Quaberia.Core.Task
        {
            var folder = Path.GetDirectoryName(Input(name, records));
            success = Path.Combine(folder, "success.xml");
            fail = Path.Combine(folder, "fail.xml");
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, name + ".xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            return task;
        }

        [Fact]
        public void ImportCustomers()
        {
            var standardRate = StandardRate;
            var existing = Add("SLCustomerAccount", ("CustomerAccountNumber", "ACME01"), ("CustomerAccountName", "Acme Old Name"), ("DefaultTaxCodeID", standardRate));
            var input = new WeltaFen.Objects.Company();
            input.Customers.Add(new Customer { AccountReference = "ACME01", CompanyName = "Acme Trading", CreditLimit = 5000 });
            input.Customers.Add(new Customer { AccountReference = "BETA01", CompanyName = "Beta Supplies", CreditLimit = 250, VatNumber = "GB987654321" });
            input.Customers.Add(new Customer { AccountReference = "GAMMA01", CompanyName = "Gamma Ltd", CreditLimit = -1 });

            var task = Import(new ImportCustomers(), "customers", input, out var success, out var fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-customers", null, task);

            var customers = Rows("SLCustomerAccount").ToDictionary(r => (string)r["CustomerAccountNumber"]);
            Assert.True(customers.ContainsKey("BETA01"), log.All);
            Assert.Equal(existing, customers["ACME01"]["SLCustomerAccountID"]);
            Assert.Equal("Acme Trading", customers["ACME01"]["CustomerAccountName"]);
            Assert.Equal("Beta Supplies", customers["BETA01"]["CustomerAccountName"]);
            Assert.Equal(standardRate, customers["BETA01"]["DefaultTaxCodeID"]);
            Assert.DoesNotContain("GAMMA01", customers.Keys);
            Assert.Equal(new[] { "ACME01", "BETA01" }, Output(success).Customers.Select(c => c.AccountReference));
            var failed = Output(fail).Customers.Single();
            Assert.Equal("GAMMA01", failed.AccountReference);
            Assert.Contains(failed.Errors, e => e.Description == "The credit limit cannot be negative.");

            // Exported from the same company, the new customer has what the import gave it and the standard price band.
            var file = Path.Combine(WorkflowHost.NewFolder("customers-export"), "customers.xml");
            var export = new ExportCustomersV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.SdkQuerySettings.Where.Add(new Quaberia.Database.SqlBuilder.Objects.Where { FieldName = "SLCustomerAccount.CustomerAccountNumber", Comparison = ComparisonEnum.Equals, Value = "BETA01" });
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-customers-export", null, export);
            var beta = Assert.Single(XDocument.Load(file).Root.Element("Customers").Elements());
            Assert.Equal(250d, (double)beta.Element("CreditLimit"));
            Assert.Equal("GBP", (string)beta.Element("Currency"));
            Assert.Equal("GB987654321", (string)beta.Element("VatNumber"));
            Assert.Equal("Standard", (string)beta.Element("PriceListReference"));
        }
    

        [Fact]
        public void ImportSuppliers()
        {
            var standardRate = StandardRate;
            var existing = Add("PLSupplierAccount", ("SupplierAccountNumber", "PAPER01"), ("SupplierAccountName", "Paper Old Name"), ("DefaultTaxCodeID", standardRate));
            var input = new WeltaFen.Objects.Company();
            input.Suppliers.Add(new Supplier { AccountReference = "PAPER01", CompanyName = "Paper Mill Ltd", CreditLimit = 1000 });
            input.Suppliers.Add(new Supplier { AccountReference = "INK01", CompanyName = "Ink Works", CreditLimit = 300 });
            input.Suppliers.Add(new Supplier { AccountReference = "NONAME1" });

            var task = Import(new ImportSuppliers(), "suppliers", input, out var success, out var fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-suppliers", null, task);

            var suppliers = Rows("PLSupplierAccount").ToDictionary(r => (string)r["SupplierAccountNumber"]);
            Assert.True(suppliers.ContainsKey("INK01"), log.All);
            Assert.Equal(existing, suppliers["PAPER01"]["PLSupplierAccountID"]);
            Assert.Equal("Paper Mill Ltd", suppliers["PAPER01"]["SupplierAccountName"]);
            Assert.Equal("Ink Works", suppliers["INK01"]["SupplierAccountName"]);
            Assert.Equal(standardRate, suppliers["INK01"]["DefaultTaxCodeID"]);
            Assert.DoesNotContain("NONAME1", suppliers.Keys);
            Assert.Equal(new[] { "PAPER01", "INK01" }, Output(success).Suppliers.Select(c => c.AccountReference));
            var failed = Output(fail).Suppliers.Single();
            Assert.Equal("NONAME1", failed.AccountReference);
            Assert.Contains(failed.Errors, e => e.Description == "The company name cannot be blank when creating a new supplier in Sage.");
        }

        /// <summary>
        /// A new contact of a customer and of a supplier keeps the telephone and e-mail address
        /// it was imported with.
        /// </summary>
        [Fact]
        public void ImportAccountsStoreTheDetailsOfANewContact()
        {
            var standardRate = StandardRate;
            var input = new WeltaFen.Objects.Company();
            var customer = new Customer { AccountReference = "CONT01", CompanyName = "Contact Trading", CreditLimit = 100 };
            customer.Contacts = new ContactCollection { new Contact { Forename = "Ann", Surname = "Lee", Telephone = "0161 496 0001", Email = "ann@contact.example" } };
            input.Customers.Add(customer);
            var supplier = new Supplier { AccountReference = "CONT02", CompanyName = "Contact Supplies", CreditLimit = 100 };
            supplier.Contacts = new ContactCollection { new Contact { Forename = "Bob", Surname = "Ray", Telephone = "0161 496 0002", Email = "bob@contact.example" } };
            input.Suppliers.Add(supplier);

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-contacts", null,
                Import(new ImportCustomers(), "contact-customers", input, out _, out _), Import(new ImportSuppliers(), "contact-suppliers", input, out _, out _));

            bool Stored(string table, string column, string value) => Rows(table).Any(v => v.TryGetValue(column, out var x) && (string)x == value);
            Assert.True(Stored("SLCustomerContactValue", "ContactValue", "ann@contact.example"), log.All);
            Assert.True(Stored("SLCustomerContactValue", "ValueSubscriberNumber", "0161 496 0001"));
            Assert.True(Stored("PLSupplierContactValue", "ContactValue", "bob@contact.example"));
            Assert.True(Stored("PLSupplierContactValue", "ValueSubscriberNumber", "0161 496 0002"));
        }
    }
}
