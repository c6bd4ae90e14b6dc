using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Tests.Shared;
using WeltaFen.Sage200V10.Objects;
using Sage200SqlServer;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V10.Tests.TestCompany;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// Export Return, Received and Despatch Notes read the company's database through SqlClient, here from the SQL
    /// Server stand-in over the company's store (SAGE200_SQLSERVER points the SDK's connection string at it).
    /// </summary>
    public class ReturnNoteExportTests
    {
        internal static readonly Lazy<SqlServerStandIn> Server = new Lazy<SqlServerStandIn>(() =>
        {
            Connection.ToString();
            var server = new SqlServerStandIn(Path.GetDirectoryName(Folder), Path.Combine(WorkflowHost.ProgramFolder, "libsage200sqlodbc.so")).Start();
            Environment.SetEnvironmentVariable("SAGE200_SQLSERVER", server.Address);
            return server;
        });

        static (ExportGoodsReturnedNotes Task, MemoryLog Log, WeltaFen.Objects.Company Output) Export(ExportSettings settings, QuerySettings query = null, bool traceable = false)
        {
            var file = Path.Combine(WorkflowHost.NewFolder("return-notes"), "return-notes.xml");
            var task = new ExportGoodsReturnedNotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportSettings = settings, ExportTraceableItems = traceable };
            if (query != null) task.QuerySettings = query;
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-return-notes", null, task);
            return ((ExportGoodsReturnedNotes)workflow.Tasks.Single(), log, Output(file));
        }

        [Fact]
        public void ExportReturnNotesWritesEachReturnWithItsLinesThenOnlyWhatChanged()
        {
            var server = Server.Value;
            string id = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            const long opLock = 1000;
            var created = new DateTime(2026, 11, 3, 9, 30, 0);
            long type = Add("POPOrderReturnType", ("Name", "Purchase Return"));
            long supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "RTN" + id), ("SupplierAccountName", "Returns Supplier"));
            long[] orderLines = new long[3];
            foreach (var (order, supplierNo, lines) in new[] { ("A", "SUP-A", new[] { 0, 1 }), ("B", "SUP-B", new[] { 2 }) })
            {
                long orderId = Add("POPOrderReturn", ("DocumentNo", $"POR-{order}{id}"), ("SupplierDocumentNo", supplierNo), ("DocumentTypeID", type), ("PLSupplierAccountID", supplier));
                foreach (int line in lines)
                    orderLines[line] = Add("POPOrderReturnLine", ("POPOrderReturnID", orderId), ("ItemCode", $"SKU-{line}{id}"));
            }
            long returnA = Add("POPReceiptReturn", ("DocumentNo", "RTN-A" + id), ("DateTimeCreated", created), ("OpLock", opLock));
            long returnB = Add("POPReceiptReturn", ("DocumentNo", "RTN-B" + id), ("DateTimeCreated", created), ("OpLock", opLock + 1));
            long ReturnLine(long note, int line, decimal quantity, long version) => Add("POPReceiptReturnLine", ("POPReceiptReturnID", note), ("POPOrderReturnLineID", orderLines[line]),
                ("DateTimeCreated", created), ("ReceiptReturnDate", created.Date), ("ReceiptReturnQuantity", quantity), ("OpLock", version));
            ReturnLine(returnA, 0, 2m, opLock + 2);
            ReturnLine(returnA, 1, 5m, opLock + 3);
            ReturnLine(returnB, 2, 1m, opLock + 4);

            var (task, log, output) = Export(new ExportSettings { ExportType = ExportTypeEnum.All });

            Assert.True(task.LastResult == ResultCode.Success, log.All);
            var notes = output.ReturnNotes.Where(n => n.DocumentNumber.EndsWith(id)).ToDictionary(n => n.DocumentNumber);
            Assert.Equal(2, notes.Count);
            Assert.Equal(("POR-A" + id, "SUP-A"), (notes["RTN-A" + id].OrderNumber, notes["RTN-A" + id].SupplierOrderNumber));
            Assert.Equal(new[] { ("SKU-0" + id, 2d), ("SKU-1" + id, 5d) }, notes["RTN-A" + id].GoodsNotes.Select(l => (l.Sku, l.Quantity)).OrderBy(l => l.Sku));
            Assert.Equal(new[] { ("SKU-2" + id, 1d) }, notes["RTN-B" + id].GoodsNotes.Select(l => (l.Sku, l.Quantity)));
            Assert.Equal(created.Date, notes["RTN-B" + id].GoodsNotes[0].Date);
            Assert.Equal(opLock + 4, task.ExportSettings.OpLock);

            // A second line returned on B: the modified export from the stored OpLock writes only B, whole.
            ReturnLine(returnB, 0, 3m, opLock + 10);
            var (modified, modifiedLog, changed) = Export(new ExportSettings { ExportType = ExportTypeEnum.Modified, OpLock = task.ExportSettings.OpLock });
            Assert.True(modified.LastResult == ResultCode.Success, modifiedLog.All);
            var note = changed.ReturnNotes.Single();
            Assert.Equal("RTN-B" + id, note.DocumentNumber);
            Assert.Equal(new[] { ("SKU-0" + id, 3d), ("SKU-2" + id, 1d) }, note.GoodsNotes.Select(l => (l.Sku, l.Quantity)).OrderBy(l => l.Sku));
            Assert.Equal(opLock + 10, modified.ExportSettings.OpLock);

            // A filter on a column the database lacks: the server's error fails the export.
            var query = new QuerySettings();
            query.Where.Add(new Where { FieldName = "[POPReceiptReturn].[NoSuchColumn]", Comparison = ComparisonEnum.Equals, Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, "1") });
            var (failed, failedLog, _) = Export(new ExportSettings { ExportType = ExportTypeEnum.All }, query);
            Assert.Equal(ResultCode.Fail, failed.LastResult);
            Assert.Contains("no such column: POPReceiptReturn.NoSuchColumn", failedLog.All);
            Assert.Contains(server.Queries, q => q.Contains("NoSuchColumn"));
        }

        [Fact]
        public void ExportReturnNotesWithTraceableItemsKeepsAnItemWithoutBatchAttributes()
        {
            Server.Value.ToString();
            string id = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            var date = new DateTime(2026, 11, 3);
            long order = Add("POPOrderReturn", ("PLSupplierAccountID", 0L), ("DocumentNo", "POT" + id), ("SupplierDocumentNo", "S" + id), ("DocumentTypeID", Add("POPOrderReturnType", ("Name", "Purchase Return"))));
            long note = Add("POPReceiptReturn", ("DocumentNo", "RTT" + id), ("DateTimeCreated", date), ("OpLock", 1000L));
            foreach (var sku in new[] { "BATCHED", "PLAIN" })
            {
                long line = Add("POPReceiptReturnLine", ("POPReceiptReturnID", note), ("POPOrderReturnLineID", Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("ItemCode", sku + id))),
                    ("DateTimeCreated", date), ("ReceiptReturnDate", date), ("ReceiptReturnQuantity", 1m), ("OpLock", 1000L));
                long item = Add("TraceableItem", ("TraceableTypeID", 1L), ("IdentificationNo", "B-" + sku), ("AdditionalReference", "Ref"), ("SellByDate", date), ("UseByDate", date));
                Add("TracePOPRcptRtnLine", ("POPReceiptReturnLineID", line), ("TraceableBinItemID", Add("TraceableBinItem", ("TraceableItemID", item))), ("Quantity", 1m));
                if (sku == "BATCHED") Add("STKTraceItemBatchAttribute", ("TraceableItemID", item), ("Title", "Colour"), ("Value", "Red"));
            }

            // The plain item has no batch attribute rows: its line and batch are still exported.
            var (task, log, output) = Export(new ExportSettings { ExportType = ExportTypeEnum.All }, traceable: true);
            Assert.True(task.LastResult == ResultCode.Success, log.All);
            var lines = output.ReturnNotes.Single(n => n.DocumentNumber == "RTT" + id).GoodsNotes;
            Assert.Equal(new[] { "BATCHED" + id, "PLAIN" + id }, lines.Select(l => l.Sku).OrderBy(s => s));
            Assert.Equal("B-PLAIN", lines.Single(l => l.Sku == "PLAIN" + id).Batches.BatchCollection.Single().IdentificationNo);
        }

        [Fact]
        public void ExportReceivedNotesWritesOnlySalesReturnLines()
        {
            Server.Value.ToString();
            string id = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            var created = new DateTime(2026, 11, 3, 9, 30, 0);
            foreach (var type in new[] { "Sales Order", "Sales Return" })
            {
                long order = Add("SOPOrderReturn", ("SLCustomerAccountID", 0L), ("DocumentNo", type[6] + id), ("CustomerDocumentNo", "C" + id), ("DocumentTypeID", Add("SOPOrderReturnType", ("SOPOrderReturnTypeName", type))));
                long line = Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "SKU" + id));
                Add("SOPDespatchReceiptLine", ("SOPOrderReturnLineID", line), ("DateTimeCreated", created), ("DespatchReceiptDate", created.Date), ("DespatchReceiptQuantity", 2m), ("OpLock", 1000L));
            }

            // The despatch of the sales order is no received note; the receipt of the return is.
            var file = Path.Combine(WorkflowHost.NewFolder("received-notes"), "received-notes.xml");
            var task = new ExportGoodsReceivedNotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.All } };
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-received-notes", null, task);
            Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
            Assert.Equal(new[] { "R" + id }, Output(file).GoodsNotes.Where(n => n.Sku == "SKU" + id).Select(n => n.OrderNumber));
        }

        [Fact]
        public void ExportReceivedNotesOfNewLinesMovesItsCreatedDateOn()
        {
            Server.Value.ToString();
            var created = new DateTime(2031, 5, 6, 7, 8, 9);
            long order = Add("SOPOrderReturn", ("SLCustomerAccountID", 0L), ("DocumentNo", "W" + Guid.NewGuid().ToString("N")), ("CustomerDocumentNo", "W"), ("DocumentTypeID", Add("SOPOrderReturnType", ("SOPOrderReturnTypeName", "Sales Return"))));
            void Line(string sku, DateTime at) => Add("SOPDespatchReceiptLine", ("SOPOrderReturnLineID", Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", sku))), ("DateTimeCreated", at),
                ("DespatchReceiptDate", at), ("DespatchReceiptQuantity", 1m), ("OpLock", 1000L));
            Line("W", created);

            // The next run of new lines starts after the line created last.
            var file = Path.Combine(WorkflowHost.NewFolder("received-new"), "received-new.xml");
            var task = new ExportGoodsReceivedNotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.New, DateTimeCreated = created.AddDays(-1) } };
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-received-new", null, task);
            Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
            Assert.True(((ExportGoodsReceivedNotes)workflow.Tasks.Single()).ExportSettings.DateTimeCreated > created, log.All);

            // A line created a second later is exported by the next run, alone, and the run after it skips it.
            Line("W2", created.AddSeconds(1));
            foreach (var expected in new[] { new[] { "W2" }, new string[0] })
            {
                var from = ((ExportGoodsReceivedNotes)workflow.Tasks.Single()).ExportSettings.DateTimeCreated;
                task = new ExportGoodsReceivedNotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.New, DateTimeCreated = from } };
                (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-received-new", null, task);
                Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
                Assert.Equal(expected, Output(file).GoodsNotes.Select(n => n.Sku));
            }
        }

        [Fact]
        public void ExportNewReturnAndDespatchNotesTakeThoseCreatedInTheNextSecond()
        {
            // A company of its own, so that no other test's notes are newer than these.
            Server.Value.ToString();
            string name = "V10 New Notes " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string folder = Path.Combine(Path.GetDirectoryName(Folder), name);
            Directory.CreateDirectory(folder);
            var company = new WeltaFen.Sage200V10.Helpers.Sage200Company { CompanyName = name, Title = name };
            using (var service = new Quaberia.Core.Connections.ConnectionService()) service.SaveConnection(company);
            var connection = new Quaberia.Core.Connections.ConnectionPointer<WeltaFen.Sage200V10.Helpers.Sage200Company>(company);
            long Row(string table, params (string, object)[] values) => AddTo(folder, table, values.Concat(new[] { ("OpLock", (object)1000L) }).ToArray());
            long ret = Row("POPOrderReturn", ("PLSupplierAccountID", 0L), ("DocumentNo", "NR"), ("SupplierDocumentNo", "S"), ("DocumentTypeID", Row("POPOrderReturnType", ("Name", "Purchase Return"))));
            long sale = Row("SOPOrderReturn", ("SLCustomerAccountID", 0L), ("DocumentNo", "ND"), ("CustomerDocumentNo", "C"), ("DocumentTypeID", Row("SOPOrderReturnType", ("SOPOrderReturnTypeName", "Sales Order"))));
            void Notes(string no, DateTime at)
            {
                Row("POPReceiptReturnLine", ("POPReceiptReturnID", Row("POPReceiptReturn", ("DocumentNo", "R" + no), ("DateTimeCreated", at))),
                    ("POPOrderReturnLineID", Row("POPOrderReturnLine", ("POPOrderReturnID", ret), ("ItemCode", no))), ("DateTimeCreated", at), ("ReceiptReturnDate", at), ("ReceiptReturnQuantity", 1m));
                Row("SOPDespatchReceiptLine", ("SOPDespatchReceiptID", Row("SOPDespatchReceipt", ("DocumentNo", "D" + no), ("DateTimeCreated", at))),
                    ("SOPOrderReturnLineID", Row("SOPOrderReturnLine", ("SOPOrderReturnID", sale), ("ItemCode", no))), ("DateTimeCreated", at), ("DespatchReceiptDate", at), ("DespatchReceiptQuantity", 1m));
            }
            (T Ran, WeltaFen.Objects.Company Output) Run<T>(T task, string file) where T : Quaberia.Core.Task
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-new-notes", null, task);
                Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
                return ((T)workflow.Tasks.Single(), Output(file));
            }

            // Each run of new notes starts from the created date the run before kept; B is created a second after A.
            var created = new DateTime(2026, 7, 8, 9, 10, 11);
            var returns = new ExportGoodsReturnedNotes { ConnectionPointer = connection, ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.New, DateTimeCreated = created.AddDays(-1) } };
            var despatches = new ExportGoodsDespatchedNotes { ConnectionPointer = connection, ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.New, DateTimeCreated = created.AddDays(-1) } };
            foreach (var (no, at) in new[] { ("A", created), ("B", created.AddSeconds(1)) })
            {
                Notes(no, at);
                string file = Path.Combine(WorkflowHost.NewFolder("new-notes"), "returns.xml"), other = Path.Combine(Path.GetDirectoryName(file), "despatches.xml");
                returns.OutputFile = FileValue(file);
                despatches.OutputFile = FileValue(other);
                var (ranReturns, returned) = Run(returns, file);
                var (ranDespatches, despatched) = Run(despatches, other);
                Assert.Equal(new[] { "R" + no }, returned.ReturnNotes.Select(n => n.DocumentNumber));
                Assert.Equal(new[] { "D" + no }, despatched.DespatchNotes.Select(n => n.DocumentNumber));
                (returns.ExportSettings, despatches.ExportSettings) = (ranReturns.ExportSettings, ranDespatches.ExportSettings);
            }
        }

        [Fact]
        public void ExportDespatchNotesWritesOnlySalesOrderDespatchesWithTheirTraceableItems()
        {
            Server.Value.ToString();
            string id = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            var created = new DateTime(2026, 11, 3, 9, 30, 0);
            foreach (var type in new[] { "Sales Order", "Sales Return" })
            {
                long order = Add("SOPOrderReturn", ("SLCustomerAccountID", 0L), ("DocumentNo", type[6] + id), ("CustomerDocumentNo", "C" + id), ("DocumentTypeID", Add("SOPOrderReturnType", ("SOPOrderReturnTypeName", type))));
                long despatch = Add("SOPDespatchReceipt", ("DocumentNo", "D" + type[6] + id), ("DateTimeCreated", created), ("OpLock", 1000L));
                long line = Add("SOPDespatchReceiptLine", ("SOPDespatchReceiptID", despatch), ("SOPOrderReturnLineID", Add("SOPOrderReturnLine", ("SOPOrderReturnID", order), ("ItemCode", "SKU" + id))),
                    ("DateTimeCreated", created), ("DespatchReceiptDate", created.Date), ("DespatchReceiptQuantity", 2m), ("OpLock", 1000L));
                long item = Add("TraceableItem", ("TraceableTypeID", 1L), ("IdentificationNo", "B" + type[6]), ("AdditionalReference", "Ref"), ("SellByDate", created), ("UseByDate", created));
                Add("TraceSOPDespRcptLine", ("SOPDespatchReceiptLineID", line), ("TraceableBinItemID", Add("TraceableBinItem", ("TraceableItemID", item))), ("Quantity", 2m));
                if (type == "Sales Return") Add("STKTraceItemBatchAttribute", ("TraceableItemID", item), ("Title", "Colour"), ("Value", "Red"));
            }

            // The receipt of the return is no despatch; the order's batch has no attribute rows and is still exported.
            var file = Path.Combine(WorkflowHost.NewFolder("despatch-notes"), "despatch-notes.xml");
            var task = new ExportGoodsDespatchedNotes { ConnectionPointer = Connection, OutputFile = FileValue(file), ExportSettings = new ExportSettings { ExportType = ExportTypeEnum.All }, ExportTraceableItems = true };
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v10-despatch-notes", null, task);
            Assert.True(workflow.Tasks.Single().LastResult == ResultCode.Success, log.All);
            var note = Output(file).DespatchNotes.Single(n => n.DocumentNumber.EndsWith(id));
            Assert.Equal(("DO" + id, "BO"), (note.DocumentNumber, note.GoodsNotes.Single().Batches.BatchCollection.Single().IdentificationNo));
        }
    }
}
