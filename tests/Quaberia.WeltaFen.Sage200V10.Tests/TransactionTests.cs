using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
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
            input.Transactions.Add(new Transaction { Id = "T4", TransactionType = TransactionType.SalesCredit, AccountReference = "TRAN01", Reference = "CRN-1", NetAmount = 30, TaxAmount = 6, TaxCode = 1, NominalCode = "4000" });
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

            var posted = Output(success).Transactions;
            Assert.True(posted.Count == 3, log.All);
            Assert.DoesNotContain("Could not find transaction with URN", log.All);
            Assert.Equal(new[] { "T1", "T2", "T4" }, posted.Select(t => t.Id));
            var failed = Output(fail).Transactions.Single();
            Assert.Equal("T3", failed.Id);
            Assert.Contains(failed.Errors, e => e.Description == "The account reference NOPE01 does not exist in Sage");

            // Exported from the same company, the posted transactions have their numbers, references, amounts and types.
            var file = Path.Combine(WorkflowHost.NewFolder("transactions-export"), "transactions.xml");
            var export = new ExportTransactionsV2 { ConnectionPointer = Connection, OutputFile = FileValue(file) };
            export.ExportSettings.ExportType = ExportTypeEnum.All;
            (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-transactions-export", null, export);
            var exported = XDocument.Load(file).Root.Element("Transactions").Elements().Where(e => (string)e.Element("AccountReference") == "TRAN01").ToList();
            Assert.True(exported.Count == 3, log.All);
            Assert.Equal(posted.Select(t => t.TransactionNumber), exported.Select(e => (string)e.Element("TransactionNumber")));
            Assert.Equal(new[] { "INV-1", "INV-2", "CRN-1" }, exported.Select(e => (string)e.Element("Reference")));
            Assert.Equal(new[] { 100d, 50d, 30d }, exported.Select(e => (double)e.Element("NetAmount")));
            Assert.Equal(new[] { 20d, 10d, 6d }, exported.Select(e => (double)e.Element("TaxAmount")));
            Assert.Equal(new[] { "SalesInvoice", "SalesInvoice", "SalesCredit" }, exported.Select(e => (string)e.Element("TransactionType")));
        }
    }
}
