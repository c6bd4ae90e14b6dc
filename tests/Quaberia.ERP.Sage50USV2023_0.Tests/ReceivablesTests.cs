using System;
using System.IO;
using System.Linq;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Tasks;
using Quaberia.Tests.Shared;
using Sage.Peachtree.API;
using Xunit;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using Receipt = Quaberia.ERP.Sage50USV2023_0.Objects.Receipt;
using ReceiptInvoiceLine = Quaberia.ERP.Sage50USV2023_0.Objects.ReceiptInvoiceLine;
using SalesInvoice = Quaberia.ERP.Sage50USV2023_0.Objects.SalesInvoice;
using SalesInvoiceLine = Quaberia.ERP.Sage50USV2023_0.Objects.SalesInvoiceLine;
using CustomerCreditMemo = Quaberia.ERP.Sage50USV2023_0.Objects.CustomerCreditMemo;
using CustomerCreditMemoSalesLine = Quaberia.ERP.Sage50USV2023_0.Objects.CustomerCreditMemoSalesLine;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.ERP.Sage50USV2023_0.Tests.SalesTests;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50USV2023_0.Tests
{
    /// <summary>Receipts against imported invoices and customer credit memos, one of each for an unknown customer.</summary>
    public class ReceivablesTests
    {
        public ReceivablesTests()
        {
            Connection.ToString();
        }

        [Fact]
        public void ReceiptsPayTheInvoicesOfKnownCustomers()
        {
            var invoices = new[] { ("V23-RI-1", "CUST1", 2m), ("V23-RI-2", "CUST2", 3m) }.Select(i =>
            {
                var invoice = new SalesInvoice { ReferenceNumber = i.Item1, CustomerReference = i.Item2, Date = new DateTime(2026, 4, 6) };
                invoice.SalesInvoiceLines.Add(Line<SalesInvoiceLine>("WIDGET", i.Item3));
                return invoice;
            }).ToArray();
            var seed = Files("v2023-receipt-invoices", invoices);
            Run("v2023-receipt-invoices", new ImportSalesInvoices { ConnectionPointer = Connection, AutoCreateCustomers = false, InputFile = seed.Input, SuccessFile = seed.Ok, FailFile = seed.Fail });

            Receipt Receipt(string reference, string customer, string invoice, decimal amount)
            {
                var receipt = new Receipt { ReferenceNumber = reference, CustomerReference = customer, Date = new DateTime(2026, 4, 7), ExternalId = "v23-" + reference };
                receipt.ReceiptInvoiceLines.Add(new ReceiptInvoiceLine { InvoiceReference = invoice, AmountPaid = amount, Amount = amount });
                return receipt;
            }
            var files = Files("v2023-import-receipts", Receipt("V23-R-1", "CUST1", "V23-RI-1", 25m), Receipt("V23-R-2", "CUST2", "V23-RI-2", 37.5m), Receipt("V23-R-3", "NOSUCH", "V23-RI-1", 1m));

            Run("v2023-import-receipts", new ImportReceipts { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var receipts = All(c => c.Factories.ReceiptFactory.List()).ToDictionary(r => r.ReferenceNumber);
            Assert.Equal(25m, receipts["V23-R-1"].Amount);
            Assert.Equal(37.5m, receipts["V23-R-2"].ReceiptInvoiceLines.Single().AmountPaid);
            Assert.False(receipts.ContainsKey("V23-R-3"));
            Assert.Equal(new[] { "V23-R-1", "V23-R-2" }, Output<Receipt>(Path.Combine(files.Folder, "ok.xml")).Select(r => r.ReferenceNumber));
            Assert.Contains(Output<Receipt>(Path.Combine(files.Folder, "fail.xml")).Single().ImportMessages, m => m.Field == "CustomerReference");
        }

        [Fact]
        public void CustomerCreditMemosAreImportedForKnownCustomers()
        {
            var memos = new[] { ("V23-CM-1", "CUST1", "WIDGET", 1m), ("V23-CM-2", "CUST2", "GADGET", 2m), ("V23-CM-3", "NOSUCH", "WIDGET", 1m) }.Select(m =>
            {
                var memo = new CustomerCreditMemo { ReferenceNumber = m.Item1, CustomerReference = m.Item2, Date = new DateTime(2026, 4, 8), ExternalId = "v23-" + m.Item1 };
                memo.CustomerCreditMemoSalesLines.Add(new CustomerCreditMemoSalesLine { InventoryItemReference = m.Item3, Quantity = m.Item4, UnitPrice = m.Item3 == "GADGET" ? 40m : 12.5m });
                return memo;
            }).ToArray();
            var files = Files("v2023-import-credit-memos", memos);

            Run("v2023-import-credit-memos", new ImportCustomerCreditMemos { ConnectionPointer = Connection, InputFile = files.Input, SuccessFile = files.Ok, FailFile = files.Fail });

            var saved = All(c => c.Factories.CustomerCreditMemoFactory.List()).ToDictionary(m => m.ReferenceNumber);
            Assert.Equal(12.5m, saved["V23-CM-1"].Amount);
            Assert.Equal(80m, saved["V23-CM-2"].Amount);
            Assert.False(saved.ContainsKey("V23-CM-3"));
            Assert.Equal("V23-CM-3", Output<CustomerCreditMemo>(Path.Combine(files.Folder, "fail.xml")).Single().ReferenceNumber);
        }

        [Fact]
        public void ReceiptsAreExportedThroughOdbcAndNotWithoutItsPassword()
        {
            Use(company =>
            {
                var customers = company.Factories.CustomerFactory.List();
                customers.Load();
                var accounts = company.Factories.AccountFactory.List();
                accounts.Load();
                foreach (var (reference, customer, amount) in new[] { ("V23-OR-1", "CUST1", 30m), ("V23-OR-2", "CUST2", 45.5m) })
                {
                    var receipt = company.Factories.ReceiptFactory.Create();
                    receipt.ReferenceNumber = reference;
                    receipt.Date = new DateTime(2026, 4, 11);
                    receipt.PaymentMethod = "Cash";
                    receipt.CustomerReference = (EntityReference<Sage.Peachtree.API.Customer>)customers.Single(c => c.ID == customer).Key;
                    var line = receipt.AddSalesLine();
                    line.Description = "Deposit";
                    line.AccountReference = (EntityReference<Account>)accounts.Single(a => a.ID == "40000").Key;
                    line.Amount = amount;
                    receipt.Save();
                }
            });
            var file = Path.Combine(WorkflowHost.NewFolder("v2023-export-receipts"), "receipts.xml");

            // A full export also reads the receipts posted before the task's Date Modified.
            Run("v2023-export-receipts", new ExportReceiptsV2 { ConnectionPointer = ConnectionWith(OdbcPassword), OutputFile = FileValue(file), ExportType = ExportTypeEnum.All, DateTimeModified = DateTime.Today.AddDays(1) });

            var exported = Output<Receipt>(file).ToDictionary(r => r.ReferenceNumber);
            Assert.Equal("CUST1", exported["V23-OR-1"].CustomerReference);
            Assert.Equal(45.5m, exported["V23-OR-2"].Amount);
            Assert.Equal(new DateTime(2026, 4, 11), exported["V23-OR-2"].Date);

            var refused = Path.Combine(WorkflowHost.NewFolder("v2023-export-receipts-refused"), "receipts.xml");
            var (workflow, log) = WorkflowHost.SaveAndRun("v2023-export-receipts-refused", null, new ExportReceiptsV2 { ConnectionPointer = Connection, OutputFile = FileValue(refused), ExportType = ExportTypeEnum.All });
            Assert.Contains("ODBC password", log.All);
            Assert.Equal((Core.Objects.ResultCode.Fail, 1), (workflow.Tasks[0].LastResult, workflow.Tasks[0].ErrorCount));
            Assert.False(File.Exists(refused) && Output<Receipt>(refused).Count > 0);
        }

        [Fact]
        public void ReceiptsAreNotExportedWithoutTheConnectorFiles()
        {
            var sdkFile = Path.Combine(Core.RunTime.ApplicationDirectory, "Sage.SBD.ACS.Framework.DataTypes.dll");
            File.Move(sdkFile, sdkFile + ".removed");
            try
            {
                var file = Path.Combine(WorkflowHost.NewFolder("v2023-export-receipts-not-installed"), "receipts.xml");
                var (workflow, log) = WorkflowHost.SaveAndRun("v2023-export-receipts-not-installed", null, new ExportReceiptsV2 { ConnectionPointer = ConnectionWith(OdbcPassword), OutputFile = FileValue(file), ExportType = ExportTypeEnum.All });
                Assert.Contains("needs to be installed separately", log.All);
                Assert.Equal((Core.Objects.ResultCode.NotInstalled, 1), (workflow.Tasks[0].LastResult, workflow.Tasks[0].ErrorCount));
            }
            finally
            {
                File.Move(sdkFile + ".removed", sdkFile);
            }
        }
    }
}
