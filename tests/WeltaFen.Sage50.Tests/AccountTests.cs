using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    public class AccountTests
    {
        public AccountTests()
        {
            Connection.ToString();
        }

        static Customer Customer(string reference, string name, string email)
        {
            var customer = new Customer { Id = "web-" + reference, AccountReference = reference, CompanyName = name, CreditLimit = 500 };
            customer.CustomerInvoiceAddress.Address1 = "1 High Street";
            customer.CustomerInvoiceAddress.Email = email;
            return customer;
        }

        [Fact]
        public void ImportCustomersAddsAccountsAndFailsOneWithoutAName()
        {
            var company = new Company();
            company.Customers.Add(Customer("ACME01", "Acme Ltd", "sales@acme.test"));
            company.Customers.Add(Customer("BETA01", "Beta & Co", "info@beta.test"));
            company.Customers.Add(Customer("NONAME01", "", "x@y.test"));
            var update = Customer("ACME01", "Acme Trading Ltd", "sales@acme.test");
            update.Id = "web-ACME01-2";
            company.Customers.Add(update);
            var folder = Path.GetDirectoryName(Input("customers", company));
            var task = new ImportCustomers { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "customers.xml")),
                SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-customers", null, task);

            var accounts = Records("SalesRecord").ToDictionary(r => r.Text("ACCOUNT_REF"));
            Assert.Equal("Acme Trading Ltd", accounts["ACME01"].Text("NAME"));
            Assert.Equal("4000", accounts["ACME01"].Text("DEF_NOM_CODE"));
            Assert.Equal("Beta & Co", accounts["BETA01"].Text("NAME"));
            Assert.Equal("sales@acme.test", accounts["ACME01"].Text("E_MAIL"));
            Assert.False(accounts.ContainsKey("NONAME01"));
            Assert.Equal(new[] { "ACME01", "BETA01", "ACME01" }, Output(Path.Combine(folder, "ok.xml")).Customers.Cast<Customer>().Select(c => c.AccountReference));
            Assert.Equal("NONAME01", Output(Path.Combine(folder, "fail.xml")).Customers.Cast<Customer>().Single().AccountReference);
        }
    

        [Fact]
        public void ExportCustomersWritesTheAccounts()
        {
            var workspace = Open();
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "EXP01"), ("NAME", "Export One"), ("CURRENCY", 1), ("BALANCE", 10.5));
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "EXP02"), ("NAME", "Export Two"), ("CURRENCY", 1), ("BALANCE", 0.0));
            workspace.Disconnect();
            var file = Path.Combine(WorkflowHost.NewFolder("export-customers"), "customers.xml");
            var task = new ExportCustomers { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            var (workflow, log) = WorkflowHost.SaveAndRun("export-customers", null, task);

            var names = Output(file).Customers.Cast<Customer>().ToDictionary(c => c.AccountReference, c => c.CompanyName);
            Assert.Equal("Export One", names["EXP01"]);
            Assert.Equal("Export Two", names["EXP02"]);

            // Records to Export = New, saved and run again: only the customer added since.
            workspace = Open();
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "EXP03"), ("NAME", "Export Three"), ("CURRENCY", 1));
            workspace.Disconnect();
            ((ExportCustomers)workflow.Tasks[0]).ExportSettings.ExportType = ExportTypeEnum.New;
            Quaberia.Core.Helpers.SerializeHelper.Serialize(workflow.FilePath, workflow);
            (workflow, log) = WorkflowHost.Run(workflow.FilePath);
            Assert.True(workflow.Tasks[0].Success, log.All);
            Assert.Equal(new[] { "EXP03" }, Output(file).Customers.Cast<Customer>().Select(c => c.AccountReference).Where(r => r.StartsWith("EXP")));
        }

        [Fact]
        public void ExportCustomersWithDeliveryAddressesWritesEachAddressAndTheCustomersWithout()
        {
            var workspace = Open();
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "DEL01"), ("NAME", "Two Sites"), ("CURRENCY", 1));
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", "DEL02"), ("NAME", "No Sites"), ("CURRENCY", 1));
            Add(workspace, "SalesDeliveryRecord", ("ACCOUNT_REF", "DEL01"), ("REFERENCE", "1"), ("ADDRESS_1", "Depot"), ("ADDRESS_TYPE", 0));
            Add(workspace, "SalesDeliveryRecord", ("ACCOUNT_REF", "DEL01"), ("REFERENCE", "2"), ("ADDRESS_1", "Shop"), ("ADDRESS_TYPE", 0));
            workspace.Disconnect();
            var file = Path.Combine(WorkflowHost.NewFolder("export-delivery"), "customers.xml");
            var task = new ExportCustomers { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportDeliveryAddresses = true };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            var (workflow, log) = WorkflowHost.SaveAndRun("export-delivery", null, task);

            var customers = Output(file).Customers.Cast<Customer>().ToDictionary(c => c.AccountReference);
            Assert.Equal(new[] { "Depot", "Shop" }, customers["DEL01"].DeliveryAddresses.Cast<Contact>().Select(a => a.Address1));
            Assert.Empty(customers["DEL02"].DeliveryAddresses);
        }
    }
}
