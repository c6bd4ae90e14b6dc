using System.IO;
using System.Linq;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The transaction import posts sales invoices to the customers' accounts; a transaction for
    /// an account the company does not hold goes to the fail file with its message.
    /// </summary>
    public class TransactionTests
    {
        [Fact]
        public void ImportTransactions()
        {
            Add("NLNominalAccount", ("AccountNumber", "4000"), ("Reference", "4000"), ("CostCentreCode", ""), ("DepartmentCode", ""), ("AccountName", "Sales"));
            Add("SLCustomerAccount", ("CustomerAccountNumber", "TRAN01"), ("CustomerAccountName", "Transaction Customer"), ("DefaultTaxCodeID", StandardRate));
            var input = new WeltaFen.Objects.Company();
            input.Transactions.Add(new Transaction { Id = "T1", TransactionType = TransactionType.SalesInvoice, AccountReference = "TRAN01", Reference = "INV-1", NetAmount = 100, TaxAmount = 20, TaxCode = 1, NominalCode = "4000" });
            input.Transactions.Add(new Transaction { Id = "T2", TransactionType = TransactionType.SalesInvoice, AccountReference = "TRAN01", Reference = "INV-2", NetAmount = 50, TaxAmount = 10, TaxCode = 1, NominalCode = "4000" });
            input.Transactions.Add(new Transaction { Id = "T3", TransactionType = TransactionType.SalesInvoice, AccountReference = "NOPE01", Reference = "INV-3", NetAmount = 10, TaxAmount = 2, TaxCode = 1, NominalCode = "4000" });

            var folder = Path.GetDirectoryName(Input("transactions", input));
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportTransactions();
            dynamic t = task;
            t.ConnectionPointer = Connection;
            t.InputFile = FileValue(Path.Combine(folder, "transactions.xml"));
            t.SuccessFile = FileValue(success);
            t.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-transactions", null, task);

            var posted = Rows("PostedSalesAccountEntry");
            Assert.True(posted.Length == 2, log.All);
            Assert.Equal(new[] { "INV-1", "INV-2" }, posted.Select(r => (string)r["InstrumentNo"]));
            Assert.Equal(new[] { 100m, 50m }, posted.Select(r => (decimal)r["DocumentGoodsValue"]));
            Assert.Equal(new[] { "T1", "T2" }, Output(success).Transactions.Select(t => t.Id));
            var failed = Output(fail).Transactions.Single();
            Assert.Equal("T3", failed.Id);
            Assert.Contains(failed.Errors, e => e.Description == "The account reference NOPE01 does not exist in Sage");
        }
    }
}
