using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Tasks;
using Xunit;
using static Quaberia.ERP.Sage50CAV2024_1.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50CAV2024_1.Tests
{
    public class TraderTests
    {
        public TraderTests()
        {
            Connection.ToString();
        }

        [Fact]
        public void ImportCustomersCreatesAndUpdatesAndFailsAnUnknownCurrency()
        {
            var folder = Input("import-customers", "Customers",
                new Customer { ExternalId = "c-1", Name = "Aspen Cafe", Contact = "Ann Aspen", City = "Halifax", Email = "ann@aspen.example", PriceList = "Preferred" },
                new Customer { ExternalId = "c-2", Name = "Maple Foods", Phone1 = "416-555-0100", CurrencyCode = "USD" },
                new Customer { ExternalId = "c-3", Name = "Elm Deli", CurrencyCode = "XYZ" });
            var task = new ImportCustomers { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-customers", task);

            var customers = Query("select c.sName, c.sCntcName, c.sCity, c.sPhone1, c.sStreet1, r.sCurrCode, p.sDesc from tCustomr c join tCurrncy r on r.lId = c.lCurrncyId join tPrcList p on p.lId = c.lPrcListId").ToDictionary(r => (string)r["sName"]);
            Assert.Equal(new[] { "Aspen Cafe", "Birch Bakery", "Maple Foods" }, customers.Keys.OrderBy(k => k));
            Assert.Equal("Ann Aspen", customers["Aspen Cafe"]["sCntcName"]);
            Assert.Equal("Preferred", customers["Aspen Cafe"]["sDesc"]);
            Assert.Equal("416-555-0100", customers["Maple Foods"]["sPhone1"]);
            Assert.Equal("1 Maple Road", customers["Maple Foods"]["sStreet1"]);
            Assert.Equal("USD", customers["Maple Foods"]["sCurrCode"]);
            Assert.Equal(new[] { "Aspen Cafe", "Maple Foods" }, Output<Customer>(Path.Combine(folder, "ok.xml"), "Customers").Select(c => c.Name));
            var failed = Output<Customer>(Path.Combine(folder, "fail.xml"), "Customers").Single();
            Assert.Equal("c-3", failed.ExternalId);
            Assert.Contains(failed.Errors, e => e.Message.Contains("XYZ"));
        }
    
        [Fact]
        public void ExportCustomersWritesEveryCustomerAndLogsABadFilter()
        {
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-customers");
            var task = new ExportCustomers { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "customers.xml")) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            Run("export-customers", task);

            var customers = Output<Customer>(Path.Combine(folder, "customers.xml"), "Customers").ToDictionary(c => c.Name);
            Assert.True(customers.Count >= 2);
            Assert.Equal("Toronto", customers["Maple Foods"].City);
            Assert.Equal("hello@birch.example", customers["Birch Bakery"].Email);
            Assert.Equal("Preferred", customers["Birch Bakery"].PriceList);
            Assert.Equal("CAD", customers["Birch Bakery"].CurrencyCode);

            task.OutputFile = FileValue(Path.Combine(folder, "filtered.xml"));
            task.Filters.Add(new Where { FieldName = "tCustomr.sNoSuchColumn", Comparison = ComparisonEnum.Equals, Value = "x" });
            var (workflow, log) = Quaberia.Tests.Shared.WorkflowHost.SaveAndRun("export-customers-bad-filter", null, task);

            Assert.Contains(log.Errors, e => e.Contains("sNoSuchColumn"));
            Assert.Equal(ResultCode.Fail, workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ExportCustomersFailsWithoutTheConnectorFiles()
        {
            var sdkFile = Path.Combine(Core.RunTime.ApplicationDirectory, "Sage.Logger.dll");
            File.Move(sdkFile, sdkFile + ".removed");
            try
            {
                var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-customers-not-installed");
                var (workflow, log) = Quaberia.Tests.Shared.WorkflowHost.SaveAndRun("export-customers-not-installed", null, new ExportCustomers { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "customers.xml")) });
                Assert.Contains(log.Errors, e => e.Contains("needs to be installed separately"));
                Assert.Equal((ResultCode.Fail, 1), (workflow.Tasks[0].LastResult, workflow.Tasks[0].ErrorCount));
            }
            finally
            {
                File.Move(sdkFile + ".removed", sdkFile);
            }
        }

        [Fact]
        public void ExportVendorsWritesVendorsWithTheirCurrencyAndLeavesOutOneWithoutACurrency()
        {
            Execute("insert into tVendor (lId, sName, lCurrncyId, dtASDate, tmASTime) values (9, 'Orphan Vendor', 99, '2026-01-08', '1899-12-30 12:00:00')");
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-vendors");
            var task = new ExportVendors { ConnectionPointer = Connection, OutputFile = FileValue(Path.Combine(folder, "vendors.xml")) };
            task.ExportSettings.ExportType = ExportTypeEnum.All;

            Run("export-vendors", task);

            var vendors = Output<Vendor>(Path.Combine(folder, "vendors.xml"), "Vendors").ToDictionary(v => v.Name);
            Assert.Equal("Calgary", vendors["Pine Supplies"].City);
            Assert.Equal("CAD", vendors["Pine Supplies"].CurrencyCode);
            Assert.Equal("USD", vendors["Cedar Wholesale"].CurrencyCode);
            Assert.Equal("sales@cedar.example", vendors["Cedar Wholesale"].Email);
            Assert.DoesNotContain("Orphan Vendor", vendors.Keys);
        }
    }
}
