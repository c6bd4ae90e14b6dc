using System.Linq;
using Quaberia.Tests.Shared;
using Sage.Accounting.Common;
using Sage.Accounting.OrderProcessing;
using Sage.Accounting.SOP;
using WeltaFen.Objects;
using Xunit;
using static Quaberia.Tests.Shared.TestFiles;
using static WeltaFen.Sage200V12.Tests.TradingCompany;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// The v12 imports against the trading company: what they write to its store, and the records
    /// they reject in the fail file with their messages.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void ImportStockRecords()
        {
            var group = Add("ProductGroup", ("Code", "GEN12"), ("Description", "General"));
            var existing = Add("StockItem", ("Code", "V12-BOLT"), ("Name", "Old bolt"), ("ProductGroupID", group));
            Add("StockItemPrice", ("StockItemID", existing), ("PriceBandID", StandardBand), ("Price", 2m), ("UseStandard", false));
            var input = new WeltaFen.Objects.Company();
            input.Products.Add(new Product { Sku = "V12-BOLT", Name = "Bolt 12mm", Manufacturer = "Boltworks", SalePrice = 2.5 });
            input.Products.Add(new Product { Sku = "V12-NUT", Name = "Nut 12mm", ManufacturerPartNo = "N12", UnitWeight = 0.25, SalePrice = 0.4 });
            input.Products.Add(new Product { Name = "No code" });
            var files = Files("v12-stock", input);
            var task = new ImportStockRecords
            {
                ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail),
                DefaultCategory = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.StaticValue, "GEN12")
            };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-stock", null, task);

            var items = Rows("StockItem").ToDictionary(r => (string)r["Code"]);
            Assert.True(items.ContainsKey("V12-NUT"), log.All);
            Assert.Equal(existing, items["V12-BOLT"]["StockItemID"]);
            Assert.Equal("Bolt 12mm", items["V12-BOLT"]["Name"]);
            Assert.Equal("Boltworks", items["V12-BOLT"]["Manufacturer"]);
            Assert.Equal("N12", items["V12-NUT"]["PartNumber"]);
            Assert.Equal(0.25m, items["V12-NUT"]["Weight"]);
            Assert.Equal(group, items["V12-NUT"]["ProductGroupID"]);
            var prices = Rows("StockItemPrice").Where(r => r["PriceBandID"].Equals(StandardBand)).ToDictionary(r => r["StockItemID"], r => r["Price"]);
            Assert.Equal(2.5m, prices[existing]);
            Assert.Equal(0.4m, prices[items["V12-NUT"]["StockItemID"]]);
            Assert.Equal(new[] { "V12-BOLT", "V12-NUT" }, Output(files.Success).Products.Select(p => p.Sku));
            var failed = Output(files.Fail).Products.Single();
            Assert.Equal("No code", failed.Name);
            Assert.Contains(failed.Errors, e => e.Description == "No SKU specified");
        }

        [Fact]
        public void ImportSalesOrderAcknowledgements()
        {
            var setting = Add("SOPSetting", ("PrintOrderAcknowledges", true));
            var ledger = Add("SOPLedger", ("SettingID", setting));
            long Order(string number, DocumentStatusEnum status, DocumentPrintStatusEnum printed) => Add("SOPOrderReturn", ("DocumentNo", number),
                ("DocumentType", SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder), ("SOPLedgerID", ledger), ("DocumentStatus", status), ("DocumentPrintStatus", printed));
            Order("0000000101", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000102", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000103", DocumentStatusEnum.DocumentOnHold, DocumentPrintStatusEnum.prnNotPrinted);
            Order("0000000104", DocumentStatusEnum.DocumentStatus_Open, DocumentPrintStatusEnum.prnPrinted);
            var input = new WeltaFen.Objects.Company();
            foreach (var number in new[] { "0000000101", "0000000102", "0000000103", "0000000104", "0000000999" })
            {
                input.SalesOrders.Add(new SalesOrder { Id = "ACK" + number.Substring(7), SalesOrderNumber = number });
            }
            var files = Files("v12-acks", input);
            var task = new ImportSalesOrderAcknowledgements { ConnectionPointer = Connection, InputFile = FileValue(files.Input), SuccessFile = FileValue(files.Success), FailFile = FileValue(files.Fail) };

            var (workflow, log) = WorkflowHost.SaveAndRun("sage200v12-acks", null, task);

            var printed = Rows("SOPOrderReturn").ToDictionary(r => (string)r["DocumentNo"], r => (DocumentPrintStatusEnum)System.Enum.Parse(typeof(DocumentPrintStatusEnum), r["DocumentPrintStatus"].ToString()));
            Assert.True(printed["0000000101"] == DocumentPrintStatusEnum.prnPrinted, log.All);
            Assert.Equal(DocumentPrintStatusEnum.prnPrinted, printed["0000000102"]);
            Assert.Equal(DocumentPrintStatusEnum.prnNotPrinted, printed["0000000103"]);
            Assert.Equal(new[] { "0000000101", "0000000102" }, Output(files.Success).SalesOrders.Select(o => o.SalesOrderNumber));
            var failed = Output(files.Fail).SalesOrders.ToDictionary(o => o.SalesOrderNumber, o => o.Errors.Single().Description);
            Assert.Equal(3, failed.Count);
            Assert.Contains("is on hold in Sage and therefore cannot be acknowledged.", failed["0000000103"]);
            Assert.Equal("Sales order #0000000104 has already been acknowledged", failed["0000000104"]);
            Assert.StartsWith("Could not find", failed["0000000999"]);
        }
    }
}
