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
    public class StatementTests
    {
        [Fact]
        public void ExportStatementsWritesEachCustomersOutstandingTransactions()
        {
            new LedgerTests().ImportTransactionsPostsInvoicesToTheAuditTrailAndFailsAnUnknownAccount();
            var file = Path.Combine(WorkflowHost.NewFolder("statements"), "statements.xml");
            var task = new ExportStatements { ConnectionPointer = Connection, OutputFile = FileValue(file) };

            var (workflow, log) = WorkflowHost.SaveAndRun("statements", null, task);

            Assert.True(workflow.Tasks[0].Success, log.All);
            var statement = Output(file).Statements.Cast<Statement>().Single(s => s.AccountReference == "SHOP01");
            Assert.Contains(statement.Transactions.Cast<Transaction>(), t => t.Reference == "TX-1");
        }
    }
}
