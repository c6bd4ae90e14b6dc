using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V8.Tests
{
    /// <summary>
    /// Export Discount Groups reads the company's SQL Server database, which does not run here
    /// (SqlClient waits 15 seconds for it): only the refused logon runs.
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
