using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V12.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The v12 currency, sales allocation session and despatch note exports: new records (created
    /// since the task's stored date) or changed ones (OpLock above the stored one) are written to the
    /// output file, the others are left out, and the stored date or OpLock moves past the newest
    /// record exported; in a company of their own.
    /// </summary>
    public class ReferenceExportTests
    {
        private const string CompanyName = "V12 Reference Export Ltd";
        private static readonly DateTime LongAgo = new DateTime(2020, 1, 6, 9, 0, 0);
        private static string _folder;
        private static Sage200Company _company;

        public ReferenceExportTests()
        {
            TestCompany.Connection.ToString();
            if (_folder == null)
            {
                _folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), CompanyName);
                Directory.CreateDirectory(_folder);
                _company = new Sage200Company { CompanyName = CompanyName, Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                using (var service = new ConnectionService())
                {
                    service.SaveConnection(_company);
                }
            }
        }

        private static long Add(string table, params (string Column, object Value)[] values) => TestCompany.AddTo(_folder, table, values);

        private static (T Task, List<XElement> Records, MemoryLog Log) Export<T>(T task, string name, string element, Action<T> settings) where T : BaseSdkExportTask
        {
            var file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            task.ConnectionPointer = new ConnectionPointer<Sage200Company>(_company);
            task.OutputFile = FileValue(file);
            settings(task);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-" + name, null, task);
            Assert.True(workflow.Tasks[0].LastResult == ResultCode.Success, log.All);
            return ((T)workflow.Tasks[0], XDocument.Load(file).Root.Element(element).Elements().ToList(), log);
        }

        [Fact]
        public void ExportCurrencies()
        {
            var since = DateTime.Now.AddMinutes(-1);
            var created = since.AddSeconds(30);
            var nok = Add("SYSCurrencyISOCode", ("Code", "NOK"), ("Name", "Norwegian Krone"));
            var chf = Add("SYSCurrencyISOCode", ("Code", "CHF"), ("Name", "Swiss Franc"));
            var dkk = Add("SYSCurrencyISOCode", ("Code", "DKK"), ("Name", "Danish Krone"));
            var krone = Add("SYSCurrency", ("Name", "Norwegian Krone"), ("Symbol", "kr"), ("SYSCurrencyISOCodeID", nok), ("OneUnitBaseEquals", 13.5m), ("ThisIsEuroCurrency", false), ("ThisIsBaseCurrency", false), ("DateTimeCreated", created));
            Add("SYSCurrency", ("Name", "Swiss Franc"), ("Symbol", "Fr"), ("SYSCurrencyISOCodeID", chf), ("OneUnitBaseEquals", 1.12m), ("ThisIsEuroCurrency", false), ("ThisIsBaseCurrency", false), ("DateTimeCreated", created.AddSeconds(2)));
            Add("SYSCurrency", ("Name", "Danish Krone"), ("Symbol", "DKK"), ("SYSCurrencyISOCodeID", dkk), ("OneUnitBaseEquals", 8.6m), ("DateTimeCreated", LongAgo));

            var (task, records, log) = Export(new ExportCurrenciesV2(), "currencies", "Currencies", t =>
            {
                t.ExportSettings.ExportType = ExportTypeEnum.New;
                t.ExportSettings.DateTimeCreated = since;
            });

            var currencies = records.ToDictionary(c => (string)c.Element("Code"));
            Assert.True(currencies.Count == 2, log.All);
            Assert.Equal("Norwegian Krone", (string)currencies["NOK"].Element("Name"));
            Assert.Equal(krone, (long)currencies["NOK"].Element("Number"));
            Assert.Equal(13.5d, (double)currencies["NOK"].Element("ExchangeRate"));
            Assert.Equal("kr", (string)currencies["NOK"].Element("Symbol"));
            Assert.False((bool)currencies["CHF"].Element("BaseCurrency"));
            Assert.Equal(1.12d, (double)currencies["CHF"].Element("ExchangeRate"));
            // Created before the stored date.
            Assert.False(currencies.ContainsKey("DKK"));
            Assert.True(task.ExportSettings.DateTimeCreated >= created.AddSeconds(3));
        }

        [Fact]
        public void ExportSalesAllocationSessions()
        {
            var since = DateTime.Now.AddMinutes(-1);
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "ALC012"), ("CustomerAccountName", "Allocating Customer"));
            var invoiceType = TestCompany.TranType("Invoice", _folder);
            var creditType = TestCompany.TranType("Credit Note", _folder);
            var receiptType = TestCompany.TranType("PurchasePaymentSalesReceipt", _folder);
            long Posted(long type, decimal value, string reference, int urn) => Add("SLPostedCustomerTran", ("SLCustomerAccountID", customer), ("SYSTraderTranTypeID", type), ("GoodsValueInAccountCurrency", value),
                ("TransactionReference", reference), ("SecondReference", "ALC"), ("TransactionDate", new DateTime(2026, 11, 28)), ("UniqueReferenceNumber", urn));
            var invoice = Posted(invoiceType, 150m, "SINV-121", 1201);
            var credit = Posted(creditType, -30m, "SCRN-121", 1202);
            var receipt = Posted(receiptType, -120m, "REC-121", 1203);
            var oldInvoice = Posted(invoiceType, 50m, "SINV-120", 1200);
            long Session(long type, DateTime allocated, DateTime created, params (long Tran, decimal Value)[] lines)
            {
                var header = Add("SLAllocationHeader", ("SLCustomerAccountID", customer), ("SLAllocationTypeID", type), ("AllocationDate", allocated), ("DateTimeCreated", created));
                foreach (var line in lines)
                {
                    Add("SLAllocationTran", ("SLAllocationHeaderID", header), ("SLPostedCustomerTranID", line.Tran), ("AllocationValue", line.Value));
                }
                return header;
            }
            var manual = Session(0, new DateTime(2026, 11, 30), since.AddSeconds(20), (invoice, 120m), (receipt, -120m));
            var automatic = Session(3, new DateTime(2026, 12, 1), since.AddSeconds(40), (invoice, 30m), (credit, -30m));
            Session(1, new DateTime(2020, 1, 6), LongAgo, (oldInvoice, 50m));

            var (task, records, log) = Export(new ExportAllocationSessionsV2(), "allocation-sessions", "AllocationSessions", t =>
            {
                t.ExportSettings.ExportType = ExportTypeEnum.New;
                t.ExportSettings.DateTimeCreated = since;
            });

            var sessions = records.ToDictionary(s => (string)s.Element("UniqueId"));
            Assert.True(sessions.Count == 2, log.All);
            Assert.Equal("ALC012", (string)sessions[manual.ToString()].Element("AccountReference"));
            Assert.Equal("ManualReceipt", (string)sessions[manual.ToString()].Element("AllocationType"));
            Assert.Equal("AutomaticAllocation", (string)sessions[automatic.ToString()].Element("AllocationType"));
            var lines = sessions[manual.ToString()].Element("AllocationTransactions").Elements().ToDictionary(t => (string)t.Element("TransactionNumber"));
            Assert.Equal(new[] { "1201", "1203" }, lines.Keys.OrderBy(k => k));
            Assert.Equal("SINV-121", (string)lines["1201"].Element("Reference"));
            Assert.Equal("SalesInvoice", (string)lines["1201"].Element("TransactionType"));
            Assert.Equal(150d, (double)lines["1201"].Element("Value"));
            Assert.Equal(120d, (double)lines["1201"].Element("AllocationValue"));
            Assert.Equal("SalesReceipt", (string)lines["1203"].Element("TransactionType"));
            var creditLine = sessions[automatic.ToString()].Element("AllocationTransactions").Elements().Single(t => (string)t.Element("TransactionNumber") == "1202");
            Assert.Equal("SalesCredit", (string)creditLine.Element("TransactionType"));
            Assert.Equal(-30d, (double)creditLine.Element("AllocationValue"));
            Assert.Equal(since.AddSeconds(41), task.ExportSettings.DateTimeCreated);
        }

        [Fact]
        public void ExportDespatchNotes()
        {
            var customer = Add("SLCustomerAccount", ("CustomerAccountNumber", "DSP012"), ("CustomerAccountName", "Despatch Customer"));
            var order = Add("SOPOrderReturn", ("DocumentNo", "SO-1201"), ("CustomerDocumentNo", "PO-CUST-12"), ("SLCustomerAccountID", customer));
            var boltLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "DSP-BOLT"), ("LineQuantity", 10m));
            var nutLine = Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "DSP-NUT"), ("LineQuantity", 5m));
            void Despatch(string number, long opLock, params (long OrderLine, decimal Quantity, long OpLock)[] lines)
            {
                var despatch = Add("SOPDespatchReceipt", ("SOPOrderReturnID", order), ("DocumentNo", number), ("DespatchReceiptDate", new DateTime(2026, 12, 2)), ("DateTimeCreated", LongAgo), ("OpLock", opLock));
                foreach (var line in lines)
                {
                    Add("SOPDespatchReceiptLine", ("SOPDespatchReceiptID", despatch), ("SOPOrderReturnLineID", line.OrderLine), ("DespatchReceiptDate", new DateTime(2026, 12, 2)),
                        ("DespatchReceiptQuantity", line.Quantity), ("DateTimeCreated", LongAgo), ("OpLock", line.OpLock));
                }
            }
            // A despatch changed since the stored OpLock; one of which only a line changed; one left as it was.
            Despatch("DN-1203", 800, (boltLine, 6m, 800), (nutLine, 5m, 700));
            Despatch("DN-1202", 100, (boltLine, 1m, 100), (boltLine, 3m, 900));
            Despatch("DN-1201", 100, (boltLine, 2m, 100));

            var (task, records, log) = Export(new ExportGoodsDespatchedNotesV2(), "despatch-notes", "DespatchNotes", t =>
            {
                t.ExportSettings.ExportType = ExportTypeEnum.Modified;
                t.ExportSettings.OpLock = 500;
            });

            var notes = records.ToDictionary(n => (string)n.Element("DocumentNumber"));
            Assert.True(notes.Count == 2, log.All);
            Assert.Equal("SO-1201", (string)notes["DN-1203"].Element("OrderNumber"));
            Assert.Equal("PO-CUST-12", (string)notes["DN-1203"].Element("CustomerOrderNumber"));
            var goods = notes["DN-1203"].Element("GoodsNotes").Elements().ToDictionary(g => (string)g.Element("Sku"));
            Assert.Equal(6d, (double)goods["DSP-BOLT"].Element("Quantity"));
            Assert.Equal(5d, (double)goods["DSP-NUT"].Element("Quantity"));
            Assert.Equal("GoodsDespatchedNote", (string)goods["DSP-NUT"].Element("Type"));
            // The note of which only a line changed comes back whole, with its unchanged line.
            Assert.Equal(new[] { 1d, 3d }, notes["DN-1202"].Element("GoodsNotes").Elements().Select(g => (double)g.Element("Quantity")).OrderBy(q => q));
            Assert.False(notes.ContainsKey("DN-1201"));
            Assert.Equal(900L, task.ExportSettings.OpLock);
        }
    }
}
