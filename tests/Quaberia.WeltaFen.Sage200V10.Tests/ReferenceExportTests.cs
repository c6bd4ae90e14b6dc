using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// The currency, allocation session and despatch note exports, run for new records: those
    /// created since the task's stored date are written to the output file, older ones are left out,
    /// and the stored date moves past the newest record exported.
    /// </summary>
    public class ReferenceExportTests
    {
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 6, 9, 0, 0);

        public ReferenceExportTests()
        {
            TestCompany.Connection.ToString();
        }

        private static (T Task, List<XElement> Records, MemoryLog Log) ExportNew<T>(T task, string name, string element, DateTime since) where T : BaseSdkExportTask
        {
            var file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = TestCompany.Connection;
            task.OutputFile = FileValue(file);
            task.ExportSettings.ExportType = ExportTypeEnum.New;
            task.ExportSettings.DateTimeCreated = since;
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-" + name, null, task);
            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            return ((T)workflow.Tasks[0], XDocument.Load(file).Root.Element(element).Elements().ToList(), log);
        }

        [Fact]
        public void ExportCurrencies()
        {
            var since = DateTime.Now.AddMinutes(-1);
            var created = since.AddSeconds(30);
            // Codes that no other test of the company uses (the currency import looks codes up).
            var nok = Add("SYSCurrencyISOCode", ("Code", "NOK"), ("Name", "Norwegian Krone"));
            var sek = Add("SYSCurrencyISOCode", ("Code", "SEK"), ("Name", "Swedish Krona"));
            var dkk = Add("SYSCurrencyISOCode", ("Code", "DKK"), ("Name", "Danish Krone"));
            var krone = Add("SYSCurrency", ("Name", "Norwegian Krone"), ("Symbol", "kr"), ("SYSCurrencyISOCodeID", nok), ("OneUnitBaseEquals", 13.5m), ("ThisIsEuroCurrency", false), ("ThisIsBaseCurrency", false), ("DateTimeCreated", created));
            Add("SYSCurrency", ("Name", "Swedish Krona"), ("Symbol", "SEK"), ("SYSCurrencyISOCodeID", sek), ("OneUnitBaseEquals", 14.25m), ("ThisIsEuroCurrency", false), ("ThisIsBaseCurrency", false), ("DateTimeCreated", created.AddSeconds(2)));
            Add("SYSCurrency", ("Name", "Danish Krone"), ("Symbol", "DKK"), ("SYSCurrencyISOCodeID", dkk), ("OneUnitBaseEquals", 8.6m), ("DateTimeCreated", LongAgo));

            var (task, records, log) = ExportNew(new ExportCurrenciesV2(), "currencies", "Currencies", since);

            // Other tests may add currencies of their own to the shared company.
            var currencies = records.Where(c => new[] { "NOK", "SEK", "DKK" }.Contains((string)c.Element("Code"))).ToDictionary(c => (string)c.Element("Code"));
            Assert.True(currencies.ContainsKey("SEK"), log.All);
            Assert.Equal("Norwegian Krone", (string)currencies["NOK"].Element("Name"));
            Assert.Equal(krone, (long)currencies["NOK"].Element("Number"));
            Assert.Equal(13.5d, (double)currencies["NOK"].Element("ExchangeRate"));
            Assert.Equal("kr", (string)currencies["NOK"].Element("Symbol"));
            Assert.False((bool)currencies["SEK"].Element("BaseCurrency"));
            Assert.Equal(14.25d, (double)currencies["SEK"].Element("ExchangeRate"));
            // Created before the stored date.
            Assert.False(currencies.ContainsKey("DKK"));
            Assert.True(task.ExportSettings.DateTimeCreated >= created.AddSeconds(3));
        }

        [Fact]
        public void ExportSalesAllocationSessions()
        {
            var since = DateTime.Now.AddMinutes(-1);
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "ALC001"), ("CustomerAccountName", "Allocating Customer"));
            var invoiceType = TranType("Invoice");
            var receiptType = TranType("PurchasePaymentSalesReceipt");
            // Posted as the accounts program posts them, with their bank account (the transaction export reads it).
            var bank = Add("CBAccount", ("AccountCode", "1210"));
            long Posted(long type, decimal value, string reference, int urn) => Add("SLPostedCustomerTran", ("SLCustomerAccountID", customer), ("CBAccountID", bank), ("SYSTraderTranTypeID", type), ("GoodsValueInAccountCurrency", value),
                ("TransactionReference", reference), ("SecondReference", "ALC"), ("TransactionDate", new DateTime(2026, 11, 28)), ("UniqueReferenceNumber", urn));
            var invoice = Posted(invoiceType, 120m, "SINV-81", 881);
            var receipt = Posted(receiptType, -120m, "REC-81", 882);
            var oldInvoice = Posted(invoiceType, 50m, "SINV-80", 880);
            long Session(long type, DateTime allocated, DateTime created, params (long Tran, decimal Value)[] lines)
            {
                var header = Add("SLAllocationHeader", ("SLCustomerAccountID", customer), ("SLAllocationTypeID", type), ("AllocationDate", allocated), ("DateTimeCreated", created));
                foreach (var line in lines)
                {
                    Add("SLAllocationTran", ("SLAllocationHeaderID", header), ("SLPostedCustomerTranID", line.Tran), ("AllocationValue", line.Value));
                }
                return header;
            }
            var manual = Session(0, new DateTime(2026, 11, 30), since.AddSeconds(20), (invoice, 100m), (receipt, -100m));
            var automatic = Session(3, new DateTime(2026, 12, 1), since.AddSeconds(40), (invoice, 20m), (receipt, -20m));
            Session(1, new DateTime(2020, 1, 6), LongAgo, (oldInvoice, 50m));

            var (task, records, log) = ExportNew(new ExportAllocationSessionsV2(), "allocation-sessions", "AllocationSessions", since);

            var sessions = records.Where(s => (string)s.Element("AccountReference") == "ALC001").ToDictionary(s => (string)s.Element("UniqueId"));
            Assert.True(sessions.Count == 2, log.All);
            Assert.Equal("ManualReceipt", (string)sessions[manual.ToString()].Element("AllocationType"));
            Assert.Equal("AutomaticAllocation", (string)sessions[automatic.ToString()].Element("AllocationType"));
            var lines = sessions[manual.ToString()].Element("AllocationTransactions").Elements().ToDictionary(t => (string)t.Element("TransactionNumber"));
            Assert.Equal(new[] { "881", "882" }, lines.Keys.OrderBy(k => k));
            Assert.Equal("SINV-81", (string)lines["881"].Element("Reference"));
            Assert.Equal("SalesInvoice", (string)lines["881"].Element("TransactionType"));
            Assert.Equal(120d, (double)lines["881"].Element("Value"));
            Assert.Equal(100d, (double)lines["881"].Element("AllocationValue"));
            Assert.Equal("SalesReceipt", (string)lines["882"].Element("TransactionType"));
            Assert.Equal(-100d, (double)lines["882"].Element("AllocationValue"));
            Assert.Equal(20d, (double)sessions[automatic.ToString()].Element("AllocationTransactions").Elements().Single(t => (string)t.Element("TransactionNumber") == "881").Element("AllocationValue"));
            Assert.Equal(since.AddSeconds(41), task.ExportSettings.DateTimeCreated);
        }

        [Fact]
        public void ExportDespatchNotes()
        {
            var since = DateTime.Now.AddMinutes(-1);
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "DSP001"), ("CustomerAccountName", "Despatch Customer"));
            var order = Add("SOPOrderReturn", ("DocumentNo", "SO-9101"), ("CustomerDocumentNo", "PO-CUST-77"), ("SLCustomerAccountID", customer));
            var boltLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "DSP-BOLT"), ("LineQuantity", 10m));
            var nutLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "DSP-NUT"), ("LineQuantity", 5m));
            long Despatch(string number, DateTime created, params (long OrderLine, decimal Quantity, DateTime Created)[] lines)
            {
                var despatch = Add("SOPDespatchReceipt", ("SOPOrderReturnID", order), ("DocumentNo", number), ("DespatchReceiptDate", new DateTime(2026, 12, 2)), ("DateTimeCreated", created));
                foreach (var line in lines)
                {
                    Add("SOPDespatchReceiptLine", ("SOPDespatchReceiptID", despatch), ("SOPOrderReturnLineID", line.OrderLine), ("DespatchReceiptDate", new DateTime(2026, 12, 2)),
                        ("DespatchReceiptQuantity", line.Quantity), ("DateTimeCreated", line.Created));
                }
                return despatch;
            }
            // A new despatch of both lines; an old despatch with a line added since; an old despatch left as it was.
            Despatch("DN-9101", since.AddSeconds(10), (boltLine, 6m, since.AddSeconds(10)), (nutLine, 5m, since.AddSeconds(10)));
            Despatch("DN-9100", LongAgo, (boltLine, 1m, LongAgo), (boltLine, 3m, since.AddSeconds(30)));
            Despatch("DN-9099", LongAgo, (boltLine, 2m, LongAgo));

            var (task, records, log) = ExportNew(new ExportGoodsDespatchedNotesV2(), "despatch-notes", "DespatchNotes", since);

            var notes = records.Where(n => (string)n.Element("OrderNumber") == "SO-9101").ToDictionary(n => (string)n.Element("DocumentNumber"));
            Assert.True(notes.Count == 2, log.All);
            Assert.Equal("PO-CUST-77", (string)notes["DN-9101"].Element("CustomerOrderNumber"));
            var goods = notes["DN-9101"].Element("GoodsNotes").Elements().ToDictionary(g => (string)g.Element("Sku"));
            Assert.Equal(6d, (double)goods["DSP-BOLT"].Element("Quantity"));
            Assert.Equal(5d, (double)goods["DSP-NUT"].Element("Quantity"));
            Assert.Equal("GoodsDespatchedNote", (string)goods["DSP-NUT"].Element("Type"));
            // The old note comes back whole, with the line it already had.
            Assert.Equal(new[] { 1d, 3d }, notes["DN-9100"].Element("GoodsNotes").Elements().Select(g => (double)g.Element("Quantity")).OrderBy(q => q));
            Assert.False(notes.ContainsKey("DN-9099"));
            Assert.Equal(since.AddSeconds(31), task.ExportSettings.DateTimeCreated);
        }
    }
}
