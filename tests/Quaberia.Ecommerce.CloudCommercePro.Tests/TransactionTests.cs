using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;
using static CloudCommerceProApi.CloudCommerceProStandIn;

namespace Quaberia.Ecommerce.CloudCommercePro.Tests
{
    public class TransactionTests
    {
        static readonly DateTime March = new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>The brand's ledger: one transaction of each type in March, an invoice in April, and the product its lines name.</summary>
        static CloudCommerceProApi.CloudCommerceProStandIn Ledger()
        {
            var ccp = CloudCommercePro.Start();
            ccp["products"].Add(CloudCommercePro.Record(new APIProduct { ID = 900, ManufacturerSKU = "OAK-1", Name = "Oak table" }));
            var wrappers = new List<TransactionWrapper>
            {
                new TransactionWrapper { Date = March, CustomerID = 7, transactionType = TransactionType.SalesInvoice, SalesInvoice = new SalesInvoice { ID = 501, Date = March, CustomerID = 7, Amount = 240m, LineItems = new[] { new SageInvoiceItem { ID = 1, ProductID = 900, Quantity = 2 }, new SageInvoiceItem { ID = 2, ProductID = 999, Quantity = 1 } } } },
                new TransactionWrapper { Date = March, CustomerID = 7, transactionType = TransactionType.SalesCredit, SalesCreditNote = new SalesCreditNote { ID = 601, Date = March, CustomerID = 7, Amount = 120m, LineItems = new[] { new PaymentItem { ID = 3, ProductID = 900, Quantity = 1 } } } },
                new TransactionWrapper { Date = March, CustomerID = 8, transactionType = TransactionType.SalesReceipt, SalesReceipt = new SalesReceipt { ID = 701, Date = March, CustomerID = 8, Amount = 50m } },
                new TransactionWrapper { Date = March, CustomerID = 8, transactionType = TransactionType.SalesPayment, SalesPayment = new SalesPayment { ID = 801, Date = March, CustomerID = 8, Amount = 60m } },
                new TransactionWrapper { Date = March, CustomerID = 7, transactionType = TransactionType.SalesAllocation, SalesAllocation = new SalesAllocation { ID = 901, Date = March, CustomerID = 7, Amount = 240m } },
                new TransactionWrapper { Date = March.AddMonths(1), CustomerID = 9, transactionType = TransactionType.SalesInvoice, SalesInvoice = new SalesInvoice { ID = 502, Date = March.AddMonths(1), CustomerID = 9, Amount = 10m } },
            };
            wrappers.ForEach(w => ccp["transactions"].Add(CloudCommercePro.Record(w)));
            return ccp;
        }

        static (Quaberia.Core.Workflow Workflow, MemoryLog Log, XElement[] Records) Export(CloudCommerceProBaseFilterableExportTransactions export)
        {
            export.ConnectionPointer = CloudCommercePro.Connection();
            export.OutputFile = CloudCommercePro.NewFile(export.Name + ".xml");
            export.ExportDate = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            export.ExportEndDate = new DateTime(2024, 3, 31, 0, 0, 0, DateTimeKind.Utc);
            var run = WorkflowHost.SaveAndRun("ccp-" + export.Name.Replace(' ', '-'), null, export);
            return (run.Workflow, run.Log, CloudCommercePro.Records(export.OutputFile));
        }

        [Fact]
        public void ExportTasksReadTheTransactionsOfTheirTypesWithTheLineProducts()
        {
            Ledger();

            var invoices = Export(new ExportSalesInvoices());
            Assert.Equal(ResultCode.Success, invoices.Workflow.Tasks[0].LastResult);
            var invoice = Assert.Single(invoices.Records);
            Assert.Equal("501", (string)invoice.Element("SalesInvoice").Element("ID"));
            var lines = invoice.Element("SalesInvoice").Element("LineItems").Elements().ToArray();
            Assert.Equal("Oak table", (string)lines[0].Element("Product").Element("Name"));
            Assert.Null(lines[1].Element("Product"));

            var credits = Export(new ExportSalesCreditNotes());
            Assert.Equal("601", (string)Assert.Single(credits.Records).Element("SalesCreditNote").Element("ID"));
            Assert.Equal("Oak table", (string)credits.Records[0].Element("SalesCreditNote").Element("LineItems").Elements().First().Element("Product").Element("Name"));
            Assert.Equal("701", (string)Assert.Single(Export(new ExportSalesReceipts()).Records).Element("SalesReceipt").Element("ID"));
            Assert.Equal("801", (string)Assert.Single(Export(new ExportSalesPayments()).Records).Element("SalesPayment").Element("ID"));
            Assert.Equal("901", (string)Assert.Single(Export(new ExportSalesAllocations()).Records).Element("SalesAllocation").Element("ID"));

            var mixed = Export(new ExportTransactions { TransactionTypes = new List<TransactionType> { TransactionType.SalesReceipt, TransactionType.SalesPayment } });
            Assert.Equal(ResultCode.Success, mixed.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "SalesReceipt", "SalesPayment" }, mixed.Records.Select(r => (string)r.Element("transactionType")));

            var none = Export(new ExportTransactions());
            Assert.Equal(ResultCode.Fail, none.Workflow.Tasks[0].LastResult);
            Assert.Contains(none.Log.Errors, e => e.Contains("Please specify at least one transaction type in the task settings."));
        }

        [Fact]
        public void ExportAllReadsTheTransactionsBeforeTheExportDate()
        {
            Ledger();
            var export = new ExportSalesInvoices { ExportAll = true, ConnectionPointer = CloudCommercePro.Connection() };
            export.OutputFile = CloudCommercePro.NewFile("all-invoices.xml");
            export.ExportDate = new DateTime(2024, 4, 10, 0, 0, 0, DateTimeKind.Utc);

            var run = WorkflowHost.SaveAndRun("ccp-export-all-invoices", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "501", "502" }, CloudCommercePro.Records(export.OutputFile).Select(r => (string)r.Element("SalesInvoice").Element("ID")));
        }

        [Fact]
        public void ImportTransactionSageReferencesSetsTheReferencesOfEachFinancial()
        {
            var ccp = Ledger();
            var import = new ImportTransactionSageReferenceUpdates
            {
                ConnectionPointer = CloudCommercePro.Connection(),
                InputFile = CloudCommercePro.NewFile("transactions.xml", "<TransactionWrappers>"
                    + "<TransactionWrapper><ExternalId>T-1</ExternalId><transactionType>SalesInvoice</transactionType><SalesInvoice><ID>501</ID><AccountingPrimaryReference>SI-1001</AccountingPrimaryReference></SalesInvoice></TransactionWrapper>"
                    + "<TransactionWrapper><ExternalId>T-2</ExternalId><transactionType>SalesReceipt</transactionType><SalesReceipt><ID>701</ID><AccountingSecondaryReference>SR-77</AccountingSecondaryReference></SalesReceipt></TransactionWrapper>"
                    + "<TransactionWrapper><ExternalId>T-3</ExternalId><transactionType>SalesInvoice</transactionType><SalesInvoice><ID>502</ID></SalesInvoice></TransactionWrapper>"
                    + "<TransactionWrapper><ExternalId>T-4</ExternalId><transactionType>SalesPayment</transactionType><SalesPayment><ID>888</ID><AccountingPrimaryReference>SP-1</AccountingPrimaryReference></SalesPayment></TransactionWrapper>"
                    + "</TransactionWrappers>"),
                SuccessFile = CloudCommercePro.NewFile("success.xml"),
                FailFile = CloudCommercePro.NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("ccp-import-transaction-references", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            XElement Financial(string type, string id) => ccp["transactions"].Select(w => w.Elements().FirstOrDefault(e => e.Name.LocalName == type)).First(f => f != null && Value(f, "ID") == id);
            Assert.Equal("SI-1001", Value(Financial("SalesInvoice", "501"), "AccountingPrimaryReference"));
            Assert.Equal("SR-77", Value(Financial("SalesReceipt", "701"), "AccountingSecondaryReference"));
            Assert.Null(Value(Financial("SalesInvoice", "502"), "AccountingPrimaryReference"));
            Assert.Equal(new[] { "T-1", "T-2" }, CloudCommercePro.Records(import.SuccessFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Equal(new[] { "T-3", "T-4" }, CloudCommercePro.Records(import.FailFile).Select(r => (string)r.Element("ExternalId")));
            Assert.Contains(run.Log.Errors, e => e.Contains("Failed to update transaction T-3: There are no valid financials in this transaction."));
            Assert.Contains(run.Log.Errors, e => e.Contains("The SalesPayment 888 was not found."));
        }
    }
}
