using System;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;
using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    public class ReturnTests
    {
        [Fact]
        public void ExportReturnsReadsTheReturnsOfTheDateWindow()
        {
            var ccp = CloudCommercePro.Start();
            ccp["returns"].Add(CloudCommercePro.Record(new OrderReturn { ID = 31, OrderID = 101, CustomerName = "Ann Smith", ReturnDate = new DateTime(2024, 3, 3, 9, 0, 0, DateTimeKind.Utc) }));
            ccp["returns"].Add(CloudCommercePro.Record(new OrderReturn { ID = 32, OrderID = 102, CustomerName = "Bob Jones", ReturnDate = new DateTime(2024, 3, 4, 9, 0, 0, DateTimeKind.Utc) }));
            ccp["returns"].Add(CloudCommercePro.Record(new OrderReturn { ID = 33, OrderID = 103, CustomerName = "Cy Old", ReturnDate = new DateTime(2024, 4, 1, 9, 0, 0, DateTimeKind.Utc) }));
            var export = new ExportReturns
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                OutputFile = CloudCommercePro.NewFile("returns.xml"),
                ExportDate = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc),
                ExportEndDate = new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc)
            };

            var run = WorkflowHost.SaveAndRun("ccp-export-returns", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var returns = CloudCommercePro.Records(export.OutputFile);
            Assert.Equal(new[] { "31", "32" }, returns.Select(r => (string)r.Element("ID")));
            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, returns.Select(r => (string)r.Element("CustomerName")));

            export.ConnectionPointer = CloudCommercePro.Connection("wrong-hash");
            run = WorkflowHost.SaveAndRun("ccp-export-returns-refused", null, export);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Authentication failed"));
        }

        [Fact]
        public void ExportAllReadsTheReturnsBeforeTheExportDate()
        {
            var ccp = CloudCommercePro.Start();
            ccp["returns"].Add(CloudCommercePro.Record(new OrderReturn { ID = 31, OrderID = 101, CustomerName = "Ann Smith", ReturnDate = new DateTime(2024, 3, 3, 9, 0, 0, DateTimeKind.Utc) }));
            ccp["returns"].Add(CloudCommercePro.Record(new OrderReturn { ID = 33, OrderID = 103, CustomerName = "Cy Old", ReturnDate = new DateTime(2024, 4, 1, 9, 0, 0, DateTimeKind.Utc) }));
            var export = new ExportReturns
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                OutputFile = CloudCommercePro.NewFile("all-returns.xml"),
                ExportDate = new DateTime(2024, 3, 20, 0, 0, 0, DateTimeKind.Utc),
                ExportAll = true
            };

            var run = WorkflowHost.SaveAndRun("ccp-export-all-returns", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "31", "33" }, CloudCommercePro.Records(export.OutputFile).Select(r => (string)r.Element("ID")));
        }
    }
}
