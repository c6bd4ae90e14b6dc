using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    /// <summary>The dated reports: returns, item movements and item availability, each read from a date on.</summary>
    public class StockReportTests
    {
        [Fact]
        public void DatedReportsExportRecordsSinceTheirDateAndMoveTheDateOn()
        {
            var pvx = Peoplevox.Start();
            pvx.Add("Returns summary", "Return code", "R-1", "Return date", "03/03/2024 10:00:00", "Sales order number", "SO-1", "Quantity", "1", "Return reason", "Damaged");
            pvx.Add("Returns summary", "Return code", "R-0", "Return date", "27/02/2024 10:00:00", "Sales order number", "SO-7", "Quantity", "2");
            pvx.Add("Returns summary", "Return code", "R-2", "Return date", "05/03/2024 16:45:00", "Sales order number", "SO-2", "Quantity", "3", "Return reason", "Wrong size");
            pvx.Add("Item movement history", "Item code", "MUG-1", "Date timestamp", "02/03/2024 08:00:00", "From", "GOODS-IN", "To", "A-01", "Quantity", "12");
            pvx.Add("Item movement history", "Item code", "CUP-1", "Date timestamp", "04/03/2024 12:00:00", "From", "A-02", "To", "DESPATCH", "Quantity", "4");
            pvx.Add("Item availability latest reconciliation", "Item code", "MUG-1", "Date time", "06/03/2024 07:00:00", "On hand", "11", "Activity", "Pick");
            pvx.Add("Item availability latest reconciliation", "Item code", "CUP-1", "Date time", "06/03/2024 07:30:00", "On hand", "0", "Activity", "Pick");

            var since = new DateTime(2024, 3, 1);
            var returns = new ExportReturnsSummary { ConnectionPointer = Peoplevox.Connection(), OutputFile = Peoplevox.NewFile("returns.xml"), ApiCallDelay = 0, CreatedSince = since };
            var movements = new ExportItemMovements { ConnectionPointer = returns.ConnectionPointer, OutputFile = Peoplevox.NewFile("movements.xml"), ApiCallDelay = 0, CreatedSince = since, ItemsPerPage = 1 };
            var availability = new ExportItemAvailability
            {
                ConnectionPointer = returns.ConnectionPointer, OutputFile = Peoplevox.NewFile("availability.xml"), ApiCallDelay = 0, CreatedSince = since,
                Columns = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "Item code", "On hand" }),
                SearchClauses = new List<SearchClause> { new SearchClause("[On hand]", true, OperatorEnum.AND, ComparisonEnum.GreaterThan, "0") }
            };
            var run = WorkflowHost.SaveAndRun("peoplevox-export-dated-reports", null, returns, movements, availability);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            Assert.Equal(new[] { "R-1", "R-2" }, Peoplevox.Records(returns.OutputFile).Select(r => (string)r.Element("Return_code")));
            Assert.Equal("Wrong size", (string)Peoplevox.Records(returns.OutputFile)[1].Element("Return_reason"));
            Assert.Equal(new DateTime(2024, 3, 5, 16, 45, 1), ((ExportReturnsSummary)run.Workflow.Tasks[0]).CreatedSince);
            Assert.Equal(new[] { "MUG-1:A-01", "CUP-1:DESPATCH" }, Peoplevox.Records(movements.OutputFile).Select(r => (string)r.Element("Item_code") + ":" + (string)r.Element("To")));
            var available = Assert.Single(Peoplevox.Records(availability.OutputFile));
            Assert.Equal("MUG-1", (string)available.Element("Item_code"));
            Assert.Equal("11", (string)available.Element("On_hand"));
            Assert.Equal("", (string)available.Element("Activity"));

            returns.CreatedSince = ((ExportReturnsSummary)run.Workflow.Tasks[0]).CreatedSince;
            returns.SearchClauses = new List<SearchClause> { new SearchClause("[Refund amount]", true, OperatorEnum.AND, ComparisonEnum.GreaterThan, "0") };
            run = WorkflowHost.SaveAndRun("peoplevox-export-returns-bad-clause", null, returns);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'Refund amount' is not in the template 'Returns summary'"));

            movements.Columns = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string> { "Item code", "Bin" });
            run = WorkflowHost.SaveAndRun("peoplevox-export-movements-bad-column", null, movements);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The column 'Bin' is not in the report."));

            availability.SearchClauses[0].Value = "lots";
            availability.SearchClauses[0].Field = "[Site]";
            run = WorkflowHost.SaveAndRun("peoplevox-export-availability-bad-clause", null, availability);

            Assert.NotEqual(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The field 'Site' is not in the template 'Item availability latest reconciliation'"));
        }
    }
}
