using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Quaberia.Tests.Shared;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using Xunit;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;
using static Quaberia.ERP.Sage50USV2023_0.Tests.SalesTests;

namespace Quaberia.ERP.Sage50USV2023_0.Tests
{
    /// <summary>Customers and vendors: imported (one rejected by the accounts program), then exported back.</summary>
    public class CompanyTests
    {
        public CompanyTests()
        {
            Connection.ToString();
        }

        static (string Folder, QuaberiaObject Input, QuaberiaObject Ok, QuaberiaObject Fail) Files<T>(string name, params T[] records)
        {
            var folder = Input(name, records);
            return (folder, FileValue(Path.Combine(folder, "input.xml")), FileValue(Path.Combine(folder, "ok.xml")), FileValue(Path.Combine(folder, "fail.xml")));
        }

        static Contact Contact(string name, string state) => new Contact { CompanyName = name, FirstName = "Pat", LastName = "Lee", Address = new Address { Address1 = "1 Main St", City = "Albany", State = state, Zip = "12207" } };

        [Fact]
        public void CustomersAreImportedAndExported()
        {
            var files = Files("v2023-import-customers",
                new Customer { Id = "C23A", Name = "Alpha 2023", ExternalId = "w-c23a", Email = "a@example.test", BillToContact = Contact("Alpha 2023", "NY") },
                new Customer { Id = "C23B", Name = "Beta 2023", ExternalId = "w-c23b", BillToContact = Contact("Beta 2023", "NY") },
                new Customer { Id = "C23X", Name = "Bad State 2023", ExternalId = "w-c23x", BillToContact = Contact("Bad State 2023", "NEW YORK") });

            Run("v2023-import-customers", new ImportCustomers { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var customers = All(c => c.Factories.CustomerFactory.List()).ToDictionary(c => c.ID);
            Assert.Equal("Alpha 2023", customers["C23A"].Name);
            Assert.Equal("a@example.test", customers["C23A"].Email);
            Assert.Equal("1 Main St", customers["C23B"].BillToContact.Address.Address1);
            Assert.False(customers.ContainsKey("C23X"));
            Assert.Equal(new[] { "C23A", "C23B" }, Output<Customer>(Path.Combine(files.Folder, "ok.xml")).Select(c => c.Id));
            Assert.Equal("C23X", Output<Customer>(Path.Combine(files.Folder, "fail.xml")).Single().Id);

            var exported = Output<Customer>(Export("v2023-export-customers", () => new ExportCustomers { ConnectionPointer = Connection })).ToDictionary(c => c.Id);
            Assert.Equal("Beta 2023", exported["C23B"].Name);
            Assert.Equal("Albany", exported["C23A"].BillToContact.Address.City);
            Assert.Equal("First Customer Inc", exported["CUST1"].Name);
        }

        [Fact]
        public void VendorsAreImportedAndExported()
        {
            var files = Files("v2023-import-vendors",
                new Vendor { Id = "V23A", Name = "Alpha Supplies", ExternalId = "w-v23a", ExpenseAccountReference = "60000", MailToContact = Contact("Alpha Supplies", "NY") },
                new Vendor { Id = "V23B", Name = "Beta Parts", ExternalId = "w-v23b", MailToContact = Contact("Beta Parts", "NJ"), ShipmentsContact = Contact("Beta Parts Goods In", "PA") },
                new Vendor { Id = "V23X", Name = "No Account Co", ExternalId = "w-v23x", ExpenseAccountReference = "99999" });

            Run("v2023-import-vendors", new ImportVendors { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var vendors = All(c => c.Factories.VendorFactory.List()).ToDictionary(v => v.ID);
            Assert.Equal("Alpha Supplies", vendors["V23A"].Name);
            Assert.Equal("NJ", vendors["V23B"].MailToContact.Address.State);
            Assert.False(vendors.ContainsKey("V23X"));
            Assert.Contains(Output<Vendor>(Path.Combine(files.Folder, "fail.xml")).Single().ImportMessages, m => m.Field == "AccountReference");

            var exported = Output<Vendor>(Export("v2023-export-vendors", () => new ExportVendors { ConnectionPointer = Connection })).ToDictionary(v => v.Id);
            Assert.Equal("60000", exported["V23A"].ExpenseAccountReference);
            Assert.Equal("Beta Parts", exported["V23B"].Name);
            Assert.Equal("PA", exported["V23B"].ShipmentsContact.Address.State);
            Assert.Equal("First Supplies Co", exported["VEND1"].Name);
        }

        [Fact]
        public void MaskEditorOpensOnANewTask()
        {
            var task = new ImportVendors();
            Assert.True(GridEditor.WithUsers(() => GridEditor.Open(task, window =>
            {
                window.Controls.Find("txtValue", true).Cast<TextBox>().Single().Text = "V?????";
                window.Controls.Find("btnOk", true).Cast<Button>().Single().PerformClick();
            }, "AutoGenerateAccountIdSettings", "QuaberiaObjectMask").Any()));
            Assert.Equal("V?????", task.AutoGenerateAccountIdSettings.QuaberiaObjectMask.Value);
        }
    }
}
