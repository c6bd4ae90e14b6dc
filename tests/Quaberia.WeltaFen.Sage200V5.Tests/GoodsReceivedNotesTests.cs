using System;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;

namespace WeltaFen.Sage200V5.Tests
{
    /// <summary>
    /// The goods received note import receives each note against its purchase order in the
    /// stand-in company: the receipt is written and the order lines' received quantities go up.
    /// Notes above the outstanding quantity, for an unknown order, of another type or with an Id
    /// already imported go to the fail file with their messages and change nothing.
    /// </summary>
    public class GoodsReceivedNotesTests
    {
        private static string _folder;

        private static long Add(string table, params (string Column, object Value)[] values)
        {
            var store = CompanyStore.Open(_folder);
            var row = new StoreRow();
            foreach (var v in values) row[v.Column] = v.Value;
            store.Insert(table, row);
            store.Save();
            return Convert.ToInt64(row[table + "ID"]);
        }

        private static StoreRow[] Rows(string table) => CompanyStore.Open(_folder).Table(table).ToArray();

        [Fact]
        public void ImportGoodsReceivedNotes()
        {
            WorkflowHost.InitDatabases(truth: true);
            var root = WorkflowHost.NewFolder("sage200v5-companies");
            Environment.SetEnvironmentVariable("SAGE200_COMPANIES", root);
            _folder = Path.Combine(root, "V5 Stand-in Ltd");
            Directory.CreateDirectory(_folder);
            var company = new Sage200Company { CompanyName = "V5 Stand-in Ltd", Title = "Sage 200 v5 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService())
            {
                service.SaveConnection(company);
            }

            var supplier = Add("PLSupplierAccount", ("SupplierAccountNumber", "STEEL01"), ("SupplierAccountName", "Steel Co"));
            Add("StockItem", ("Code", "BOLT-10"), ("Name", "Bolt 10mm"), ("TraceableType", (long)Sage.Accounting.Stock.TraceableTypeEnum.NonTraceable));
            Add("StockItem", ("Code", "NUT-10"), ("Name", "Nut 10mm"), ("TraceableType", (long)Sage.Accounting.Stock.TraceableTypeEnum.NonTraceable));
            var order = Add("POPOrderReturn", ("DocumentNo", "PO0001"), ("DocumentType", (long)Sage.Accounting.POP.POPDocumentTypeEnum.EnumPOPDocumentTypeOrder),
                ("DocumentStatus", (long)Sage.Accounting.OrderProcessing.DocumentStatusEnum.Live), ("PLSupplierAccountID", supplier), ("DocumentDate", new DateTime(2024, 3, 1)), ("TotalGrossValue", 60m));
            var boltLine = Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("ItemCode", "BOLT-10"), ("LineQuantity", 10m), ("PrintSequenceNumber", 1L));
            var nutLine = Add("POPOrderReturnLine", ("POPOrderReturnID", order), ("ItemCode", "NUT-10"), ("LineQuantity", 5m), ("PrintSequenceNumber", 2L));

            var input = new WeltaFen.Objects.Company();
            input.GoodsNotes.Add(new GoodsNote { Id = "G1", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = "PO0001", Sku = "BOLT-10", Quantity = 4, Reference = "DEL-1", Date = new DateTime(2024, 3, 5) });
            input.GoodsNotes.Add(new GoodsNote { Id = "G2", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = "PO0001", Sku = "NUT-10", Quantity = 5, Reference = "DEL-2" });
            input.GoodsNotes.Add(new GoodsNote { Id = "G3", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = "PO0001", Sku = "BOLT-10", Quantity = 7 });
            input.GoodsNotes.Add(new GoodsNote { Id = "G4", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = "PO9999", Sku = "BOLT-10", Quantity = 1 });
            input.GoodsNotes.Add(new GoodsNote { Id = "G5", Type = GoodsNoteType.GoodsDespatchedNote, OrderNumber = "PO0001", Sku = "BOLT-10", Quantity = 1 });
            input.GoodsNotes.Add(new GoodsNote { Id = "G1", Type = GoodsNoteType.GoodsReceivedNote, OrderNumber = "PO0001", Sku = "BOLT-10", Quantity = 1 });

            var folder = WorkflowHost.NewFolder("sage200v5-grn");
            var inputPath = Path.Combine(folder, "grn.xml");
            using (var stream = File.Create(inputPath)) input.Serialize(stream);
            var success = Path.Combine(folder, "success.xml");
            var fail = Path.Combine(folder, "fail.xml");
            var task = new ImportGoodsReceivedNotes();
            task.ConnectionPointer = new ConnectionPointer<Sage200Company>(company);
            task.InputFile = FileValue(inputPath);
            task.SuccessFile = FileValue(success);
            task.FailFile = FileValue(fail);
            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v5-grn", null, task);

            // The order lines hold what was received; the receipts were written with their lines.
            var lines = Rows("POPOrderReturnLine").ToDictionary(r => Convert.ToInt64(r["POPOrderReturnLineID"]));
            Assert.True(Convert.ToDecimal(lines[boltLine]["ReceiptReturnQuantity"]) == 4m, log.All);
            Assert.Equal(5m, Convert.ToDecimal(lines[nutLine]["ReceiptReturnQuantity"]));
            var receipts = Rows("POPReceiptReturn");
            Assert.Equal(new[] { "DEL-1", "DEL-2" }, receipts.Select(r => (string)r["SupplierGRNNo"]));
            Assert.Equal(new DateTime(2024, 3, 5), Convert.ToDateTime(receipts[0]["DocumentDate"]));
            var receiptLines = Rows("POPReceiptReturnLine");
            Assert.Equal(new[] { ("BOLT-10", 4m), ("NUT-10", 5m) }, receiptLines.Select(r => ((string)r["ItemCode"], Convert.ToDecimal(r["ReceiptReturnQuantity"]))));

            using (var stream = File.OpenRead(success))
            {
                Assert.Equal(new[] { "G1", "G2" }, stream.Deserialize<WeltaFen.Objects.Company>().GoodsNotes.Select(n => n.Id));
            }
            WeltaFen.Objects.Company failed;
            using (var stream = File.OpenRead(fail))
            {
                failed = stream.Deserialize<WeltaFen.Objects.Company>();
            }
            Assert.Equal(new[] { "G3", "G4", "G5", "G1" }, failed.GoodsNotes.Select(n => n.Id));
            Assert.Contains(failed.GoodsNotes[0].Errors, e => e.Description.Contains("greater than the quantity ready to receipt"));
            Assert.Contains(failed.GoodsNotes[1].Errors, e => e.Description.Contains("Could not find"));
            Assert.Contains(failed.GoodsNotes[2].Errors, e => e.Description == "Unable to import goods note, expected the type 'GoodsReceivedNote'.");
            Assert.Contains(failed.GoodsNotes[3].Errors, e => e.Description.Contains("Prevent duplicates is enabled"));
        }
    }
}
