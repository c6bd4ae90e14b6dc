using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50US.Tests
{
    public class CustomerTests
    {
        public CustomerTests()
        {
            Connection.ToString();
        }

        static Customer Customer(string id, string name, string address1, string state)
        {
            return new Customer
            {
                Id = id,
                Name = name,
                ExternalId = "web-" + id,
                Email = id.ToLower() + "@example.test",
                SalesRepresentativeReference = "REP01",
                BillToContact = new Contact { FirstName = "Pat", LastName = name, Address = new Address { Address1 = address1, City = "Albany", State = state, Zip = "12207" } }
            };
        }

        [Fact]
        public void ImportCustomersAddsTheAccountsAndFailsOneWithAnUnknownState()
        {
            var folder = Input("import-customers", Customer("ACME", "Acme Corp", "1 Main St", "NY"), Customer("BETA", "Beta LLC", "2 Elm St", "NY"), Customer("BAD", "Bad Address Inc", "3 Oak St", "NEW YORK"));
            var task = new ImportCustomers { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-customers", task);

            var customers = All(c => c.Factories.CustomerFactory.List()).ToDictionary(c => c.ID);
            Assert.Equal("Acme Corp", customers["ACME"].Name);
            Assert.Equal("2 Elm St", customers["BETA"].BillToContact.Address.Address1);
            Assert.Equal("acme@example.test", customers["ACME"].Email);
            Assert.False(customers.ContainsKey("BAD"));
            Assert.Equal(new[] { "ACME", "BETA" }, Output<Customer>(Path.Combine(folder, "ok.xml")).Select(c => c.Id));
            var failed = Output<Customer>(Path.Combine(folder, "fail.xml")).Single();
            Assert.Equal("BAD", failed.Id);
            Assert.Contains(failed.BillToContact.ImportMessages, m => m.Field == "State");
        }

        [Fact]
        public void ExportCustomersWritesTheAccounts()
        {
            var folder = Input("seed-customers", Customer("EXP1", "Export One", "10 High St", "NY"), Customer("EXP2", "Export Two", "11 High St", "NY"));
            Run("seed-customers", new ImportCustomers { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });
            var file = Path.Combine(WorkflowHost.NewFolder("export-customers"), "customers.xml");
            var task = new ExportCustomers { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportType = ExportTypeEnum.All };

            Run("export-customers", task);

            var exported = Output<Customer>(file).ToDictionary(c => c.Id);
            Assert.Equal("Export One", exported["EXP1"].Name);
            Assert.Equal("11 High St", exported["EXP2"].BillToContact.Address.Address1);
            Assert.Equal("REP01", exported["EXP1"].SalesRepresentativeReference);

            // A filter chooses the customers; a filter that names no field is refused.
            task.Filters = new FieldFilterList { Filters = { new FieldFilter { Property = "Name", Operator = OperatorEnum.Equal, Value = "Export Two" } } };
            Run("export-customers-filtered", task);
            Assert.Equal(new[] { "EXP2" }, Output<Customer>(file).Select(c => c.Id));

            task.Filters = new FieldFilterList { Filters = { new FieldFilter { Property = string.Empty, Value = "Export Two" } } };
            var log = Run("export-customers-unnamed-field", task);
            Assert.Contains("A field name must be specified.", log.All);
        }

        [Fact]
        public void MaskEditorOpensOnANewTask()
        {
            var task = new ImportCustomers();
            Assert.True(GridEditor.WithUsers(() => GridEditor.Open(task, window =>
            {
                window.Controls.Find("txtValue", true).Cast<TextBox>().Single().Text = "C?????";
                window.Controls.Find("btnOk", true).Cast<Button>().Single().PerformClick();
            }, "AutoGenerateAccountIdSettings", "QuaberiaObjectMask").Any()));
            Assert.Equal("C?????", task.AutoGenerateAccountIdSettings.QuaberiaObjectMask.Value);
        }
    }
}
