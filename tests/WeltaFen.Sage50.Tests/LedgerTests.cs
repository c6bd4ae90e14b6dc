using System;
using System.IO;
using System.Linq;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage50.Tests.TestCompany;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>Imports that post to the ledgers and to stock: transactions, stock transactions, suppliers.</summary>
    public class LedgerTests
    {
        public LedgerTests()
        {
            new OrderTests();
        }

        static (string Input, string Ok, string Fail) Files(string name, Company company)
        {
            var input = Input(name, company);
            var folder = Path.GetDirectoryName(input);
            return (input, Path.Combine(folder, "ok.xml"), Path.Combine(folder, "fail.xml"));
        }

        static double Balance(string type, string account)
        {
            return Records(type).Where(r => r.Text("ACCOUNT_REF") == account).Select(r => Convert.ToDouble(r.TryGetValue("BALANCE", out var b) && b != null ? b : 0.0)).Single();
        }

        [Fact]
        public void ImportTransactionsPostsInvoicesToTheAuditTrailAndFailsAnUnknownAccount()
        {
            double before = Balance("SalesRecord", "SHOP01");
            var company = new Company();
            string tag = OrderTests.Tag();
            foreach (var (reference, account, net) in new[] { ("TX-1", "SHOP01", 100.0), ("TX-2", "SHOP01", 50.0), ("TX-3", "NOSUCH", 10.0) })
            {
                company.Transactions.Add(new Transaction { Id = reference, Reference = reference, AccountReference = account, TransactionType = TransactionType.SalesInvoice,
                    TransactionDate = new DateTime(2024, 3, 4), NominalCode = "4000", TaxCode = 1, NetAmount = net, TaxAmount = net / 5, Details = "Goods" + tag });
            }
            company.Transactions.Add(new Transaction { Id = "TX-5", Reference = "TX-5", AccountReference = "1200", TransactionType = TransactionType.BankPayment, NominalCode = "5000", NetAmount = 12, VatInclusive = true, Details = "Goods" + tag });
            company.Transactions.Add(new Transaction { Id = "TX-4", Reference = "TX-4", AccountReference = "SHOP01", TransactionType = TransactionType.SalesInvoice, NominalCode = "4000", TaxCode = 1, VatInclusive = true });
            var files = Files("transactions", company);
            var task = new ImportTransactions { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-transactions", null, task);

            var splits = Records("SplitData").Where(s => s.Text("DETAILS") == "Goods" + tag).ToList();
            Assert.Equal(new[] { 100.0, 50.0, 12.0 }, splits.Select(s => Convert.ToDouble(s["NET_AMOUNT"])));
            Assert.Equal(before + 180.0, Balance("SalesRecord", "SHOP01"), 2);
            Assert.Equal(new[] { "TX-1", "TX-2", "TX-5" }, Output(files.Ok).Transactions.Cast<Transaction>().Select(t => t.Reference));
            Assert.Equal(new[] { "TX-3", "TX-4" }, Output(files.Fail).Transactions.Cast<Transaction>().Select(t => t.Reference));
            Assert.Equal((5, 3, 2), (workflow.Tasks[0].InCount, workflow.Tasks[0].OutCount, workflow.Tasks[0].ErrorCount));
        }

        [Fact]
        public void ImportStockTransactionsMovesStockAndFailsAnUnknownProduct()
        {
            double Stock(string code) => Records("StockRecord").Where(r => r.Text("STOCK_CODE") == code).Select(r => Convert.ToDouble(r["QTY_IN_STOCK"])).Single();
            double widgets = Stock("WIDGET"), gadgets = Stock("GADGET");
            var company = new Company();
            company.StockTransactions.Add(new StockTransaction { Id = "st-1", StockCode = "WIDGET", StockTransactionType = StockTransactionType.AdjustmentIn, Qty = 5, Reference = "COUNT" });
            company.StockTransactions.Add(new StockTransaction { Id = "st-2", StockCode = "GADGET", StockTransactionType = StockTransactionType.AdjustmentOut, Qty = 2, Reference = "COUNT" });
            company.StockTransactions.Add(new StockTransaction { Id = "st-1", StockCode = "WIDGET", StockTransactionType = StockTransactionType.AdjustmentIn, Qty = 5, Reference = "COUNT" });
            company.StockTransactions.Add(new StockTransaction { Id = "st-3", StockCode = "NOSUCH", StockTransactionType = StockTransactionType.AdjustmentIn, Qty = 1, Reference = "COUNT" });
            var files = Files("stock", company);
            var task = new ImportStockTransactions { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-stock", null, task);

            Assert.Equal(widgets + 5, Stock("WIDGET"));
            Assert.Equal(gadgets - 2, Stock("GADGET"));
            Assert.Equal(new[] { "st-1", "st-2" }, Output(files.Ok).StockTransactions.Cast<StockTransaction>().Select(t => t.Id));
            var failed = Output(files.Fail).StockTransactions.Cast<StockTransaction>().ToList();
            Assert.Equal(new[] { "st-1", "st-3" }, failed.Select(t => t.Id));
            Assert.Equal("Stock code not found", failed[1].Errors.Cast<Error>().First().Description);
        }

        [Fact]
        public void ImportSuppliersAddsAccountsAndFailsANegativeCreditLimit()
        {
            var workspace = Open();
            Add(workspace, "PurchaseRecord", ("ACCOUNT_REF", "OLD01"), ("NAME", "OLD01 Supplies"), ("CURRENCY", 1), ("INACTIVE_FLAG", 1));
            workspace.Disconnect();
            var company = new Company();
            foreach (var (reference, limit) in new[] { ("PAPER01", 1000.0), ("INK01", 0.0), ("BAD01", -1.0), ("OLD01", 0.0) })
            {
                var supplier = new Supplier { Id = "s-" + reference, AccountReference = reference, CompanyName = reference + " Supplies", CreditLimit = limit };
                supplier.SupplierInvoiceAddress.Address1 = "2 Mill Lane";
                company.Suppliers.Add(supplier);
            }
            var files = Files("suppliers", company);
            var task = new ImportSuppliers { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("import-suppliers", null, task);

            var accounts = Records("PurchaseRecord").ToDictionary(r => r.Text("ACCOUNT_REF"));
            Assert.Equal("PAPER01 Supplies", accounts["PAPER01"].Text("NAME"));
            Assert.Equal("2 Mill Lane", accounts["INK01"].Text("ADDRESS_1"));
            Assert.False(accounts.ContainsKey("BAD01"));
            // Updated without an active flag, the inactive supplier stays inactive.
            Assert.Equal("1", accounts["OLD01"].Text("INACTIVE_FLAG"));
            Assert.Equal("BAD01", Output(files.Fail).Suppliers.Cast<Supplier>().Single().AccountReference);
        }
    

        [Fact]
        public void ImportSuppliersMatchingOnEmailAddsASupplierThatHasNoEmail()
        {
            var company = new Company();
            var supplier = new Supplier { Id = "s-nomail", CompanyName = "Matchless Metals" };
            supplier.SupplierInvoiceAddress.Address1 = "3 Forge Row";
            company.Suppliers.Add(supplier);
            var files = Files("suppliers-match", company);
            var task = new ImportSuppliers { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) };
            task.MatchFields.Add(WeltaFen.Sage50.Objects.MatchFieldsEnum.E_MAIL);
            task.AutoGenerateAccountReferences.AutoGenerateAccountReference = true;
            task.AutoGenerateAccountReferences.AlphabeticLength = 3;
            task.AutoGenerateAccountReferences.NumericLength = 3;

            var (workflow, log) = WorkflowHost.SaveAndRun("import-suppliers-match", null, task);

            Assert.Equal("3 Forge Row", Records("PurchaseRecord").Single(r => r.Text("NAME") == "Matchless Metals").Text("ADDRESS_1"));
        }

        [Fact]
        public void ImportTransactionsRefusesADateInTheCompanysLockedPeriod()
        {
            void LockDate(DateTime date)
            {
                var workspace = Open();
                var setup = (SageDataObject120.SetupData)workspace.CreateObject("SetupData");
                setup.Fields.Item("LOCK_DATE").Value = date;
                setup.Write(1);
                workspace.Disconnect();
            }
            string tag = OrderTests.Tag();
            var company = new Company();
            foreach (var (reference, date) in new[] { ("LOCKED", new DateTime(2023, 12, 20)), ("OPEN", new DateTime(2024, 2, 15)) })
            {
                company.Transactions.Add(new Transaction { Id = reference, Reference = reference, AccountReference = "SHOP01", TransactionType = TransactionType.SalesInvoice,
                    TransactionDate = date, NominalCode = "4000", TaxCode = 1, NetAmount = 10, TaxAmount = 2, Details = "Lock" + tag });
            }
            var files = Files("locked", company);
            LockDate(new DateTime(2023, 12, 31));
            try
            {
                WorkflowHost.SaveAndRun("locked", null, new ImportTransactions { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) });
            }
            finally
            {
                LockDate(new DateTime(1900, 1, 1));
            }

            Assert.Equal(new[] { "OPEN" }, Records("SplitData").Where(t => t.Text("DETAILS") == "Lock" + tag).Select(t => t.Text("INV_REF")));
            Assert.Contains("locked period", Output(files.Fail).Transactions.Cast<Transaction>().Single().Errors.Cast<Error>().Single().Description);
        }

        [Fact]
        public void AllocatePaymentsPaysTheInvoicesOfMatchingPaymentsAndLeavesAShortPayment()
        {
            string account = "AL" + OrderTests.Tag().Substring(1, 5).ToUpperInvariant();
            var workspace = Open();
            Add(workspace, "SalesRecord", ("ACCOUNT_REF", account), ("NAME", "Allocations"), ("CURRENCY", 1));
            workspace.Disconnect();
            var company = new Company();
            foreach (var (reference, type, net, tax) in new[] { ("A1", TransactionType.SalesInvoice, 100.0, 20.0), ("A2", TransactionType.SalesInvoice, 50.0, 10.0), ("A3", TransactionType.SalesInvoice, 10.0, 2.0),
                ("A1", TransactionType.SalesReceipt, 120.0, 0.0), ("A2", TransactionType.SalesReceipt, 60.0, 0.0), ("A3", TransactionType.SalesReceipt, 5.0, 0.0) })
            {
                company.Transactions.Add(new Transaction { Id = type + reference, Reference = reference, AccountReference = account, TransactionType = type, TransactionDate = new DateTime(2024, 3, 4),
                    NominalCode = "4000", BankReference = "1200", TaxCode = type == TransactionType.SalesInvoice ? 1 : 9, NetAmount = net, TaxAmount = tax });
            }
            var files = Files("allocate", company);
            WorkflowHost.SaveAndRun("allocate-post", null, new ImportTransactions { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Ok), FailFile = FileValue(files.Fail) });
            var output = Path.Combine(Path.GetDirectoryName(files.Input), "allocations.xml");

            var (workflow, log) = WorkflowHost.SaveAndRun("allocate", null, new AllocatePayments { ConnectionPointer = Connection, OutputFile = FileValue(output) });

            Assert.True(workflow.Tasks[0].Success, log.All);
            var splits = Records("SplitData").Where(s => s.Text("ACCOUNT_REF") == account).ToList();
            Assert.Equal(new[] { "A1:Y", "A2:Y", "A3:N", "A1:Y", "A2:Y", "A3:N" }, splits.Select(s => s.Text("INV_REF") + ":" + s.Text("PAID_FLAG")));
            Assert.Equal(new[] { "A1", "A2" }, Output(output).Transactions.Cast<Transaction>().Select(t => t.Reference).Distinct());
        }
    }
}
