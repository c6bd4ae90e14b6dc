using System;
using System.IO;
using System.Linq;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Tasks;
using Quaberia.Tests.Shared;
using Sage.Peachtree.API;
using Xunit;
using static Quaberia.ERP.Sage50US.Tests.TestCompany;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.ERP.Sage50US.Tests
{
    /// <summary>Customer credit memos and receipts against the customers' invoices.</summary>
    public class ReceivablesTests
    {
        public ReceivablesTests()
        {
            Connection.ToString();
        }

        static Objects.CustomerCreditMemo Memo(string reference, string customer, string item, decimal quantity) => new Objects.CustomerCreditMemo
        {
            ReferenceNumber = reference,
            CustomerReference = customer,
            Date = new DateTime(2026, 3, 7),
            ReturnAuthorization = "RA-" + reference,
            CustomerCreditMemoSalesLines = { new Objects.CustomerCreditMemoSalesLine { InventoryItemReference = item, Quantity = quantity, UnitPrice = 12.5m, Description = "Returned " + item } }
        };

        [Fact]
        public void CustomerCreditMemosAreImported()
        {
            var folder = Input("import-credit-memos", Memo("CM-1", "CUST1", "WIDGET", 2), Memo("CM-2", "CUST2", "WIDGET", 1), Memo("CM-3", "NOSUCH", "WIDGET", 1));

            Run("import-credit-memos", new ImportCustomerCreditMemos { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });

            var memos = All(c => c.Factories.CustomerCreditMemoFactory.List()).ToDictionary(m => m.ReferenceNumber);
            Assert.Equal(25m, memos["CM-1"].Amount);
            Assert.Equal("RA-CM-2", memos["CM-2"].ReturnAuthorization);
            Assert.False(memos.ContainsKey("CM-3"));
            Assert.Equal(new[] { "CM-1", "CM-2" }, Output<Objects.CustomerCreditMemo>(Path.Combine(folder, "ok.xml")).Select(m => m.ReferenceNumber));
            Assert.Contains(Output<Objects.CustomerCreditMemo>(Path.Combine(folder, "fail.xml")).Single().ImportMessages, m => m.Field == "CustomerReference");
        }

        static Objects.Receipt Receipt(string reference, string customer, string invoice, decimal amount) => new Objects.Receipt
        {
            ReferenceNumber = reference,
            CustomerReference = customer,
            Date = new DateTime(2026, 3, 20),
            PaymentMethod = "Check",
            ReceiptInvoiceLines = { new Objects.ReceiptInvoiceLine { InvoiceReference = invoice, AmountPaid = amount } }
        };

        [Fact]
        public void ReceiptsPayTheCustomersInvoices()
        {
            Use(company =>
            {
                foreach (var (reference, customer, quantity) in new[] { ("R-INV-1", "CUST1", 8m), ("R-INV-2", "CUST2", 4m) })
                {
                    var invoice = company.Factories.SalesInvoiceFactory.Create();
                    invoice.ReferenceNumber = reference;
                    invoice.Date = new DateTime(2026, 3, 10);
                    invoice.CustomerReference = (EntityReference<Sage.Peachtree.API.Customer>)company.Factories.CustomerFactory.List().Also(l => l.Load()).Single(c => c.ID == customer).Key;
                    var line = invoice.AddSalesLine();
                    line.InventoryItemReference = company.Factories.InventoryItemFactory.List().Also(l => l.Load()).Single(i => i.ID == "WIDGET").Key;
                    line.Quantity = quantity;
                    line.UnitPrice = 12.5m;
                    line.Amount = quantity * 12.5m;
                    invoice.Save();
                }
            });
            // The third receipt names the first customer's invoice for the second customer.
            var folder = Input("import-receipts", Receipt("CHK-1", "CUST1", "R-INV-1", 100m), Receipt("CHK-2", "CUST2", "R-INV-2", 20m), Receipt("CHK-3", "CUST2", "R-INV-1", 5m));

            Run("import-receipts", new ImportReceipts { ConnectionPointer = Connection, InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) });

            var receipts = All(c => c.Factories.ReceiptFactory.List()).ToDictionary(r => r.ReferenceNumber);
            Assert.Equal(100m, receipts["CHK-1"].Amount);
            Assert.Equal(20m, receipts["CHK-2"].Amount);
            Assert.False(receipts.ContainsKey("CHK-3"));
            var invoices = All(c => c.Factories.SalesInvoiceFactory.List()).ToDictionary(i => i.ReferenceNumber);
            Assert.Equal(0m, invoices["R-INV-1"].AmountDue);
            Assert.Equal(30m, invoices["R-INV-2"].AmountDue);
            Assert.Contains(Output<Objects.Receipt>(Path.Combine(folder, "fail.xml")).Single().ImportMessages, m => m.Field == "InvoiceReference");
        }
    
        [Fact]
        public void ExportReceiptsReadsThePostedReceiptsThroughOdbc()
        {
            Use(company =>
            {
                var rep = company.Factories.EmployeeFactory.List().Also(l => l.Load()).Single(e => e.ID == "REP01").Key;
                foreach (var (reference, customer, amount) in new[] { ("ODBC-1", "CUST1", 30m), ("ODBC-2", "CUST2", 45.5m), ("ODBC-3", "CUST1", 12m) })
                {
                    var receipt = company.Factories.ReceiptFactory.Create();
                    receipt.ReferenceNumber = reference;
                    receipt.Date = new DateTime(2026, 3, 21);
                    receipt.PaymentMethod = "Cash";
                    receipt.CustomerReference = (EntityReference<Sage.Peachtree.API.Customer>)company.Factories.CustomerFactory.List().Also(l => l.Load()).Single(c => c.ID == customer).Key;
                    if (reference != "ODBC-3") receipt.SalesRepresentativeReference = (EntityReference<Employee>)rep;
                    receipt.MainAddress.Name = customer;
                    var line = receipt.AddSalesLine();
                    line.Description = "Deposit";
                    line.AccountReference = (EntityReference<Account>)company.Factories.AccountFactory.List().Also(l => l.Load()).Single(a => a.ID == "40000").Key;
                    line.Amount = amount;
                    receipt.Save();
                }
            });
            var file = Path.Combine(WorkflowHost.NewFolder("export-receipts"), "receipts.xml");

            // A full export also reads the receipts posted before the task's Date Modified.
            Run("export-receipts", new ExportReceiptsV2 { ConnectionPointer = ConnectionWith(OdbcPassword), OutputFile = FileValue(file), ExportType = Core.Objects.ExportTypeEnum.All, DateTimeModified = DateTime.Today.AddDays(1) });

            var exported = Output<Objects.Receipt>(file).ToDictionary(r => r.ReferenceNumber);
            Assert.Equal("CUST1", exported["ODBC-1"].CustomerReference);
            Assert.Equal(45.5m, exported["ODBC-2"].Amount);
            Assert.Equal("10100", exported["ODBC-2"].AccountReference);
            Assert.Equal("REP01", exported["ODBC-1"].SalesRepresentativeReference);
            Assert.Equal(new DateTime(2026, 3, 21), exported["ODBC-1"].Date);
            Assert.Equal(12m, exported["ODBC-3"].Amount);

            // Without the ODBC password the connector does not reach the company's database.
            var refused = Path.Combine(WorkflowHost.NewFolder("export-receipts-refused"), "receipts.xml");
            var (workflow, log) = WorkflowHost.SaveAndRun("export-receipts-refused", null, new ExportReceiptsV2 { ConnectionPointer = Connection, OutputFile = FileValue(refused), ExportType = Core.Objects.ExportTypeEnum.All });
            Assert.Contains("ODBC password", log.All);
            Assert.Equal((Core.Objects.ResultCode.Fail, 1), (workflow.Tasks[0].LastResult, workflow.Tasks[0].ErrorCount));
            Assert.Empty(File.Exists(refused) ? Output<Objects.Receipt>(refused) : new System.Collections.Generic.List<Objects.Receipt>());
        }
}
}
