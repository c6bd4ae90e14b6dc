using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V12.Tests.TestCompany;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The SDK exports read the company's records through the business objects and write each one
    /// to the output file; a connection to a company that does not exist stops them with an error.
    /// </summary>
    public class ExportTests
    {
        public ExportTests()
        {
            Connection.ToString();
        }

        private static T Export<T>(T task, string name, out string file) where T : BaseSdkExportTask
        {
            file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = Connection;
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            return task;
        }

        [Fact]
        public void ExportNominalAccountsLocationsAndCountries()
        {
            var assets = Add("NLAccountType", ("Name", "Fixed Assets"));
            Add("NLNominalAccount", ("AccountName", "Office Equipment"), ("AccountNumber", "0030"), ("AccountCostCentre", "CC1"), ("AccountDepartment", "D1"),
                ("NLAccountTypeID", assets), ("BroughtForwardBalance", 1500.25m), ("PeriodsToKeepTransactions", 12), ("AllowJournalsToBePosted", true), ("DateTimeCreated", DateTime.Now));
            Add("NLNominalAccount", ("AccountName", "Motor Vehicles"), ("AccountNumber", "0050"), ("AccountCostCentre", ""), ("AccountDepartment", ""),
                ("NLAccountTypeID", assets), ("BroughtForwardBalance", 0m), ("PeriodsToKeepTransactions", 6), ("AllowJournalsToBePosted", false), ("DateTimeCreated", DateTime.Now));
            var gb = Add("SYSCountryCode", ("Name", "United Kingdom"), ("Code", "GB"), ("EU", false));
            Add("SYSCountryCode", ("Name", "France"), ("Code", "FR"), ("EU", true));
            Add("Warehouse", ("Name", "HOME"), ("Description", "Main warehouse"), ("UseForSalesTrading", true), ("SYSCountryCodeID", gb), ("AddressLine1", "1 Dock Road"), ("City", "Leeds"), ("PostCode", "LS1 1AA"));
            Add("Warehouse", ("Name", "OVERFLOW"), ("Description", "Overflow store"), ("UseForSalesTrading", false), ("AddressLine1", "2 Mill Lane"), ("City", "York"));

            var nominals = Export(new ExportNominalAccounts(), "nominal-accounts", out var nominalFile);
            var locations = Export(new ExportLocations(), "locations", out var locationFile);
            var countries = Export(new ExportCountries(), "countries", out var countryFile);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-reference-data", null, nominals, locations, countries);

            var accounts = Exported(nominalFile, "NominalAccounts").ToDictionary(a => (string)a.Element("Number"));
            Assert.Equal(new[] { "0030", "0050" }, accounts.Keys.OrderBy(k => k));
            Assert.Equal("Office Equipment", (string)accounts["0030"].Element("Name"));
            Assert.Equal("Fixed Assets", (string)accounts["0030"].Element("AccountType"));
            Assert.Equal(1500.25m, (decimal)accounts["0030"].Element("Balance"));
            Assert.Equal(2, workflow.Tasks[0].OutCount);

            var warehouses = Exported(locationFile, "Locations").ToDictionary(l => (string)l.Element("Name"));
            Assert.Equal(new[] { "HOME", "OVERFLOW" }, warehouses.Keys.OrderBy(k => k));
            Assert.Equal("GB", (string)warehouses["HOME"].Element("VatCountryCode"));
            Assert.Equal("Leeds", (string)warehouses["HOME"].Element("Address").Element("Town"));
            Assert.Equal("false", (string)warehouses["OVERFLOW"].Element("AllowSalesTrading"));

            var codes = Exported(countryFile, "Countries").ToDictionary(c => (string)c.Element("Code"));
            Assert.Equal(new[] { "FR", "GB" }, codes.Keys.OrderBy(k => k));
            Assert.Equal("true", (string)codes["FR"].Element("IsEuMember"));
        }

        [Fact]
        public void ExportPurchaseTransactionsAndAllocationSessions()
        {
            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "SUP001"));
            var bank = Add("CBAccount", ("AccountCode", "1200"));
            var invoiceType = TranType("Invoice");
            var paymentType = TranType("PurchasePaymentSalesReceipt");
            // Posted as the accounts program posts them: the invoice without a bank account.
            var invoice = Add("PLPostedSupplierTran", ("PLSupplierAccountID", supplier), ("SYSTraderTranTypeID", invoiceType), ("GoodsValueInAccountCurrency", 120m), ("TaxValue", 20m),
                ("AllocatedValue", 120m), ("TransactionReference", "PINV-1"), ("SecondReference", "PO-7"), ("TransactionDate", new DateTime(2026, 11, 2)), ("UniqueReferenceNumber", 501));
            var payment = Add("PLPostedSupplierTran", ("PLSupplierAccountID", supplier), ("CBAccountID", bank), ("SYSTraderTranTypeID", paymentType), ("GoodsValueInAccountCurrency", -120m), ("TaxValue", 0m),
                ("AllocatedValue", -120m), ("TransactionReference", "PAY-1"), ("SecondReference", "BACS"), ("TransactionDate", new DateTime(2026, 11, 20)), ("UniqueReferenceNumber", 502));
            var session = Add("PLAllocationHeader", ("PLSupplierAccountID", supplier), ("PLAllocationTypeID", 3), ("AllocationDate", new DateTime(2026, 11, 21)));
            Add("PLAllocationTran", ("PLAllocationHeaderID", session), ("PLPostedSupplierTranID", invoice), ("AllocationValue", 120m));
            Add("PLAllocationTran", ("PLAllocationHeaderID", session), ("PLPostedSupplierTranID", payment), ("AllocationValue", -120m));

            var transactions = Export(new ExportPurchaseTransactionsV2(), "purchase-transactions", out var transactionFile);
            var sessions = Export(new ExportPurchaseAllocationSessions(), "purchase-allocation-sessions", out var sessionFile);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-purchase-ledger", null, transactions, sessions);

            var trans = Exported(transactionFile, "Transactions").ToDictionary(t => (string)t.Element("TransactionNumber"));
            Assert.Equal(new[] { "501", "502" }, trans.Keys.OrderBy(k => k));
            Assert.Equal("SUP001", (string)trans["501"].Element("AccountReference"));
            Assert.Equal("", (string)trans["501"].Element("BankReference"));
            Assert.Equal("1200", (string)trans["502"].Element("BankReference"));
            Assert.Equal(100d, (double)trans["501"].Element("NetAmount"));
            Assert.Equal("PurchaseInvoice", (string)trans["501"].Element("TransactionType"));
            Assert.Equal("PurchasePayment", (string)trans["502"].Element("TransactionType"));

            var exported = Exported(sessionFile, "AllocationSessions");
            var allocation = Assert.Single(exported);
            Assert.Equal("SUP001", (string)allocation.Element("AccountReference"));
            Assert.Equal("Payment", (string)allocation.Element("AllocationType"));
            Assert.Equal(new[] { "501", "502" }, allocation.Element("AllocationTransactions").Elements().Select(t => (string)t.Element("TransactionNumber")).OrderBy(n => n));
        }

        [Fact]
        public void ExportsStopAtACompanyThatDoesNotExist()
        {
            var tasks = new BaseSdkExportTask[] { new ExportNominalAccounts(), new ExportLocations(), new ExportCountries(), new ExportPurchaseTransactionsV2(), new ExportPurchaseAllocationSessions() }
                .Select((task, i) => Export(task, "missing-company-" + i, out _)).ToArray();
            foreach (var task in tasks)
            {
                task.ConnectionPointer = MissingCompany;
            }

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-missing-company", null, tasks);

            Assert.All(workflow.Tasks, task => Assert.Equal(ResultCode.Fail, task.LastResult));
            Assert.Equal(5, log.Errors.Count(e => e.Contains("Company 'No Such Company' not found.")));
            Assert.Empty(Exported(tasks[2].OutputFile.Value.ToString(), "Countries"));
        }
    }
}
