using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V8.Tests
{
    /// <summary>
    /// Export Discount Groups with a refused logon (its export from the SQL Server stand-in is in
    /// DiscountGroupExportTests).
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void ExportDiscountGroupsWritesAnEmptyCompanyWhenTheLogonIsRefused()
        {
            var connection = TestCompany.Connection("wrong");
            var output = Path.Combine(WorkflowHost.NewFolder("discounts"), "groups.xml");
            var task = new ExportDiscountGroups { ConnectionPointer = connection, OutputFile = FileValue(output), ExportAll = true };

            var (workflow, log) = WorkflowHost.SaveAndRun("export-discount-groups", null, task);

            var ran = (ExportDiscountGroups)workflow.Tasks.Single();
            Assert.Equal(ResultCode.Fail, ran.LastResult);
            Assert.Contains("Logon failed: the user name or password of 'manager' is not valid.", log.All);
            Assert.Contains("Company 'Stand-in Ltd' not found.", log.All);
            using (var stream = File.OpenRead(output))
            {
                Assert.Empty(Quaberia.Common.Serialization.SerializeStreamHelper.Deserialize<WeltaFen.Objects.Company>(stream).DiscountGroups);
            }
        }
    }
}
