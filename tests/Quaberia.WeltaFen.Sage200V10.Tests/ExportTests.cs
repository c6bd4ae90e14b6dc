using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The SDK exports read the company's records through the business objects and write each one
    /// to the output file; a connection to a company that does not exist stops them with an error.
    /// </summary>
    public class ExportTests
    {
        public ExportTests()
        {
            TestCompany.Connection.ToString();
        }

        private static T Export<T>(T task, string name, out string file) where T : BaseSdkExportTask
        {
            file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = TestCompany.Connection;
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = ExportTypeEnum.All;
            return task;
        }

        private static List<XElement> Exported(string file, string element) => XDocument.Load(file).Root.Element(element).Elements().ToList();

        [Fact]
        public void ExportSalesTransactions()
        {
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "TRN001"), ("CustomerAccountName", "Ledger Customer"));
            var bank = Add("CBAccount", ("AccountCode", "1200"));
            var invoiceType = TranType("Invoice");
            var receiptType = TranType("PurchasePaymentSalesReceipt");
            var invoice = Add("SLPostedCustomerTran", ("SLCustomerAccountID", customer), ("CBAccountID", bank), ("SYSTraderTranTypeID", invoiceType), ("GoodsValueInAccountCurrency", 120m), ("TaxValue", 20m),
                ("AllocatedValue", 20m), ("TransactionReference", "SINV-1"), ("SecondReference", "SO-7"), ("TransactionDate", new DateTime(2026, 11, 2)), ("UniqueReferenceNumber", 701), ("DateTimeCreated", DateTime.Now));
            Add("SLPostedCustomerTran", ("SLCustomerAccountID", customer), ("CBAccountID", bank), ("SYSTraderTranTypeID", receiptType), ("GoodsValueInAccountCurrency", -100m), ("TaxValue", 0m),
                ("AllocatedValue", 0m), ("TransactionReference", "REC-1"), ("SecondReference", "BACS"), ("TransactionDate", new DateTime(2026, 11, 20)), ("UniqueReferenceNumber", 702), ("DateTimeCreated", DateTime.Now));
            var item = Add("PCProjectCostItem", ("Code", "LABOUR"));
            Add("PCProjectEntry", ("SourceEntry", invoice), ("ProjectCode", "PRJ-9"), ("ProjectItemID", item));

            var task = Export(new ExportTransactionsV2(), "sales-transactions", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-sales-transactions", null, task);

            // Other tests may post transactions of their own to the shared company.
            var trans = Exported(file, "Transactions").Where(t => (string)t.Element("AccountReference") == "TRN001").ToDictionary(t => (string)t.Element("TransactionNumber"));
            Assert.True(trans.Count == 2, log.All);
            Assert.Equal(new[] { "701", "702" }, trans.Keys.OrderBy(k => k));
            Assert.Equal("SINV-1", (string)trans["701"].Element("Reference"));
            Assert.Equal("1200", (string)trans["701"].Element("BankReference"));
            Assert.Equal(100d, (double)trans["701"].Element("NetAmount"));
            Assert.Equal(20d, (double)trans["701"].Element("TaxAmount"));
            Assert.Equal(100d, (double)trans["701"].Element("OutstandingAmount"));
            Assert.Equal("SalesInvoice", (string)trans["701"].Element("TransactionType"));
            Assert.Equal("PRJ-9", (string)trans["701"].Element("ProjectRef"));
            Assert.Equal("LABOUR", (string)trans["701"].Element("ProjectItem"));
            Assert.Equal("SalesReceipt", (string)trans["702"].Element("TransactionType"));
            Assert.Null(trans["702"].Element("ProjectRef"));
            Assert.Equal(ResultCode.Success, workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void ExportTaxCodes()
        {
            Add("TaxCode", ("Code", 2), ("Name", "Zero rated"), ("TaxRate", 0m), ("DateTimeCreated", DateTime.Now));
            Add("TaxCode", ("Code", 5), ("Name", "Reduced"), ("TaxRate", 5m), ("DateTimeCreated", DateTime.Now));

            var task = Export(new ExportTaxCodes(), "tax-codes", out var file);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-tax-codes", null, task);

            var codes = Exported(file, "TaxRates").ToDictionary(t => (int)t.Element("Reference"));
            Assert.True(codes.ContainsKey(5), log.All);
            Assert.Equal("Standard", (string)codes[1].Element("Description"));
            Assert.Equal(20d, (double)codes[1].Element("Rate"));
            Assert.Equal("Zero rated", (string)codes[2].Element("Description"));
            Assert.Equal(0d, (double)codes[2].Element("Rate"));
            Assert.Equal(5d, (double)codes[5].Element("Rate"));
            Assert.Equal(codes.Count, workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ExportsStopAtACompanyThatDoesNotExist()
        {
            var missing = new Sage200Company { CompanyName = "No Such Company" };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(missing);
            }
            var tasks = new BaseSdkExportTask[] { new ExportTransactionsV2(), new ExportTaxCodes() }
                .Select((task, i) => Export(task, "missing-company-" + i, out _)).ToArray();
            foreach (var task in tasks)
            {
                task.ConnectionPointer = new ConnectionPointer<Sage200Company>(missing);
            }

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-missing-company", null, tasks);

            Assert.All(workflow.Tasks, task => Assert.Equal(ResultCode.Fail, task.LastResult));
            Assert.Equal(tasks.Length, log.Errors.Count(e => e.Contains("Company 'No Such Company' not found.")));
            Assert.Empty(Exported(tasks[0].OutputFile.Value.ToString(), "Transactions"));
        }
    }
}
